/*
 * Holds one group of export fields together with the SQL settings they share, and moves both to
 * and from the template's XML. With DBConnection set to an open connection, ExecuteSQL composes
 * and resolves the group's statement and leaves an open SqlReader for the caller to walk.
 * GetExportConditionsInfo supplies an empty table, shaped by the fields' output names, for node
 * conditions. ReadPropertiesFromXMLDoc and WritePropertiesToXMLDoc use the same path keys. A group
 * written at an index therefore reads back with its joins, fields, rules, post edits and filter in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DevExpress.XtraEditors.Filtering;
using Meldevio.Utilities;
using static Meldevio.TypeLibrary.EconomyExportTL;

namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// One group of fields with its own SQL. The template keeps it under
    /// //Properties//FieldCollection[i]; its fields under Fields[j] of that node.
    /// </summary>
    public class FieldCollectionClass
    {
        /// <summary>
        /// Element name of every group in the template. All read and write paths are built from it,
        /// so groups saved under another name would not be found.
        /// </summary>
        private const string KeyPreName = "FieldCollection";

        #region Properties
        /// <summary>
        /// The group's fields in template order. Saving writes them as Fields[0], Fields[1] and so
        /// on, and reading rebuilds the list in that same order.
        /// </summary>
        public List<FieldClass> List { get; set; }

        public GlobalSQLClass GlobalSQL { get; set; }

        /// <summary>
        /// Supplies DefaultGlobalSQL when InitializeGlobalSQLToDefault is called.
        /// </summary>
        public EconomyExportBase EconomyExportBaseOwner { get; set; }

        public string FieldCollectionName { get; set; }

        public bool DiffHandlingEnabled { get; set; }

        public bool DiffHandlingAlwaysExport { get; set; }

        /// <summary>
        /// Cleared at the start of each ExecuteSQL pass, and not saved to the template.
        /// </summary>
        public bool DiffHandlingExecuted { get; set; }

        /// <summary>
        /// Groups sharing a number above 0 are read as one UNION by the first of them.
        /// </summary>
        public int UnionLinkNumber { get; set; }

        /// <summary>
        /// Starts empty and is not written by WritePropertiesToXMLDoc.
        /// </summary>
        public string ErrorSummation { get; set; }

        public string WarningSummation { get; set; }
        #endregion

        #region Temporary properties
        /// <summary>
        /// Run-time only: none of the three temporary properties is saved to XML, and DBConnection
        /// must be open before ExecuteSQL.
        /// </summary>
        public SqlConnection DBConnection { get; set; }

        /// <summary>
        /// Set by ExecuteSQL. A connection without multiple active result sets allows only one open
        /// reader, so this reader must be closed before the next command runs on DBConnection.
        /// </summary>
        public SqlDataReader SqlReader { get; set; }

        public ExportConditionsClass TempExportConditions { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// UnionLinkNumber 0 keeps a new group outside any union, and GlobalSQL gets a back
        /// reference to this group from the start.
        /// </summary>
        public FieldCollectionClass(EconomyExportBase owner)
        {
            EconomyExportBaseOwner = owner;
            List = new List<FieldClass>();
            GlobalSQL = new GlobalSQLClass() { Owner_FieldCollectionClass = this };
            FieldCollectionName = "";
            UnionLinkNumber = 0;
            ErrorSummation = "";
            WarningSummation = "";
        }
        #endregion

        #region Public methods
        public void InitializeGlobalSQLToDefault()
        {
            // Replaces the whole GlobalSQL, joins included, with the owner's default cloned for
            // this group, so any earlier edits to it are lost.
            GlobalSQL = EconomyExportBaseOwner.DefaultGlobalSQL.Clone(this);
        }

        /// <summary>
        /// Runs the group's SQL (PreSQL and SELECT in one batch) on its open connection. A new
        /// pass also allows the diff line of the group again, and its sums start from 0, so the
        /// diff line of each pass (each day of merged days) balances that pass's lines only.
        /// </summary>
        public void ExecuteSQL()
        {
            DiffHandlingExecuted = false;
            foreach (FieldClass fc in List)
                fc.TempSumFieldValue = 0;
            // ComposeSQL builds the statement from the fields and GlobalSQL in Normal mode.
            // StringFuncResolver then resolves the functions in that text, and only the resolved
            // text is sent to the server.
            string sql = StringFuncResolver.ResolveFunction(SQLComposerClass.ComposeSQL(this, SQLComposerClass.ComposeType.Normal), true, false).ResolvedText;

            SqlCommand command = new SqlCommand(sql, DBConnection);
            // A timeout of 0 lets the command run with no time limit.
            command.CommandTimeout = 0;
            SqlReader = command.ExecuteReader();
        }

        /// <summary>
        /// One column per output name for the node conditions. The writer stores each field's value
        /// as it stands (null for a field not read, any type after a post edit), so a column takes
        /// any object and a condition compares the values by their own types.
        /// </summary>
        public ExportConditionsClass GetExportConditionsInfo()
        {
            ExportConditionsClass ecc = new ExportConditionsClass();
            ecc.ConditionTable = new DataTable(FieldCollectionName);
            ecc.FilterColumns = new FilterColumnCollection();

            // Fields named Amount, Account and Amount give two columns, Amount and Account, and
            // FilterColumns gets the same two in that order. Contains ignores case, so a field
            // named amount would also fall into the Amount column.
            foreach (FieldClass fc in List)
            {
                // Fields with the same output name share one column.
                if (ecc.ConditionTable.Columns.Contains(fc.OutputName))
                    continue;
                ecc.ConditionTable.Columns.Add(fc.OutputName, typeof(object));
                ecc.FilterColumns.Add(fc.OutputName);
            }
            return ecc;
        }

        /// <summary>
        /// Linear search for the first field whose ID equals fieldID exactly. The match is
        /// case-sensitive, so an ID stored in lower case is not found by its upper-case form. With
        /// mustExist false a miss returns null; with true it throws an error naming the ID and the
        /// group.
        /// </summary>
        public FieldClass GetFieldByFieldID(string fieldID, bool mustExist)
        {
            foreach (FieldClass fc in List)
            {
                if (fc.FieldID == fieldID)
                    return fc;
            }

            if (mustExist)
                throw new Exception(String.Format("Field with ID '{0}' does not exist in group '{1}'.", fieldID, FieldCollectionName));
            return null;
        }

        /// <summary>
        /// The first field with this output name, or null.
        /// </summary>
        public FieldClass GetFieldByOutputName(string outputName)
        {
            // When output names repeat, only the first field with that name is returned.
            return List.FirstOrDefault(fc => fc.OutputName == outputName);
        }

        /// <summary>
        /// Fields that can reach the output; with currentlyExported only those the rules export now.
        /// </summary>
        public List<FieldClass> Get_PotentialExportedFieldsToList(bool currentlyExported)
        {
            // Both lists keep the fields' order in List.
            if (currentlyExported)
                return List.Where(fc => fc.IsFieldCurrentlyExported()).ToList();
            return List.Where(fc => fc.IsFieldPotentialExported()).ToList();
        }
        #endregion

        #region XML
        /// <summary>
        /// Returns false when the template has no group at this index.
        /// </summary>
        public bool ReadPropertiesFromXMLDoc(XMLIniClass xic, int index)
        {
            // The group index goes into the path as given; the join and field indices below start
            // at 0.
            string path = "//Properties//" + KeyPreName + "[" + index + "]";
            if (xic.NodeExists(path) == null)
                return false;

            // Each value falls back to the default given when its key is missing, so a template
            // lacking UnionLinkNumber, for example, reads as 0.
            FieldCollectionName = xic.ReadValue(path, "FieldCollectionName", "");
            DiffHandlingEnabled = xic.ReadValue(path, "DiffHandlingEnabled", false);
            DiffHandlingAlwaysExport = xic.ReadValue(path, "DiffHandlingAlwaysExport", false);
            UnionLinkNumber = xic.ReadValue(path, "UnionLinkNumber", 0);

            // A fresh GlobalSQL is built so nothing from the defaults or a previous read survives;
            // its joins are then added from the XML.
            GlobalSQL = new GlobalSQLClass() { Owner_FieldCollectionClass = this };
            GlobalSQL.BaseTable = xic.ReadValue(path, "BaseTable", "");
            GlobalSQL.GlobalPreSQL = xic.ReadValue(path, "GlobalPreSQL", "");
            GlobalSQL.GlobalWhereClause = xic.ReadValue(path, "GlobalWhereClause", new string[] { });
            GlobalSQL.GlobalGroupByClause = xic.ReadValue(path, "GlobalGroupByClause", new string[] { });
            GlobalSQL.GlobalOrderByClause = xic.ReadValue(path, "GlobalOrderByClause", new string[] { });
            // Enum settings are stored as integers, so the stored number is cast back here.
            GlobalSQL.UseGlobalJoinsType = (TypeLibLocal.UseJoinsTypes)xic.ReadValue(path, "UseGlobalJoinsType", TypeLibLocal.UseJoinsTypes.Custom);
            // Joins are read by index from 0 until the first index that does not read, so a gap
            // ends the list.
            for (int k = 0; ; k++)
            {
                GlobalJoins gj = new GlobalJoins(this);
                if (!gj.ReadPropertiesFromXMLDoc(xic, index, k.ToString()))
                    break;
                GlobalSQL.GlobalJoins.Add(gj);
            }

            // Cleared first, so reading into an existing object replaces its fields rather than
            // adding to them.
            List.Clear();
            for (int j = 0; xic.NodeExists(path + "//Fields[" + j + "]") != null; j++)
                List.Add(ReadFieldFromXMLDoc(xic, index, j));

            return true;
        }

        public void WritePropertiesToXMLDoc(XMLIniClass xic, int index)
        {
            string path = "//Properties//" + KeyPreName + "[" + index + "]";

            xic.WriteValue(path, "FieldCollectionName", FieldCollectionName);
            xic.WriteValue(path, "DiffHandlingEnabled", DiffHandlingEnabled);
            xic.WriteValue(path, "DiffHandlingAlwaysExport", DiffHandlingAlwaysExport);
            xic.WriteValue(path, "UnionLinkNumber", UnionLinkNumber);

            xic.WriteValue(path, "BaseTable", GlobalSQL.BaseTable);
            xic.WriteValue(path, "GlobalPreSQL", GlobalSQL.GlobalPreSQL);
            xic.WriteValue(path, "GlobalWhereClause", GlobalSQL.GlobalWhereClause);
            xic.WriteValue(path, "GlobalGroupByClause", GlobalSQL.GlobalGroupByClause);
            xic.WriteValue(path, "GlobalOrderByClause", GlobalSQL.GlobalOrderByClause);
            xic.WriteValue(path, "UseGlobalJoinsType", GlobalSQL.UseGlobalJoinsType);
            // Joins are written as 0 to Count-1 with no gaps, which matches the reader's loop that
            // stops at the first gap.
            for (int k = 0; k < GlobalSQL.GlobalJoins.Count; k++)
                GlobalSQL.GlobalJoins[k].WritePropertiesToXMLDoc(xic, index, k.ToString());

            for (int j = 0; j < List.Count; j++)
                WriteFieldToXMLDoc(xic, index, j, List[j]);
        }

        /// <summary>
        /// Builds a field owned by this group from Fields[fieldIndex]. Every key has a default, so
        /// a sparse node still yields a complete field. For example, QuoteWith defaults to a double
        /// quote, the padding char to '0' with count 0, SortNumber to -1 and FieldFunction to
        /// Export.
        /// </summary>
        private FieldClass ReadFieldFromXMLDoc(XMLIniClass xic, int index, int fieldIndex)
        {
            string path = "//Properties//" + KeyPreName + "[" + index + "]//Fields[" + fieldIndex + "]";
            FieldClass fc = new FieldClass(this);

            fc.FieldID = xic.ReadValue(path, "FieldID", "");
            fc.OutputName = xic.ReadValue(path, "OutputName", "");
            fc.FieldName = xic.ReadValue(path, "FieldName", "");
            fc.FieldVisible = xic.ReadValue(path, "FieldVisible", true);
            fc.FieldEnabled = xic.ReadValue(path, "FieldEnabled", true);
            fc.GroupByEnabled = xic.ReadValue(path, "GroupByEnabled", true);
            fc.AutoNamingEnabled = xic.ReadValue(path, "AutoNamingEnabled", true);
            fc.IgnoreFieldOnUserDisabled = xic.ReadValue(path, "IgnoreFieldOnUserDisabled", true);
            fc.DiffAccountOutput = xic.ReadValue(path, "DiffAccountOutput", "");
            fc.DiffAccountSQL = xic.ReadValue(path, "DiffAccountSQL", false);
            // Enums such as FieldType, FieldFunction and FieldAuthor are saved as their integer
            // values. Changing the numbering of those enums would change what saved templates
            // mean.
            fc.FieldType = (DbType)xic.ReadValue(path, "FieldType", (int)DbType.String);
            fc.FieldFormat = xic.ReadValue(path, "FieldFormat", "");
            fc.FieldFunction = (FieldFunction)xic.ReadValue(path, "FieldFunction", (int)FieldFunction.Export);
            fc.FieldAuthor = (FieldAuthor)xic.ReadValue(path, "FieldAuthor", (int)FieldAuthor.User);
            fc.DefaultField = xic.ReadValue(path, "DefaultField", false);
            fc.Description = xic.ReadValue(path, "Description", "");
            fc.FieldFormula = xic.ReadValue(path, "FieldFormula", "");
            fc.PreSQL = xic.ReadValue(path, "PreSQL", "");
            fc.GroupbyFormula = xic.ReadValue(path, "GroupbyFormula", "");
            fc.HavingFormula = xic.ReadValue(path, "HavingFormula", "");
            fc.QuoteWith = xic.ReadValue(path, "QuoteWith", "\"");
            fc.IgnoreEmpty = xic.ReadValue(path, "IgnoreEmpty", false);
            fc.FieldPaddingChar = xic.ReadValue(path, "FieldPaddingChar", '0');
            fc.FieldPaddingCount = xic.ReadValue(path, "FieldPaddingCount", 0);
            fc.FieldPaddingDirection = (FieldClass.PaddingDirectionTypes)xic.ReadValue(path, "FieldPaddingDirection", (int)FieldClass.PaddingDirectionTypes.Left);
            fc.FieldLength = xic.ReadValue(path, "FieldLength", 0);
            fc.AccountDiffUse = xic.ReadValue(path, "AccountDiffUse", true);
            fc.SortNumber = xic.ReadValue(path, "SortNumber", -1);
            fc.SortDirection = (FieldClass.SortDirectionTypes)xic.ReadValue(path, "SortDirection", (int)FieldClass.SortDirectionTypes.Ascending);
            fc.SortFormula = xic.ReadValue(path, "SortFormula", "");
            fc.Joins = xic.ReadValue(path, "Joins", new string[] { });
            fc.PostFieldEditStatic = xic.ReadValue(path, "PostFieldEditStatic", "");
            fc.OldStringRepl1 = xic.ReadValue(path, "OldStringRepl1", "");
            fc.NewStringRepl1 = xic.ReadValue(path, "NewStringRepl1", "");
            fc.FilterFormula = xic.ReadValue(path, "FilterFormula", "");

            // A rule that fails its range check is left out; the error is in ErrorSummation.
            for (int k = 0; xic.NodeExists(path + "//ControlFieldBy[" + k + "]") != null; k++)
            {
                // This loop checks whether the node exists, not whether the read succeeded, so it
                // goes on past a rule that fails its check. The post-edit loop below stops at its
                // first failed read instead.
                ControlFieldByHSClass cf = new ControlFieldByHSClass(fc);
                if (cf.ReadPropertiesFromXMLDoc(xic, index, fieldIndex, k.ToString()))
                    fc.ControlByCollection.Add(cf);
            }

            for (int k = 0; ; k++)
            {
                PostFieldClass pf = new PostFieldClass(fc);
                if (!pf.ReadPropertiesFromXMLDoc(xic, index, fieldIndex, k.ToString()))
                    break;
                fc.PostFieldEditCollection.Add(pf);
            }

            // FilterType holds a class name that is resolved in the namespace and assembly of
            // FilterBaseClass, so a name X becomes that namespace plus .X. GetType with
            // throwOnError true throws if no such type exists, and Activator needs a public
            // parameterless constructor.
            string filterType = xic.ReadValue(path + "//Filter", "FilterType", "");
            if (filterType != "")
            {
                fc.Filter = (FilterBaseClass)Activator.CreateInstance(typeof(FilterBaseClass).Assembly.GetType(typeof(FilterBaseClass).Namespace + "." + filterType, true));
                fc.Filter.FieldClassOwner = fc;
                fc.Filter.Inc_Exc = (FilterInc_Exc)xic.ReadValue(path + "//Filter", "Inc_Exc", (int)FilterInc_Exc.Include);
                // SelectionList defaults to null, not an empty array, when the key is missing.
                fc.Filter.SelectionList = xic.ReadValue(path + "//Filter", "SelectionList", (string[])null);
            }

            return fc;
        }

        private void WriteFieldToXMLDoc(XMLIniClass xic, int index, int fieldIndex, FieldClass fc)
        {
            // Uses the same path and key names as ReadFieldFromXMLDoc. A key renamed on only one
            // side would make that value fall back to its default on the next read.
            string path = "//Properties//" + KeyPreName + "[" + index + "]//Fields[" + fieldIndex + "]";

            xic.WriteValue(path, "FieldID", fc.FieldID);
            xic.WriteValue(path, "OutputName", fc.OutputName);
            xic.WriteValue(path, "FieldName", fc.FieldName);
            xic.WriteValue(path, "FieldVisible", fc.FieldVisible);
            xic.WriteValue(path, "FieldEnabled", fc.FieldEnabled);
            xic.WriteValue(path, "GroupByEnabled", fc.GroupByEnabled);
            xic.WriteValue(path, "AutoNamingEnabled", fc.AutoNamingEnabled);
            xic.WriteValue(path, "IgnoreFieldOnUserDisabled", fc.IgnoreFieldOnUserDisabled);
            xic.WriteValue(path, "DiffAccountOutput", fc.DiffAccountOutput);
            xic.WriteValue(path, "DiffAccountSQL", fc.DiffAccountSQL);
            xic.WriteValue(path, "FieldType", (int)fc.FieldType);
            xic.WriteValue(path, "FieldFormat", fc.FieldFormat);
            xic.WriteValue(path, "FieldFunction", (int)fc.FieldFunction);
            xic.WriteValue(path, "FieldAuthor", (int)fc.FieldAuthor);
            xic.WriteValue(path, "DefaultField", fc.DefaultField);
            xic.WriteValue(path, "Description", fc.Description);
            xic.WriteValue(path, "FieldFormula", fc.FieldFormula);
            xic.WriteValue(path, "PreSQL", fc.PreSQL);
            xic.WriteValue(path, "GroupbyFormula", fc.GroupbyFormula);
            xic.WriteValue(path, "HavingFormula", fc.HavingFormula);
            xic.WriteValue(path, "QuoteWith", fc.QuoteWith);
            xic.WriteValue(path, "IgnoreEmpty", fc.IgnoreEmpty);
            xic.WriteValue(path, "FieldPaddingChar", fc.FieldPaddingChar);
            xic.WriteValue(path, "FieldPaddingCount", fc.FieldPaddingCount);
            xic.WriteValue(path, "FieldPaddingDirection", (int)fc.FieldPaddingDirection);
            xic.WriteValue(path, "FieldLength", fc.FieldLength);
            xic.WriteValue(path, "AccountDiffUse", fc.AccountDiffUse);
            xic.WriteValue(path, "SortNumber", fc.SortNumber);
            xic.WriteValue(path, "SortDirection", (int)fc.SortDirection);
            xic.WriteValue(path, "SortFormula", fc.SortFormula);
            xic.WriteValue(path, "Joins", fc.Joins);
            xic.WriteValue(path, "PostFieldEditStatic", fc.PostFieldEditStatic);
            xic.WriteValue(path, "OldStringRepl1", fc.OldStringRepl1);
            xic.WriteValue(path, "NewStringRepl1", fc.NewStringRepl1);
            xic.WriteValue(path, "FilterFormula", fc.FilterFormula);

            // Rules and post edits are written with their list index as key, so they read back in
            // this order.
            for (int k = 0; k < fc.ControlByCollection.Count; k++)
                fc.ControlByCollection[k].WritePropertiesToXMLDoc(xic, index, fieldIndex, k.ToString());

            for (int k = 0; k < fc.PostFieldEditCollection.Count; k++)
                fc.PostFieldEditCollection[k].WritePropertiesToXMLDoc(xic, index, fieldIndex, k.ToString());

            // Only the class name is written, not its namespace, so a round trip works only for
            // filter classes in FilterBaseClass's namespace and assembly. With no filter nothing
            // is written, and the reader then leaves Filter untouched.
            if (fc.Filter != null)
            {
                xic.WriteValue(path + "//Filter", "FilterType", fc.Filter.GetType().Name);
                xic.WriteValue(path + "//Filter", "Inc_Exc", (int)fc.Filter.Inc_Exc);
                xic.WriteValue(path + "//Filter", "SelectionList", fc.Filter.SelectionList);
            }
        }
        #endregion
    }
}
