/*
 * Base for value-list filters on a field. It shows its DataList as a CheckedListBox with the
 * SelectionList entries checked, and turns the selection into an SQL IN or NOT IN condition on the
 * owning field's FieldName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Meldevio.Economy.ExportDLL
{
    public abstract class FilterBaseClass : ICloneable
    {
        public FieldClass FieldClassOwner;
        public Type FilterEnumType;
        public FilterInc_Exc Inc_Exc;
        protected List<string> mDataList;

        public List<string> DataList { get { return mDataList; } }
        public string[] SelectionList { get; set; }

        /// <summary>
        /// Items are added in DataList order, so index i of the list box matches DataList[i] when
        /// it is checked. An item is checked when it equals any selected entry.
        /// </summary>
        public void PopulateCheckedListBox(CheckedListBox cb)
        {
            cb.Items.Clear();
            for (int i = 0; i < DataList.Count; i++)
            {
                cb.Items.Add(DataList[i]);
                if (SelectionList != null)
                    for (int j = 0; j < SelectionList.Length; j++)
                        if (DataList[i] == SelectionList[j])
                            cb.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// MemberwiseClone shares DataList and FieldClassOwner with the original, but SelectionList
        /// gets its own copy, so changing the clone's selection leaves the original's untouched.
        /// </summary>
        public FilterBaseClass Clone()
        {
            FilterBaseClass fbc = (FilterBaseClass)this.MemberwiseClone();
            if (SelectionList != null)
            {
                fbc.SelectionList = new string[SelectionList.Length];
                SelectionList.CopyTo(fbc.SelectionList, 0);
            }

            return fbc;
        }

        object ICloneable.Clone() { return this.Clone(); }

        /// <summary>
        /// Returns null when nothing is selected. Otherwise it returns, for example, " FieldName IN
        /// (a, b)". When FilterEnumType is set, names are parsed to their integer values, so "Red"
        /// and "Blue" with values 1 and 3 give "IN (1, 3)".
        /// </summary>
        public string GetWhereSQL()
        {
            if (SelectionList == null) return null;
            if (SelectionList.Length == 0) return null;

            StringBuilder sb = new StringBuilder();

            sb.Append(" " + FieldClassOwner.FieldName);
            if (this.Inc_Exc == FilterInc_Exc.Include)
                sb.Append(" IN (");
            else
                sb.Append(" NOT IN (");

            for (int i = 0; i < SelectionList.Length; i++)
            {
                if (FilterEnumType != null)
                {
                    object o = Enum.Parse(FilterEnumType, SelectionList[i]);
                    if (o != null)
                        sb.Append((int)o);
                }
                else
                    sb.Append(SelectionList[i]);

                if (i < SelectionList.Length - 1) sb.Append(", ");
            }

            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Returns null in the base class; derived filters may override it to supply their data.
        /// </summary>
        protected virtual List<string> GetDataList()
        {
            return null;
        }
    }
}
