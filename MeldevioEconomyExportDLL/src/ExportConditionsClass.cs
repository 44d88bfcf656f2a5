/*
 * Groups a condition table with a DevExpress FilterControl and the filter columns it uses.
 */
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;

namespace Meldevio.Economy.ExportDLL
{
  public class ExportConditionsClass
  {
    public DataTable ConditionTable { get; set; }
    public FilterColumnCollection FilterColumns { get; set; }
    public FilterControl FilterCtrl { get; set; }

  }
}
