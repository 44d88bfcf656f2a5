/*
 * Two result carriers that each pair an outcome, a FieldFunction in one and an export flag in the
 * other, with the active condition, a step-next flag and the owning control field; apart from that
 * first property the two have the same members.
 */
using static Meldevio.TypeLibrary.EconomyExportTL;

namespace Meldevio.Economy.ExportDLL
{
    public class FieldFunctionReturnClass
    {
        public FieldFunction FieldFunction { get; set; }
        public ControlFieldByHSClass.ActiveCondition ActiveCondition { get; set; }
        public bool StepNextCondition { get; set; }
        public ControlFieldByHSBaseClass Owner { get; set; }
    }
    public class FieldExportReturnClass
    {
        public bool FieldExport { get; set; }
        public ControlFieldByHSClass.ActiveCondition ActiveCondition { get; set; }
        public bool StepNextCondition { get; set; }
        public ControlFieldByHSBaseClass Owner { get; set; }
    }
}
