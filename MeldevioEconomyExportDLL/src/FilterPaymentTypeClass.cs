/*
 * Filter over the PaymentType enum names, set to include them by default.
 */
using System;
using System.Collections.Generic;

namespace Meldevio.Economy.ExportDLL
{
    public class FilterPaymentTypeClass : FilterBaseClass
    {
        /// <summary>
        /// FilterEnumType must be set before GetDataList, which reads it.
        /// </summary>
        public FilterPaymentTypeClass()
        {
            Inc_Exc = FilterInc_Exc.Include;
            FilterEnumType = typeof(Meldevio.TypeLibrary.EconomyTL.PaymentType);
            mDataList = GetDataList();
        }

        /// <summary>
        /// Lists enum member names in Enum.GetValues order, which sorts them by underlying value.
        /// </summary>
        protected override List<string> GetDataList()
        {
            List<string> temp = new List<string>();
            for (int i = 0; i < Enum.GetValues(FilterEnumType).Length; i++)
            {
                temp.Add(Enum.GetValues(FilterEnumType).GetValue(i).ToString());
            }

            return temp;
        }
    }
}
