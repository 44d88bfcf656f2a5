namespace Meldevio.TypeLibrary
{
    /// <summary>
    /// Enums of the economy export templates. The ints are stored in the templates, so keep the
    /// numbers stable and append new members at the end.
    /// </summary>
    public static class EconomyExportTL
    {
        #region ExportTypes enum
        /// <summary>
        /// 0 means "not a template", so the members start at 1.
        /// </summary>
        public enum ExportTypes
        {
            Bookkeeping = 1,
            Invoice = 2,
        }
        #endregion ExportTypes enum

        #region ExportFormats enum
        public enum ExportFormats
        {
            Text = 0,
            CSV = 1,
            NewCsv = 2,
            XML = 3,
            CSV_XLS = 4,
            XML_XLS = 5,
            DAT = 6,
        }
        #endregion ExportFormats enum

        #region FieldFunction enum
        /// <summary>
        /// The value is the index into FieldFunctionStrings.
        /// </summary>
        public enum FieldFunction
        {
            Export,
            System,
            GroupBy,
            Sum,
            Grouping,
            OnlyForHeadlines,
        }

        /// <summary>
        /// Listed in the same order as FieldFunction.
        /// </summary>
        public static string[] FieldFunctionStrings = new string[] { "Export", "System", "Group by", "Sum", "Grouping", "Only for headlines" };
        #endregion FieldFunction enum

        #region FieldAuthor enum
        /// <summary>
        /// The value is the index into FieldAuthorStrings.
        /// </summary>
        public enum FieldAuthor
        {
            User,
            System,
        }

        /// <summary>
        /// Listed in the same order as FieldAuthor.
        /// </summary>
        public static string[] FieldAuthorStrings = new string[] { "User", "System" };
        #endregion FieldAuthor enum

        #region ExportSequence enum
        /// <summary>
        /// Day exports each day on its own; Period exports the whole period at once.
        /// </summary>
        public enum ExportSequence
        {
            Day,
            Period,
        }
        #endregion ExportSequence enum
    }
}
