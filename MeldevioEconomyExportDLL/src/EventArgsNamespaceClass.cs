/*
 * Plain event-argument holders passed to export event handlers. In the deep test, DeepTestArgs
 * reports progress, and DeepTestPerformArgs lets a handler see the combination count before
 * anything runs.
 */
#region

using System;
using System.Data.SqlClient;

#endregion

namespace Meldevio.Economy.ExportDLL
{
    public class InsertFunctionArgs : EventArgs
    {
        public string FunctionOutput;
        public BaseParamFunc Function;
    }

    public class GroupArgs : EventArgs
    {
        public int GroupIndex;
    }

    public class TemplateOutGroupNodeArgs : EventArgs
    {
        public SqlDataReader SqlReader;
        public FieldCollectionClass Group;
        public EconomyExportBase EconomyExport;
        public bool DiffHandling;
        public bool Allow = true;
    }

    public class TemplateOutBeforeSQLReaderStartArgs : EventArgs
    {
        public FieldCollectionClass Group;
        public EconomyExportBase EconomyExport;
    }

    public class XMLEnterArgs : EventArgs
    {
        public EconomyExportBase EconomyExport;
    }

    public class DeepTestArgs : EventArgs
    {
        public bool Started;
        public int Count;
        public int Progress;
    }

    public class DeepTestPerformArgs : EventArgs
    {
        /// <summary>
        /// The caller sets this to true; a handler sets it to false to cancel the deep test.
        /// </summary>
        public bool Perform;
        public int Count;
    }
}
