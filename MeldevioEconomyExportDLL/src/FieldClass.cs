/*
 * Holds the settings of one export field, and working values reset for each run, inside an owning
 * FieldCollectionClass. Most queries return early when FieldEnabled is false. The other checks
 * read ControlByCollection, whose rules are sorted into export rules and field-function rules by
 * the holder type of their selected second argument. The static resolvers pick the winning rule of
 * each kind, and the computed getters fall back to FieldVisible or FieldFunction when no rule of
 * that kind exists. Clone rebuilds the lists, array and filter and points their children at the
 * copy, while EconomyExport reaches the export through the owner.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Meldevio.TypeLibrary;
using FieldFunction = Meldevio.TypeLibrary.EconomyExportTL.FieldFunction;
using FieldAuthor = Meldevio.TypeLibrary.EconomyExportTL.FieldAuthor;

namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// Configuration of one export field, plus Temp* values that hold per-run working state.
    /// </summary>
    public class FieldClass : ICloneable
    {
        #region Enums
        /// <summary>
        /// Chooses which side FieldPaddingChar is added on. The constructor defaults to Left with
        /// '0' and a count of 0.
        /// </summary>
        public enum PaddingDirectionTypes
        {
            Left,
            Right
        }

        /// <summary>
        /// Applies together with SortNumber and SortFormula, and defaults to Ascending.
        /// </summary>
        public enum SortDirectionTypes
        {
            Ascending,
            Descending
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// The interface clone keeps the current owner, so the copy belongs to the same collection.
        /// Call Clone(owner) directly to attach it to another one.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone(Owner_FieldCollectionClass);
        }
        #endregion

        #region Public Temporary Properties
        /// <summary>
        /// The Temp values are set in the constructor and copied by MemberwiseClone in Clone, so a
        /// clone carries the original's run state. An object held in TempOutputValue is shared
        /// between the two rather than copied.
        /// </summary>
        public object TempOutputValue { get; set; }

        public object TempPostEditValue { get; set; }

        public decimal TempSumFieldValue { get; set; }

        public string TempFieldType { get; set; }

        public string TempOutputResult { get; set; }

        public string TempOutputNameXML { get; set; }

        public bool TempFieldEnabledForExport { get; set; }

        public bool TempFieldVisibleInExport { get; set; }

        public int TempSQLReaderIndex { get; set; }

        public bool TempIgnoredByUser { get; set; }
        #endregion
        #region Public Properties
        public string OutputName { get; set; }

        public string FieldName { get; set; }

        public bool FieldVisible { get; set; }

        public bool FieldEnabled { get; set; }

        public bool GroupByEnabled { get; set; }

        public bool AutoNamingEnabled { get; set; }

        public bool IgnoreFieldOnUserDisabled { get; set; }

        public string DiffAccountOutput { get; set; }

        public bool DiffAccountSQL { get; set; }

        public DbType FieldType { get; set; }

        public string FieldFormat { get; set; }

        public FieldFunction FieldFunction { get; set; }

        public FieldAuthor FieldAuthor { get; set; }

        public string FieldID { get; set; }

        public bool DefaultField { get; set; }

        public string Description { get; set; }

        public string FieldFormula { get; set; }

        public string PreSQL { get; set; }

        public string GroupbyFormula { get; set; }

        public string HavingFormula { get; set; }

        public string QuoteWith { get; set; }

        public bool IgnoreEmpty { get; set; }

        /// <summary>
        /// Used with FieldPaddingCount and FieldPaddingDirection. A count of 0, the default, takes
        /// no padding width from this field.
        /// </summary>
        public char FieldPaddingChar { get; set; }

        public int FieldPaddingCount { get; set; }

        public PaddingDirectionTypes FieldPaddingDirection { get; set; }

        public int FieldLength { get; set; }

        public bool AccountDiffUse { get; set; }

        public int SortNumber { get; set; }

        public SortDirectionTypes SortDirection { get; set; }

        public string SortFormula { get; set; }

        /// <summary>
        /// Starts as an empty array rather than null. Clone copies it entry by entry into a new
        /// array.
        /// </summary>
        public string[] Joins { get; set; }

        public System.Collections.Generic.List<ControlFieldByHSClass> ControlByCollection { get; set; }

        public string PostFieldEditStatic { get; set; }

        public System.Collections.Generic.List<PostFieldClass> PostFieldEditCollection { get; set; }

        public string OldStringRepl1 { get; set; }

        public string NewStringRepl1 { get; set; }

        public FilterBaseClass Filter { get; set; }

        public string FilterFormula { get; set; }

        /// <summary>
        /// Null when the parameterless constructor is used. EconomyExport dereferences it, so that
        /// property throws NullReferenceException until an owner is set.
        /// </summary>
        public FieldCollectionClass Owner_FieldCollectionClass { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Gives a new field these defaults: visible, enabled, group-by and auto-naming on,
        /// function Export, author User, values quoted with a double quote, and no sorting.
        /// </summary>
        public FieldClass(FieldCollectionClass owner)
        {
            TempOutputValue = null;
            TempSumFieldValue = 0;
            TempFieldType = "";
            TempOutputResult = "";
            TempOutputNameXML = "";
            TempFieldEnabledForExport = false;
            TempFieldVisibleInExport = false;
            // -1 marks that no reader column has been assigned yet.
            TempSQLReaderIndex = -1;
            TempIgnoredByUser = false;

            OutputName = "";
            FieldName = "";
            FieldVisible = true;
            FieldEnabled = true;
            GroupByEnabled = true;
            AutoNamingEnabled = true;
            IgnoreFieldOnUserDisabled = true;
            DiffAccountOutput = "";
            DiffAccountSQL = false;
            FieldType = DbType.String;
            FieldFormat = "";
            FieldFunction = FieldFunction.Export;
            FieldAuthor = FieldAuthor.User;
            FieldID = "";
            Description = "";
            FieldFormula = "";
            PreSQL = "";
            GroupbyFormula = "";
            HavingFormula = "";
            QuoteWith = "\"";
            FieldPaddingChar = '0';
            FieldPaddingCount = 0;
            FieldPaddingDirection = PaddingDirectionTypes.Left;
            FieldLength = 0;
            AccountDiffUse = true;
            // -1 marks that the field takes no part in sorting.
            SortNumber = -1;
            SortDirection = SortDirectionTypes.Ascending;
            SortFormula = "";
            Joins = new string[] { };
            ControlByCollection = new System.Collections.Generic.List<ControlFieldByHSClass>();
            PostFieldEditStatic = "";
            PostFieldEditCollection = new System.Collections.Generic.List<PostFieldClass>();
            OldStringRepl1 = "";
            NewStringRepl1 = "";
            FilterFormula = "";

            Owner_FieldCollectionClass = owner;
        }

        /// <summary>
        /// Builds a field with no owner. The owner must be assigned before EconomyExport is read.
        /// </summary>
        public FieldClass() : this(null)
        {
        }
        #endregion
        #region Clone
        /// <summary>
        /// Strings, enums and Temp values come across from MemberwiseClone as they are. Only the
        /// owner and the reference members handled below are replaced.
        /// </summary>
        public FieldClass Clone(FieldCollectionClass owner)
        {
            // MemberwiseClone shares every reference member, so the lists, array and filter below
            // are rebuilt to keep the copy independent of the original.
            FieldClass fc = (FieldClass)MemberwiseClone();
            fc.Owner_FieldCollectionClass = owner;

            fc.Joins = new string[Joins.Length];
            Joins.CopyTo(fc.Joins, 0);

            // A null list on the original stays null on the copy, because MemberwiseClone already
            // copied the null reference.
            if (ControlByCollection != null)
            {
                fc.ControlByCollection = null;
                fc.ControlByCollection = new System.Collections.Generic.List<ControlFieldByHSClass>();
                foreach (ControlFieldByHSClass c in this.ControlByCollection)
                {
                    // Each child is cloned with the new field as its owner, so it refers back to
                    // the copy and not the original.
                    fc.ControlByCollection.Add((ControlFieldByHSClass)c.Clone(fc));
                }
            }

            if (PostFieldEditCollection != null)
            {
                fc.PostFieldEditCollection = null;
                fc.PostFieldEditCollection = new System.Collections.Generic.List<PostFieldClass>();
                foreach (PostFieldClass pf in this.PostFieldEditCollection)
                {
                    // Post-edit rules are re-owned the same way as the control rules, so they
                    // refer back to the copy.
                    fc.PostFieldEditCollection.Add((PostFieldClass)pf.Clone(fc));
                }

            }

            if (Filter != null)
            {
                fc.Filter = Filter.Clone();
                // The cloned filter is pointed back at the copy as its owner.
                fc.Filter.FieldClassOwner = fc;
            }

            return fc;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Example: a field whose FieldFunction is System reads as disabled unless one of its rules
        /// selects a field-function holder. Any other FieldFunction always reads as enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                // A System field still counts as enabled when a field-function rule can change its
                // function at run time.
                return IsFieldFunctionControlled() || this.FieldFunction != FieldFunction.System;
            }
        }

        /// <summary>
        /// True when any rule's selected second-argument entry is an export holder; an out-of-range
        /// index is skipped, not thrown.
        /// </summary>
        public bool IsExportFieldControlled()
        {
            if (!FieldEnabled)
                return false;

            // Argument2_Value is cast to int and used as an index into Argument2Collection. For
            // example, an index of 3 with two entries fails the length test and moves on to the
            // next rule.
            foreach (ControlFieldByHSClass c in this.ControlByCollection)
            {
                if ((int)c.Argument2_Value < c.Argument2Collection.Count && c.Argument2Collection[(int)c.Argument2_Value] is ControlByControl_ExportFieldHolder)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same test as the overload above, but over rules still being edited in the list box
        /// instead of the saved collection.
        /// </summary>
        public bool IsExportFieldControlled(ListBox l)
        {
            if (!FieldEnabled)
                return false;

            // The list box must contain only ControlFieldByHSClass items. Any other item makes the
            // foreach cast throw InvalidCastException.
            foreach (ControlFieldByHSClass c in l.Items)
            {
                if ((int)c.Argument2_Value < c.Argument2Collection.Count && c.Argument2Collection[(int)c.Argument2_Value] is ControlByControl_ExportFieldHolder)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same scan as IsExportFieldControlled, but it looks for a field-function holder. Enabled
        /// and IsFieldControlledByFunction depend on this result.
        /// </summary>
        public bool IsFieldFunctionControlled()
        {
            if (!FieldEnabled)
                return false;

            foreach (ControlFieldByHSClass c in this.ControlByCollection)
            {
                if ((int)c.Argument2_Value < c.Argument2Collection.Count && c.Argument2Collection[(int)c.Argument2_Value] is ControlByControl_FieldFunctionHolder)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// List box form of the field-function check, with the same item-type requirement as the
        /// export variant.
        /// </summary>
        public bool IsFieldFunctionControlled(ListBox l)
        {
            if (!FieldEnabled)
                return false;

            foreach (ControlFieldByHSClass c in l.Items)
            {
                if ((int)c.Argument2_Value < c.Argument2Collection.Count && c.Argument2Collection[(int)c.Argument2_Value] is ControlByControl_FieldFunctionHolder)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches rules of type UserInterface whose first argument equals ID exactly. Such rules
        /// must hold a string there. Unlike the rule checks above, it does not consult
        /// FieldEnabled.
        /// </summary>
        public bool IsUserInterfaceItemInUse_ControlByCollection(string ID)
        {
            foreach (ControlFieldByHSClass fb in ControlByCollection)
            {
                if (fb.ControlFieldType_Value == ControlFieldType.UserInterface)
                {
                    if (((string)fb.Argument1_Value) == ID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Scans the static post-edit text and both conditions of every post-edit rule for a
        /// reference to the named interface item.
        /// </summary>
        public bool IsUserInterfaceItemInUse_PostFieldEdit(string name)
        {
            // The text is parsed again on every call, and the method returns at the first function
            // that names the item.
            foreach (BaseParamFunc bp in StringFuncResolver.ResolveFunction(PostFieldEditStatic, false, false).FunctionObjects)
            {
                if(bp is GetUserInterfaceItemValue)
                {
                    string temp = (bp as GetUserInterfaceItemValue).GetUserInterfaceNameUsed();
                    
                    if(name == temp)
                        return true;
                }
            }

            // Each rule's two conditions are cast to string before parsing, so both must hold
            // strings or null.
            foreach (PostFieldClass pfc in PostFieldEditCollection)
            {
                foreach (BaseParamFunc bp in StringFuncResolver.ResolveFunction((string)pfc.Condition1_Value, false, false).FunctionObjects)
                {
                    if (bp is GetUserInterfaceItemValue)
                    {
                        string temp = (bp as GetUserInterfaceItemValue).GetUserInterfaceNameUsed();

                        if (name == temp)
                            return true;
                    }
                }
                
                foreach (BaseParamFunc bp in StringFuncResolver.ResolveFunction((string)pfc.Condition2_Value, false, false).FunctionObjects)
                {
                    if (bp is GetUserInterfaceItemValue)
                    {
                        string temp = (bp as GetUserInterfaceItemValue).GetUserInterfaceNameUsed();

                        if (name == temp)
                            return true;
                    }
                }
            }

            return false;
        }
        #endregion
        #region Const Method
        /// <summary>
        /// Uses only field-function rules, in collection order. The first one whose active
        /// condition is 1 or 2 and does not step on to the next wins; otherwise the last one is
        /// returned. Returns null when no such rule exists.
        /// </summary>
        public static FieldFunctionReturnClass GetActiveComputedFieldFunctionResult(System.Collections.Generic.List<ControlFieldByHSClass> controlByCollection)
        {
            // Rules are sorted here by the holder that GetObjectType returns, not by the Argument2
            // index test used in the Is*Controlled checks.
            System.Collections.Generic.List<ControlFieldByHSClass> temp = new System.Collections.Generic.List<ControlFieldByHSClass>();

            for (int i = 0; i < controlByCollection.Count; i++)
            {
                if (controlByCollection[i].GetObjectType() is ControlByControl_FieldFunctionHolder)
                    temp.Add(controlByCollection[i]);
            }

            for (int j = 0; j < temp.Count; j++)
            {
                FieldFunctionReturnClass currFfrc = temp[j].GetFieldFunctionInfo();

                // An active condition other than 1 or 2 is not returned here but goes on to the
                // last-rule check. Example: rule A is Condition1 with StepNextCondition set and
                // rule B has neither condition active. A is skipped, and B is returned because it
                // is last.
                switch (currFfrc.ActiveCondition)
                {
                    case ControlFieldByHSClass.ActiveCondition.Condition1:
                        if (!currFfrc.StepNextCondition)
                            return currFfrc;
                        break;
                    case ControlFieldByHSClass.ActiveCondition.Condition2:
                        if (!currFfrc.StepNextCondition)
                            return currFfrc;
                        break;
                }

                // Past the final rule, its result is used even if it asks to step on.
                if (j == temp.Count - 1)
                    return currFfrc;
            }

            // Reached only when the collection has no field-function rule, which includes an empty
            // collection.
            return null;
        }

        /// <summary>
        /// Same precedence as the field-function variant, applied to export rules.
        /// </summary>
        public static FieldExportReturnClass GetActiveComputedFieldExportResult(System.Collections.Generic.List<ControlFieldByHSClass> controlByCollection)
        {
            // Rules are filtered by GetObjectType, here keeping export holders.
            System.Collections.Generic.List<ControlFieldByHSClass> temp = new System.Collections.Generic.List<ControlFieldByHSClass>();

            for (int i = 0; i < controlByCollection.Count; i++)
            {
                if (controlByCollection[i].GetObjectType() is ControlByControl_ExportFieldHolder)
                    temp.Add(controlByCollection[i]);
            }

            for (int j = 0; j < temp.Count; j++)
            {
                FieldExportReturnClass currFercc = temp[j].GetExportFieldInfo();

                switch (currFercc.ActiveCondition)
                {
                    case ControlFieldByHSClass.ActiveCondition.Condition1:
                        if (!currFercc.StepNextCondition)
                            return currFercc;
                        break;
                    case ControlFieldByHSClass.ActiveCondition.Condition2:
                        if (!currFercc.StepNextCondition)
                            return currFercc;
                        break;
                }

                // Past the final export rule, its result is returned even when it asks to step on.
                if (j == temp.Count - 1)
                    return currFercc;
            }

            // Null when no export rule exists. GetFieldExportComputed then falls back to
            // FieldVisible.
            return null;
        }

        /// <summary>
        /// Gives the function in effect now: the winning field-function rule's value, or the
        /// configured FieldFunction.
        /// </summary>
        public FieldFunction GetFieldFunctionComputed()
        {
            FieldFunctionReturnClass ffrc = GetActiveComputedFieldFunctionResult(ControlByCollection);

            // With no field-function rule, the configured FieldFunction is used.
            if (ffrc != null)
                return ffrc.FieldFunction;
            else
                return FieldFunction;
        }

        /// <summary>
        /// Gives the export flag in effect now: the winning export rule's value, or FieldVisible.
        /// </summary>
        public bool GetFieldExportComputed()
        {
            FieldExportReturnClass fercc = GetActiveComputedFieldExportResult(ControlByCollection);

            // With no export rule, FieldVisible decides.
            if (fercc != null)
                return fercc.FieldExport;
            else
                return FieldVisible;
        }

        /// <summary>
        /// Evaluates the rules against their current conditions, while IsFieldPotentialExported
        /// only asks whether export could happen.
        /// </summary>
        public bool IsFieldCurrentlyExported()
        {
            if (!FieldEnabled)
                return false;

            // Exported now only if the computed function is not System and the export rules or
            // visibility allow it.
            return (GetFieldFunctionComputed() != FieldFunction.System) && GetFieldExportComputed();
        }

        /// <summary>
        /// Example: an export-controlled field that is not visible, with function Export, returns
        /// true. The same field with function System and no field-function rule returns false,
        /// because Enabled is false.
        /// </summary>
        public bool IsFieldPotentialExported()
        {
            if (!FieldEnabled)
                return false;

            if (Enabled)
            {
                // This condition reduces to "controlled by an export rule, or visible".
                if (IsExportFieldControlled() || !IsExportFieldControlled() && FieldVisible)
                    return Enabled;
            }

            return false;
        }

        /// <summary>
        /// True when the field is disabled, when any export rule lists System in either condition,
        /// or when its own function is System.
        /// </summary>
        public bool IsFieldPotentialIgnored()
        {
            // A disabled field is treated as ignored, unlike the other queries, which return false
            // for it.
            if (!FieldEnabled)
                return true;

            foreach (ControlFieldByHSClass c in this.ControlByCollection)
            {
                if ((int)c.Argument2_Value < c.Argument2Collection.Count && c.Argument2Collection[(int)c.Argument2_Value] is ControlByControl_ExportFieldHolder)
                {
                    // Both condition values of an export rule are read as FieldFunction values,
                    // and System in either one marks the field as possibly ignored.
                    if ((FieldFunction)c.Condition1_Value == FieldFunction.System || (FieldFunction)c.Condition2_Value == FieldFunction.System)
                        return true;
                }
            }

            return FieldFunction == FieldFunction.System;
        }

        /// <summary>
        /// True when either kind of rule is present, judged by the selected second-argument holder.
        /// </summary>
        public bool IsFieldControlledByFunction()
        {
            if (!FieldEnabled)
                return false;

            return IsFieldFunctionControlled() || IsExportFieldControlled();
        }

        /// <summary>
        /// A disabled field reports no post-editing, even when it has edit text or rules.
        /// </summary>
        public bool IsFieldPostEdited()
        {
            if (!FieldEnabled)
                return false;

            // Any non-empty static edit text counts, before the rule list is checked.
            if (this.PostFieldEditStatic != "")
                return true;

            return this.PostFieldEditCollection.Count > 0;
        }

        public static string GetFunctionAsText(FieldFunction ff)
        {
            // The enum value serves as the index into the text table, so the enum order and the
            // table order must match.
            return EconomyExportTL.FieldFunctionStrings[(int)ff];
        }

        /// <summary>
        /// Same index rule as GetFunctionAsText: the enum order and the FieldAuthorStrings table
        /// order must match.
        /// </summary>
        public static string GetAuthorAsText(FieldAuthor fa)
        {
            return EconomyExportTL.FieldAuthorStrings[(int)fa];
        }
        #endregion

        #region Const Properties
        /// <summary>
        /// Resolved through the owning collection on every read, so it always follows the current
        /// owner.
        /// </summary>
        public EconomyExportBase EconomyExport
        {
            get { return Owner_FieldCollectionClass.EconomyExportBaseOwner; }
        }

        #endregion
    }
}
