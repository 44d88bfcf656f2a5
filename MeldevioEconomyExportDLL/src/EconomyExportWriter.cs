/*
 * Runs an economy export: CreateExportFiles fills shared static state (processing dates,
 * hotel-number entries, linked templates and one SQL connection per field collection) and then
 * calls DoCreateExport once per hotel entry, either once in total or once per processing date.
 * DoCreateExport attaches two handlers to the template's TemplateOut and lets it execute. For each
 * row, TemplateOutGroupNodeEvent moves field values through reading, post edit, a one-row
 * condition table, formatting, padding and quoting, and final replacements. Output goes either to
 * files, whose paths are collected for the optional App, or to TabControl pages for preview. All
 * state is static and shared by every run, and InProgress is true while CreateExportFiles runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using DevExpress.XtraEditors;


using static Meldevio.TypeLibrary.EconomyExportTL;
using CommonLibrary.Utilities;

namespace Meldevio.Economy.ExportDLL
{
    #region EconomyExportWriter
    public class EconomyExportWriter
    {
        static bool mInProgress = false;
        /// <summary>
        /// Picks the day or period export folder in ComposeFileName, and is overwritten by the
        /// ExportSequence argument of each CreateExportFiles call.
        /// </summary>
        static ExportSequence mExportSequence = ExportSequence.Day;

        #region New_CreateExport
        public static bool InProgress { get { return mInProgress; } }
        /// <summary>
        /// These three dates are set from the system date when the type loads; CreateExportFiles
        /// replaces the first and last dates with its range and refreshes mSystemDate, which
        /// ExecuteExportDay compares against.
        /// </summary>
        static DateTime mFirstProcessingDate = SystemDateClass.GetSystemDateAsDateTime();
        static DateTime mLastProcessingDate = SystemDateClass.GetSystemDateAsDateTime();
        static DateTime mSystemDate = SystemDateClass.GetSystemDateAsDateTime();

        /// <summary>
        /// Row index within the current group. It is reset to -1 before each SQL reader starts and
        /// incremented at the start of each row event, so the first row is 0.
        /// </summary>
        static int mCurrentLineNumber = -1;
        static public EconomyExportBase CurrentEconomyExport { get; set; }
        static public DateTime CurrentProcessingDate { get; set; }
        static public TreeNode CurrentGroupNode { get; set; }
        /// <summary>
        /// Built by GetDominoHotelsList; each entry produces one DoCreateExport call per exported
        /// date, or one in total when MergeDays is set.
        /// </summary>
        static public List<string> DominoHotelsList { get; set; }

        /// <summary>
        /// The DominoHotelsList entry being exported. When files are split it becomes a subfolder
        /// in ComposeFileName.
        /// </summary>
        static string mCurrentProccesingHotelNumberList = null;
        static public String CurrentProccesingHotelNumberList { get { return mCurrentProccesingHotelNumberList; } }

        static public DateTime FirstProcessingDate { get { return mFirstProcessingDate; } }
        static public DateTime LastProcessingDate { get { return mLastProcessingDate; } }
        static public int CurrentLineNumber { get { return mCurrentLineNumber; } }
        
        static List<IncrementalNumberClass> mCurrentIncrementalNumberList = new List<IncrementalNumberClass>();
        static public List<IncrementalNumberClass> CurrentIncrementalNumberList { get { return mCurrentIncrementalNumberList; } }
        
        static List<ExpressionClass> mCurrentExpressionList = new List<ExpressionClass>();
        static public List<ExpressionClass> CurrentExpressionList { get { return mCurrentExpressionList; } }

        /// <summary>
        /// Updated as each field is handled by StoreDiffHandlingToFields, StoreTempValuesToFields
        /// and DoPostEdit, and exposed through CurrentProcessingFieldClass.
        /// </summary>
        static FieldClass mCurrentProcessingFieldClass = null;
        static public FieldClass CurrentProcessingFieldClass { get { return mCurrentProcessingFieldClass; } }

        /// <summary>
        /// Group whose rows are being produced; both TemplateOut event handlers set it.
        /// </summary>
        static FieldCollectionClass mCurrentFieldCollectionClass = null;
        static public FieldCollectionClass CurrentFieldCollectionClass { get { return mCurrentFieldCollectionClass; } }

        /// <summary>
        /// The template passed to CreateExportFiles. Its linked templates hang off
        /// TemplateLinkInfo.
        /// </summary>
        static EconomyExportBase mMainEconomyExport = null;
        static public EconomyExportBase MainEconomyExport { get { return mMainEconomyExport; } }

        /// <summary>
        /// Full path composed by the last DoCreateExport call; it is also used in log and error
        /// messages.
        /// </summary>
        static string mCurrentPath = "";

        #region XXX30/01-09 - Added from ExportDLL...
        /// <summary>
        /// Builds the path as folder, optional hotel subfolder, then the resolved file name. For
        /// example, ExportPathDay "Exp\" with a resolved name "a.txt" and split hotel entry "12"
        /// gives "Exp\12\a.txt". Trailing backslashes are trimmed so the separator is not doubled.
        /// The resolved name is returned separately because it also keys the preview tab.
        /// </summary>
        private static string ComposeFileName(EconomyExportBase eeb, TabControl tc, out string resolvedOutputFileName)
        {
            string folder = "";
            if (mExportSequence == ExportSequence.Day)
                folder = eeb.ExportPathDay.TrimEnd('\\');
            else
                folder = eeb.ExportPathPeriod.TrimEnd('\\');

            resolvedOutputFileName = StringFuncResolver.ResolveFunction(eeb.OutputFileName, false, false).ResolvedText;
            if (mSplitDominoFiles)
                resolvedOutputFileName = mCurrentProccesingHotelNumberList + "\\" + resolvedOutputFileName;

            return folder + "\\" + resolvedOutputFileName;
        }

        /// <summary>
        /// Clears the working values of every field in every group of this template, not its linked
        /// templates. This makes TempFieldType be read again from the first row and makes sums
        /// start at 0 for each export.
        /// </summary>
        private static void ResetTempFieldValues(EconomyExportBase eeb)
        {
            foreach (FieldCollectionClass fcc in eeb.FieldCollections)
                foreach (FieldClass fc in fcc.List)
                {
                    fc.TempOutputValue = null;
                    fc.TempSumFieldValue = 0;
                    fc.TempFieldType = "";
                }
        }

        /// <summary>
        /// Fills rounding-line values and decides whether the line may be written. With
        /// DiffHandlingAlwaysExport set, it returns true after resolving every enabled, visible
        /// field. Without it, it returns true only when at least one field's first function is a
        /// SumField diff output and none of those values is zero. It returns false at the first
        /// zero, leaving later fields unresolved, and also returns false when no such field exists.
        /// </summary>
        private static bool StoreDiffHandlingToFields(FieldCollectionClass group)
        {
            bool canShow = true;
            foreach (FieldClass fc in group.List)
            {
                mCurrentProcessingFieldClass = fc;

                if (fc.TempFieldEnabledForExport && fc.TempFieldVisibleInExport)
                {
                    StringFuncResolverResult fres = StringFuncResolver.ResolveFunction(fc.DiffAccountOutput, false, false);
                    // When DiffAccountSQL is set, the resolved text is itself an SQL query run on
                    // the group's open connection, and its scalar result becomes the value.
                    // Otherwise the text is converted to the field's declared type.
                    if (fc.DiffAccountSQL)
                    {
                        try
                        { 
                            SqlCommand diffSQL = new SqlCommand("", group.DBConnection);
                            diffSQL.CommandTimeout = 0;
                            diffSQL.CommandText = fres.ResolvedText;
                            fc.TempOutputValue = diffSQL.ExecuteScalar(); 
                        }
                        catch (Exception e)
                        {
                            // The wrapped message carries the resolved SQL text so a failing query
                            // can be seen; the inner exception is not kept.
                            throw new Exception(String.Format("Error: DiffAccount output for field: '{0}' was interpreted as this SQL statement: '{1}' and failed: {2}", fc.OutputName, fres.ResolvedText, e.Message));
                        }
                    }
                    else
                        fc.TempOutputValue = ConvertDBType.ConvertToSystemType(fc.FieldType, fres.ResolvedText);

                    if (!group.DiffHandlingAlwaysExport)
                        if (fres.FunctionObjects.Length > 0)
                            if (fres.FunctionObjects[0] is SumField_DiffOutput || fres.FunctionObjects[0] is SumFieldABS_DiffOutput)
                            {
                                //Display if only sum is != 0
                                canShow = false;
                                if (Convert.ToDecimal(fc.TempOutputValue) == 0)
                                    return false;
                            }
                }
            }

            if (!group.DiffHandlingAlwaysExport)
                if (canShow)
                    return false;

            return true;
        }

        /// <summary>
        /// Copies the current reader row into the enabled fields. Disabled fields are left null,
        /// and each enabled field reads the column at the TempSQLReaderIndex assigned by
        /// StoreTempFieldsEnabledAndVisible.
        /// </summary>
        private static void StoreTempValuesToFields(EconomyExportBase eeb, SqlDataReader sqlReader, FieldCollectionClass group)
        {
            foreach (FieldClass fc in group.List)
            {
                fc.TempOutputValue = null;
                mCurrentProcessingFieldClass = fc;

                if (fc.TempFieldEnabledForExport)
                {
                    fc.TempOutputValue = sqlReader[fc.TempSQLReaderIndex];

                    // The column type is looked up only while TempFieldType is empty, so normally
                    // only on the first row after ResetTempFieldValues; DoPostEdit later compares
                    // it with the declared FieldType.
                    if (fc.TempFieldType == "")
                        fc.TempFieldType = SQLComposerClass.GetColumnType(fc.TempSQLReaderIndex, sqlReader);

                    if (fc.TempFieldType == DbType.String.ToString())
                        fc.TempOutputValue = fc.TempOutputValue.ToString().Trim();

                    if (fc.FieldType == DbType.Currency || fc.FieldType == DbType.Double || fc.FieldType == DbType.Decimal)
                    {
                        // Null becomes 0, and the value is rounded to two decimals with
                        // Math.Round's default to-even rule: 12.345 becomes 12.34, while 12.355
                        // becomes 12.36. The rounded value is added to TempSumFieldValue, which
                        // accumulates across rows.
                        decimal d = Convert.ToDecimal(DataClasses.NullToZero(fc.TempOutputValue));
                        d = Math.Round(d, 2);
                        fc.TempOutputValue = d;
                        fc.TempSumFieldValue = fc.TempSumFieldValue + d;
                    }
                }
            }
        }

        /// <summary>
        /// Applies post-edit rules to the row in two passes. The first pass computes
        /// TempPostEditValue from the original TempOutputValue values. The second pass copies the
        /// results over, so a rule never sees a value already replaced on this row. A static edit
        /// targets the field itself. Collection rules may target another field of the same owner
        /// collection, named by Argument2_Value.
        /// </summary>
        private static void DoPostEdit(EconomyExportBase eeb, FieldCollectionClass group)
        {
            string name = "";
            int index = -1;
            FieldClass srcPostField = null;

            try
            {
                foreach (FieldClass fc in group.List)
                {
                    mCurrentProcessingFieldClass = fc;
                    
                    name = fc.OutputName;

                    if (fc.TempFieldEnabledForExport)
                    {
                        index = 0;
                        srcPostField = fc;

                        // Validation runs only for fields that have post edits. The declared
                        // FieldType must be a supported post-field type and must match, as text,
                        // the type read from the query.
                        if (fc.PostFieldEditStatic != "" || fc.PostFieldEditCollection.Count > 0)
                        {
                            if (!PostFieldBaseClass.ValidPostFieldForFieldType(fc.FieldType))
                                throw new Exception(String.Format("\nAn attempt was made to do post edit on a field with Field Data Type '{0}'.\nThis is not supported.\n\nValid Field Data Types for performing Post Field edit are:\n{1}", fc.FieldType.ToString(), PostFieldBaseClass.GetListOfValidDBTypes()));

							
							if(srcPostField.FieldType.ToString() != srcPostField.TempFieldType)
								throw new Exception(String.Format("\nData type mismatch.\n -The data type of the field returned from query is '{0}'.\n -The data type specified as the Field type is '{1}'.", srcPostField.TempFieldType, srcPostField.FieldType));
                        }

                        if (fc.PostFieldEditStatic != "")
                            fc.TempPostEditValue = StringFuncResolver.ResolveFunction(fc.PostFieldEditStatic, false, false).ResolvedObject;
                        else
                        {
                            foreach (PostFieldClass pfc in fc.PostFieldEditCollection)
                            {
                                // Counts rules from 1 so the error message names the failing rule;
                                // 0 means the failure happened in validation or in the static
                                // edit.
                                index++;
                                if (fc.TempOutputValue != null)
                                {
                                    string expr = pfc.DoCalculate(fc.TempOutputValue);
                                    // A null result from DoCalculate means the rule does not apply
                                    // to this value, and the target is left unchanged.
                                    if (expr != null)
                                    {
                                        FieldClass f = fc.Owner_FieldCollectionClass.GetFieldByFieldID((String)pfc.Argument2_Value, true);
                                        f.TempPostEditValue = StringFuncResolver.ResolveFunction(expr, false, false).ResolvedObject;
                                    }
                                }
                            }
                        }
                    }
                }

                // Fields without a pending edit keep their read value. Clearing TempPostEditValue
                // keeps one row's edits from carrying into the next row.
                foreach (FieldClass fc in group.List)
                {
                    if (fc.TempPostEditValue != null)
                        fc.TempOutputValue = fc.TempPostEditValue;

                    fc.TempPostEditValue = null;
                }
            }
            catch (Exception e)
            {
                // name and index hold the field and rule being handled when the exception
                // occurred; the original exception is kept as the inner exception.
                throw new Exception(String.Format("Post field edit on field '{0}' failed when executing rule nr.: {1}.\n{2}", name, index, e.Message), e);
            }
        }

        /// <summary>
        /// Rebuilds the group's condition table as a single row keyed by OutputName holding this
        /// row's post-edited, unformatted values. The FilterControl created in
        /// StoreExportConditionInfoToGroups uses this table as its source.
        /// </summary>
        private static void StoreOutputValuesToConditionTable(EconomyExportBase eeb, FieldCollectionClass group)
        {
            group.TempExportConditions.ConditionTable.Clear();
            group.TempExportConditions.ConditionTable.Rows.Add();

            foreach (FieldClass fc in group.List)
                group.TempExportConditions.ConditionTable.Rows[0][fc.OutputName] = fc.TempOutputValue;
        }

        /// <summary>
        /// Turns each enabled field's value into text. It formats with FieldFormat, pads to
        /// FieldPaddingCount, truncates to FieldLength when that is positive, and wraps the result
        /// in QuoteWith. Inner errors are rethrown with the group and field names added, keeping
        /// only the messages.
        /// </summary>
        private static void Pad_Format_QuoteTempValuesInFields(EconomyExportBase eeb, SqlDataReader sqlReader, FieldCollectionClass group)
        {
            foreach (FieldClass fc in group.List)
            {
                try
                {
                    if (fc.TempFieldEnabledForExport)
                    {
                        // The format string is embedded in a composite format item. For example,
                        // FieldFormat "0.00" with 5 gives "5.00".
                        try { fc.TempOutputResult = String.Format("{0:" + fc.FieldFormat + "}", fc.TempOutputValue); }
                        catch (Exception e) { throw new Exception(String.Format("Format failed. Output from field was: '{0}' and was attempted to be formatted with: '{1}'. {2}", fc.TempOutputValue, fc.FieldFormat, e.Message)); }

                        try
                        {
                            if (fc.FieldPaddingChar.ToString() != "")
                                if (fc.FieldPaddingDirection == FieldClass.PaddingDirectionTypes.Left)
                                    fc.TempOutputResult = fc.TempOutputResult.PadLeft(fc.FieldPaddingCount, fc.FieldPaddingChar);
                                else
                                    fc.TempOutputResult = fc.TempOutputResult.PadRight(fc.FieldPaddingCount, fc.FieldPaddingChar);

                            // Remove keeps only the first FieldLength characters, so "00005.00"
                            // with length 6 becomes "00005.". This runs before quoting, so quotes
                            // are not counted in the length.
                            if (fc.FieldLength > 0)
                                if (fc.TempOutputResult.Length > fc.FieldLength)
                                    fc.TempOutputResult = fc.TempOutputResult.Remove(fc.FieldLength);

                            fc.TempOutputResult = fc.QuoteWith + fc.TempOutputResult + fc.QuoteWith;
                        }
                        catch (Exception e)
                        {
                            throw new Exception(String.Format("Field padding failed. Output from field was: '{0}' and padding caused an error. {1}", fc.TempOutputValue, e.Message));
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception(String.Format("Pad_Format_QuoteTempValuesInFields error: Group: '{0}'. Field : '{1}' failed. {2}", group.FieldCollectionName, fc.OutputName, e.Message));
                }
            }
        }

        /// <summary>
        /// Finishes the text of enabled fields. For decimal, currency and double fields, a comma,
        /// or otherwise a dot, is replaced by DecimalDelimiter, so "12.50" with "," becomes
        /// "12,50". After that, one old/new string replacement runs on every enabled field.
        /// </summary>
        private static void DoFinalOutputModifications(EconomyExportBase eeb, FieldCollectionClass group)
        {
            foreach (FieldClass fc in group.List)
            {
                if (fc.TempFieldEnabledForExport)
                {
                    if (fc.FieldType == DbType.Currency || fc.FieldType == DbType.Decimal || fc.FieldType == DbType.Double)
                        if (eeb.DecimalDelimiter != "")
                            if (fc.TempOutputResult.Contains(','))
                                fc.TempOutputResult = fc.TempOutputResult.Replace(",", eeb.DecimalDelimiter);
                            else if (fc.TempOutputResult.Contains('.'))
                                fc.TempOutputResult = fc.TempOutputResult.Replace(".", eeb.DecimalDelimiter);

                    if (fc.OldStringRepl1 != "")
                        fc.TempOutputResult = fc.TempOutputResult.Replace(fc.OldStringRepl1, fc.NewStringRepl1);
                }
            }
        }

        /// <summary>
        /// Builds the condition info for each group and a DevExpress FilterControl whose columns
        /// come from that info and whose source is the group's condition table.
        /// </summary>
        private static void StoreExportConditionInfoToGroups(EconomyExportBase eeb)
        {
            foreach (FieldCollectionClass fcc in eeb.FieldCollections)
            {
                fcc.TempExportConditions = fcc.GetExportConditionsInfo();
                fcc.TempExportConditions.FilterCtrl = new DevExpress.XtraEditors.FilterControl();
                fcc.TempExportConditions.FilterCtrl.SetFilterColumnsCollection(fcc.TempExportConditions.FilterColumns);
                fcc.TempExportConditions.FilterCtrl.SourceControl = fcc.TempExportConditions.ConditionTable;
            }
        }

        /// <summary>
        /// Loads the template named in TemplateLinkInfo from the template database, choosing a
        /// bookkeeping or invoice class from the stream's content, and stores it in TemplateLink.
        /// It returns null when no link name is set, and throws when the stored template is empty.
        /// </summary>
        private static EconomyExportBase LoadTemplateLink(EconomyExportBase eeb)
        {
            if (eeb.TemplateLinkInfo.Name != "")
            {
                System.IO.Stream stream = TemplateDB.GetTemplateAsStream(new TemplateListClass { Name = eeb.TemplateLinkInfo.Name, CreatedBy = eeb.TemplateLinkInfo.CreatedBy });
                if (stream.Length == 0)
                    throw new Exception(String.Format("Unable to load linked template \"{0}\". Does not exists in database!", eeb.TemplateLinkInfo.Name));

                if (EconomyExportBase.GetExportTypeFromStream(stream,eeb.TemplateLinkInfo.Name) == ExportTypes.Bookkeeping)
                    eeb.TemplateLinkInfo.TemplateLink = new BookkeepingClass();
                else
                    eeb.TemplateLinkInfo.TemplateLink = new InvoiceClass();

                // Reading the export type moved the stream forward, so it is rewound before the
                // full XML load.
                stream.Position = 0;
                (eeb.TemplateLinkInfo.TemplateLink).LoadXMLDocFromStream(stream, eeb.TemplateLinkInfo.Name);
                return (eeb.TemplateLinkInfo.TemplateLink);
            }

            return null;
        }

        /// <summary>
        /// Handles one output row of a group. Rounding lines take their values from the
        /// diff-account settings; normal rows take theirs from the SQL reader and go through post
        /// edit and the condition table before formatting.
        /// </summary>
        private static void TemplateOutGroupNodeEvent(object sender, TemplateOutGroupNodeArgs e)
        {
            mCurrentFieldCollectionClass = e.Group;

            mCurrentLineNumber++;

            if (e.DiffHandling)
            {
                // A rounding line is allowed only when a diff account exists in the database.
                // Its values are formatted and replaced as a normal line's are (decimal delimiter).
                e.Allow = StoreDiffHandlingToFields(e.Group) && mDiffAccountExists;
                // Formatting runs even when Allow is false, so the fields always hold text for
                // this line.
                Pad_Format_QuoteTempValuesInFields(e.EconomyExport, e.SqlReader, e.Group);
                DoFinalOutputModifications(e.EconomyExport, e.Group);
            }
            else
            {
                // The order matters: values must be read before post edit, and the condition table
                // must get the edited values before formatting turns them into text.
                StoreTempValuesToFields(e.EconomyExport, e.SqlReader, e.Group);
                DoPostEdit(e.EconomyExport, e.Group);
                StoreOutputValuesToConditionTable(e.EconomyExport, e.Group);
                //1. Padding, Formating and quoting
                Pad_Format_QuoteTempValuesInFields(e.EconomyExport, e.SqlReader, e.Group);
                //2. Old/New String replace
                DoFinalOutputModifications(e.EconomyExport, e.Group);
            }
        }

        /// <summary>
        /// Runs before each group's reader starts, resetting the row index so the first row event
        /// makes it 0.
        /// </summary>
        private static void TemplateOutBeforeSQLReaderStartEvent(object sender, TemplateOutBeforeSQLReaderStartArgs e)
        {
            mCurrentFieldCollectionClass = e.Group;
            mCurrentLineNumber = -1;
        }

        /// <summary>
        /// Produces one export for the current date and hotel entry. With a TabControl it previews
        /// the output in tabs; without one it writes the file and records its path.
        /// </summary>
        private static void DoCreateExport(EconomyExportBase eeb, TabControl tc)
        {
            // Handlers are attached only when none are present, so repeated calls for further
            // dates or hotel entries do not add the same handler twice.
            if (eeb.TemplateOut.TemplateOutGroupNodeEvent == null)
                eeb.TemplateOut.TemplateOutGroupNodeEvent += new TemplateOutGroupNodeEventHandler(TemplateOutGroupNodeEvent);

            if (eeb.TemplateOut.TemplateOutBeforeSQLReaderStart == null)
                eeb.TemplateOut.TemplateOutBeforeSQLReaderStart += new TemplateOutBeforeSQLReaderStartEventHandler(TemplateOutBeforeSQLReaderStartEvent);

            ResetTempFieldValues(eeb);
            string resolvedOutputFileName = "";
            mCurrentPath = ComposeFileName(eeb, tc, out resolvedOutputFileName);

            if (tc != null)
            {
                // Only the CSV_XLS, XML_XLS and DAT formats produce a preview; other formats show
                // nothing in the tabs.
                if (eeb.ExportFormat == ExportFormats.CSV_XLS || eeb.ExportFormat == ExportFormats.XML_XLS)
                {
                    List<TreeNodeDataClass.OutputCSVBuilderClass> nodeList = eeb.TemplateOut.ExecuteToOutputCSVBuilderList(mCurrentPath);
                    foreach (TreeNodeDataClass.OutputCSVBuilderClass obc in nodeList)
                        StoreOutputToTabPages(tc, resolvedOutputFileName, obc);
                }
                else if (eeb.ExportFormat == ExportFormats.DAT)
                {
                    string s = eeb.TemplateOut.ExecuteToString();
                    StoreOutputToTabPages(tc, resolvedOutputFileName, s);
                }
            }
            else
            {
                // The hotel subfolder from ComposeFileName may not exist yet, so the directory is
                // created before writing.
                string filePath = System.IO.Path.GetDirectoryName(mCurrentPath);
                if (!System.IO.Directory.Exists(filePath))
                    System.IO.Directory.CreateDirectory(filePath);

                eeb.TemplateOut.ExecuteToFile(mCurrentPath);
                // Only written files are recorded, so ExecuteApp has nothing to run after a
                // preview-only run.
                mExportedFileList.Add(mCurrentPath);
            }
        }

        /// <summary>
        /// Follows the chain of linked templates, loading each one and preparing its field flags
        /// and condition filters the same way as the main template.
        /// </summary>
        private static void LoadAllLinkedTemplatesInToMemory(EconomyExportBase eeb)
        {
            EconomyExportBase eeb_Link = LoadTemplateLink(eeb);
            if (eeb_Link != null)
            {
                StoreTempFieldsEnabledAndVisible(eeb_Link);
                StoreExportConditionInfoToGroups(eeb_Link);
                LoadAllLinkedTemplatesInToMemory(eeb_Link);
            }
        }

        /// <summary>
        /// Opens one connection per field collection, including those of every linked template, and
        /// keeps it open for the whole run. StoreDiffHandlingToFields queries through it.
        /// </summary>
        private static void OpenDatabaseConnections(EconomyExportBase eeb)
        {
            foreach (FieldCollectionClass fcc in eeb.FieldCollections)
            {
                fcc.DBConnection = new SqlConnection(ConnectionInfoClass.ConnectionString);
                fcc.DBConnection.Open();
            }

            if (eeb.TemplateLinkInfo.TemplateLink != null)
                OpenDatabaseConnections(eeb.TemplateLinkInfo.TemplateLink);
        }

        /// <summary>
        /// Closes every connection opened by OpenDatabaseConnections, walking the same link chain.
        /// </summary>
        private static void CloseDatabaseConnections(EconomyExportBase eeb)
        {
            foreach (FieldCollectionClass fcc in eeb.FieldCollections)
                fcc.DBConnection.Close();


            if (eeb.TemplateLinkInfo.TemplateLink != null)
                CloseDatabaseConnections(eeb.TemplateLinkInfo.TemplateLink);
        }

        private static void StoreOutputToTabPages(TabControl tc, string outputFileName, TreeNodeDataClass.OutputCSVBuilderClass obc)
        {
            // An empty resolved name falls back to the builder's own output file name, so each
            // builder gets a titled tab.
            if (outputFileName == "")
                outputFileName = obc.OutputFileName;
            String exportOutput = TemplateOutClass.GetOutputCSVBuilderClassResult(obc);
            DoStoreOutputToTabPages(tc, outputFileName, exportOutput);
        }

        private static void StoreOutputToTabPages(TabControl tc, string outputFileName, String exportOutput)
        {
            DoStoreOutputToTabPages(tc, outputFileName, exportOutput);
        }

        /// <summary>
        /// Shows output in a tab keyed by file name. A new tab gets a fixed-width, non-wrapping
        /// RichTextBox; an existing tab has the text of its first control replaced.
        /// </summary>
        private static void DoStoreOutputToTabPages(TabControl tc, string outputFileName, String exportOutput)
        {
            int index = tc.TabPages.IndexOfKey(outputFileName);
            if (index < 0)
            {
                tc.TabPages.Add(outputFileName, outputFileName);
                RichTextBox outputTextBox = new RichTextBox();
                outputTextBox.Dock = DockStyle.Fill;
                outputTextBox.Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                outputTextBox.WordWrap = false;

                outputTextBox.Text = exportOutput;
                outputTextBox.Parent = tc.TabPages[tc.TabPages.Count - 1];
            }
            else
                (tc.TabPages[index].Controls[0] as RichTextBox).Text = exportOutput;

            // The last tab is selected even when an earlier tab was the one updated.
            tc.SelectedIndex = tc.TabPages.Count - 1;
            tc.Update();
        }

        /// <summary>
        /// With split files, it returns one entry per hotel number, for example [3, 7] gives "3"
        /// and "7". Otherwise it returns a single comma-joined entry, "3,7". With no hotels, split
        /// mode returns no entries, so no export runs, while joined mode returns one empty entry,
        /// so one export per date still runs.
        /// </summary>
        private static List<string> GetDominoHotelsList()
        {
            List<int> hotelNumbers = DataClasses.GetDominoHotelsList();
            List<string> hotelEntries = new List<string>();

            if (mSplitDominoFiles)
            {
                foreach (int h in hotelNumbers)
                    hotelEntries.Add(h.ToString());
                return hotelEntries;
            }
            else
            {
                string hList = "";
                foreach (int h in hotelNumbers)
                    hList = hList + h.ToString() + ",";
                hList = hList.Trim(',');
                hotelEntries.Add(hList);
                return hotelEntries;
            }
        }

        /// <summary>
        /// Works out, for every field, whether it is exported and visible, and its reader column.
        /// User settings from the template tree are stored first because TempIgnoredByUser may
        /// depend on them.
        /// </summary>
        private static void StoreTempFieldsEnabledAndVisible(EconomyExportBase eeb)
        {
            //Store user configurations
            TreeNodeDataClass.StoreUserNodeControlValues(eeb.TemplateOut.TreeView.Nodes[0]);
            foreach (FieldCollectionClass fcc in eeb.FieldCollections)
            {
                int fieldIndex = 0;
                foreach (FieldClass fc in fcc.List)
                {
                    // Grouping fields are never exported. When IgnoreFieldOnUserDisabled is set, a
                    // field the user switched off is also excluded.
                    fc.TempFieldEnabledForExport = fc.GetFieldFunctionComputed() != FieldFunction.Grouping && fc.FieldEnabled;
                    fc.TempFieldVisibleInExport = fc.GetFieldExportComputed();
                    if (fc.IgnoreFieldOnUserDisabled)
                        fc.TempFieldEnabledForExport = fc.TempFieldEnabledForExport && !fc.TempIgnoredByUser;

                    //Set sql reader index positions
                    fc.TempSQLReaderIndex = -1;
                    // Reader positions count only enabled fields and restart at 0 in each
                    // collection. For example, enabled A, disabled B and enabled C get 0, -1 and
                    // 1.
                    if (fc.TempFieldEnabledForExport)
                    {
                        fc.TempSQLReaderIndex = fieldIndex;
                        fieldIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the template's App on the files written in this run, if an App is loaded and at
        /// least one file exists. Errors are rewrapped with the App path; the full exception text
        /// is included only when a debugger is attached.
        /// </summary>
        static void ExecuteApp()
        {
            try
            {
                if (mMainEconomyExport.App != null)
                    if (mExportedFileList.Count() > 0)
                        mMainEconomyExport.App.Execute(mMainEconomyExport, mExportedFileList);
            }
            catch (Exception e)
            {
                string message = "\nExecuting App '{0}' failed with following error message: {1}";
                if (System.Diagnostics.Debugger.IsAttached)
                    throw new Exception(String.Format(message, mMainEconomyExport.AppPath, e.ToString()));
                else
                    throw new Exception(String.Format(message, mMainEconomyExport.AppPath, e.Message));
            }

            
        }

        static bool mSplitDominoFiles = false;
        /// <summary>
        /// Set in CreateExportFiles from the diff-account lookup; rounding lines are written only
        /// while it is true.
        /// </summary>
        public static bool mDiffAccountExists = false;
        /// <summary>
        /// Paths of files written in this run; cleared at the start of CreateExportFiles and passed
        /// to the App at the end.
        /// </summary>
        static List<string> mExportedFileList = new List<string>();
        static AppsBaseClass App;
        static public List<string> ExportedFileList { get { return mExportedFileList; } }

        /// <summary>
        /// Gives CurrentProcessingDate the system date before any run sets it.
        /// </summary>
        static EconomyExportWriter()
        {
            CurrentProcessingDate = SystemDateClass.GetSystemDateAsDateTime();
        }
        #endregion

        /// <summary>
        /// Returns the next processing date without changing the current one. Month steps clamp to
        /// the month's end, so January 31 gives the last day of February; the next step then starts
        /// from that shorter day.
        /// </summary>
        public static DateTime JumpEnumDay()
        {
            switch (MainEconomyExport.JumpExportDayType)
            {
                case TypeLibLocal.JumpExportDayEnum.Day: return CurrentProcessingDate.AddDays(1);
                case TypeLibLocal.JumpExportDayEnum.Week: return CurrentProcessingDate.AddDays(7);
                case TypeLibLocal.JumpExportDayEnum.Month: return CurrentProcessingDate.AddMonths(1);
                case TypeLibLocal.JumpExportDayEnum.Year: return CurrentProcessingDate.AddYears(1);
                default: return CurrentProcessingDate.AddDays(1);
            }
        }

        /// <summary>
        /// Returns false for processing dates that IgnoreExportDay excludes: dates in the system
        /// date's current, or a later, week, month or year, per IgnoreExportDayType. For example,
        /// with the system date in week 12 and both dates in the same year, a date in week 12 is
        /// skipped and one in week 11 is exported.
        /// </summary>
        public static bool ExecuteExportDay()
        {
            if (MainEconomyExport.IgnoreExportDay)
                switch (MainEconomyExport.IgnoreExportDayType)
                {
                    case TypeLibLocal.IgnoreExportDayEnum.Week:
                        if (DateTimeInfoClass.GetWeekOfYear(CurrentProcessingDate) >= DateTimeInfoClass.GetWeekOfYear(mSystemDate))
                            if (CurrentProcessingDate.Year >= mSystemDate.Year)
                                return false;
                        break;

                    case TypeLibLocal.IgnoreExportDayEnum.Month:
                        if (CurrentProcessingDate.Month >= mSystemDate.Month)
                            if (CurrentProcessingDate.Year >= mSystemDate.Year)
                                return false;
                        break;

                    case TypeLibLocal.IgnoreExportDayEnum.Year:
                        if (CurrentProcessingDate.Year >= mSystemDate.Year)
                            return false;
                        break;
                }

            return true;
        }

        /// <summary>
        /// Create export files
        /// </summary>
        /// <param name="eeb">EconomyExport Template instance</param>
        /// <param name="FromDate">StartDate in range. Only relevant for Period or By Days with a value > 1.</param>
        /// <param name="ToDate">EndDate in range. Only relevant for Period or By Days with a value > 1.</param>
        /// <param name="tc">TabControl used to visualise outputs in tabs.</param>
        public static void CreateExportFiles(EconomyExportBase eeb, DateTime FromDate, DateTime ToDate, TabControl tc, ExportSequence es, ExportCreater ec)
        {
            #region XXX30/01-09 
            // A failed domino splitter check is only logged as a warning; the run continues.
            string msg = DeepTestClass.TestDominoSplitterCondition(eeb);
            if (msg != null)
                LogClass.Write("Warning: " + msg, false);

            // Field flags and condition filters must be prepared before the linked templates and
            // the export itself use them; the file list is cleared so ExecuteApp sees only this
            // run's files.
            StoreTempFieldsEnabledAndVisible(eeb);
            StoreExportConditionInfoToGroups(eeb);
            mExportedFileList.Clear();
            #endregion

            //Load main economyexport
            mMainEconomyExport = eeb;
            mMainEconomyExport.LoadApp();
            // Refreshed for each run so ExecuteExportDay compares against the date at the start of
            // this run.
            mSystemDate = SystemDateClass.GetSystemDateAsDateTime();

            try
            {
                #region newXXX
                // Set inside the outer try so the finally block always clears it, whatever fails
                // later.
                mInProgress = true;

                try
                {

                    // Rounding lines need a diff account; without one they are disallowed in
                    // TemplateOutGroupNodeEvent and only logged here for bookkeeping templates.
                    mDiffAccountExists = DataClasses.GetDiffAccount() != null;
                    if (eeb is BookkeepingClass && !mDiffAccountExists)
                        LogClass.Write("Information: Diff account could not be resolved. 'Øreafrunding' will be excluded in export.", false);

                    mSplitDominoFiles = mMainEconomyExport.SplitDominoExportFiles;
                    // Needs mSplitDominoFiles, set on the line before, to decide between per-hotel
                    // and joined entries.
                    DominoHotelsList = GetDominoHotelsList();
                    mFirstProcessingDate = FromDate;
                    CurrentProcessingDate = FromDate;
                    mLastProcessingDate = ToDate;

                    // Linked templates are loaded before OpenDatabaseConnections, which walks the
                    // same chain.
                    LoadAllLinkedTemplatesInToMemory(eeb);
                    mExportSequence = es;
                    #endregion

                    if (tc != null)
                        #region XXX - Old
                        tc.TabPages.Clear();
                        #endregion

                    // Only labels who created the export in the log lines.
                    string path = "scheduler";
                    if (ec == ExportCreater.User)
                        path = "user";

                    #region newXXX
                    OpenDatabaseConnections(eeb);
                    try
                    {

                        // With MergeDays, one export per hotel entry covers the whole range, and
                        // CurrentProcessingDate stays at FromDate. Otherwise each date from
                        // FromDate to ToDate, stepped by JumpEnumDay, is exported unless
                        // ExecuteExportDay rejects it.
                        if (mMainEconomyExport.MergeDays)
                        {
                            foreach (string s in DominoHotelsList)
                            {
                                mCurrentProccesingHotelNumberList = s;
                                DoCreateExport(eeb, tc);
                                LogClass.Write(String.Format("Economy export file: '{0}' created from template: '{1}' by {2}.", mCurrentPath, CurrentEconomyExport.TemplateListInfo.Name, path), false);
                            }
                        }
                        else
                        {
                            while (CurrentProcessingDate <= mLastProcessingDate)
                            {
                                if (ExecuteExportDay())
                                    foreach (string s in DominoHotelsList)
                                    {
                                        mCurrentProccesingHotelNumberList = s;
                                        DoCreateExport(eeb, tc);
                                        LogClass.Write(String.Format("Economy export file: '{0}' created from template: '{1}' by {2}.", mCurrentPath, CurrentEconomyExport.TemplateListInfo.Name, path), false);
                                    }

                                // Advancing happens even for skipped dates, so the loop ends once
                                // the step passes ToDate.
                                CurrentProcessingDate = JumpEnumDay();
                            }
                        }
                        // Runs inside the try, so connections are still open and an App failure is
                        // reported like any other export error.
                        ExecuteApp();
                        #endregion
                    }
                    finally
                    {
                        // Connections are closed whether the export succeeded or threw.
                        CloseDatabaseConnections(eeb);
                    }
                    #region newXXX
                }
                catch (SqlException ex)
                {
                    // SQL errors are logged with their number, level, state and line, and rethrown
                    // with the original exception kept as the inner exception.
                    string message = String.Format("Error creating economy export file: '{0}'. Error in template: '{1}'.\r\n",
                        mCurrentPath, CurrentEconomyExport == null ? eeb.TemplateListInfo.Name : CurrentEconomyExport.TemplateListInfo.Name)+
                        String.Format("Msg {0}, Level {1}, State {2}, Line {3} \r\n{4}",
                        ex.Number, ex.Class, ex.State, ex.LineNumber, ex.Message);

                    LogClass.Write(message, false);
                    throw new Exception(message, ex);
                }
                catch (Exception ex)
                {
                    // Other errors are logged and rethrown with the original message appended; the
                    // original exception is not kept as the inner exception.
                    string message = String.Format("Error occured while creating economy export file: '{0}'. Error in template: '{1}'.\r\n", mCurrentPath,
                                CurrentEconomyExport == null ? eeb.TemplateListInfo.Name : CurrentEconomyExport.TemplateListInfo.Name) + ex.Message;

                    LogClass.Write(message, false);
                    throw new Exception(message);

                }
                #endregion
            }
            finally
            {
                #region newXXX
                // Runs after success or failure, so the log is closed and InProgress is false
                // before the caller sees any exception.
                LogClass.CloseLog();

                mInProgress = false;
                #endregion
            }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Exception type carrying only a message.
    /// </summary>
    internal class InfoException : Exception
    {
        public InfoException(string message) : base(message)
        {
        }
    }

    internal static class ExceptionUtil
    {
        /// <summary>
        /// Formats an SqlException as its number, level, state and line, followed by its message on
        /// a new line.
        /// </summary>
        public static string FormatSqlExeptionMessage(SqlException ex)
        {
            return string.Format("Msg {0}, Level {1}, State {2}, Line {3} \n{4}",
                        ex.Number, ex.Class, ex.State, ex.LineNumber, ex.Message);
        }
    }

}
