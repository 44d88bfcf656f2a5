/*
 * Supplies the account-number filter's value list, built from all accounts when asked.
 */
using System;
using System.Collections.Generic;
using CommonLibrary.Database;
using System.Linq;

namespace Meldevio.Economy.ExportDLL
{
    public class FilterAccountNumberClass : FilterBaseClass
    {
        /// <summary>
        /// Loads mDataList only when ResolveData is true. Otherwise the list is left as the base
        /// class set it.
        /// </summary>
        public void InitClass(bool ResolveData)
        {
            if (ResolveData)
            {
                mDataList = GetDataList();
            }
        }

        public FilterAccountNumberClass(): base()
        {
            InitClass(false);
        }

        public FilterAccountNumberClass(bool ResolveData): base()
        {
            InitClass(ResolveData);
        }

        /// <summary>
        /// Sorts by the AccountNumber values themselves, then converts each to a string, so the
        /// order follows that field's type rather than text order.
        /// </summary>
        protected override List<string> GetDataList()
        {
            try
            {
                List<string> temp = new List<string>();

                foreach (var item in from Acc in DataClasses.GetAllAccountsData()
                                     orderby Acc.AccountNumber
                                     select new { Acc.AccountNumber })
                {
                    temp.Add(Convert.ToString(item.AccountNumber));
                }

                return temp;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
