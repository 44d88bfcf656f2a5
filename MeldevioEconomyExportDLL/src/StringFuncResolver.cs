/*
 * Resolves placeholders of the form {Name(param = value, ...)} inside template text. It matches
 * each name against the runtime type names in the shared ParamFunctions list, calls that object's
 * Execute, and splices the result back into the text while recording where each placeholder sat
 * before and after. SplitFunction separates a name from its parenthesised parameters; each
 * BaseParamFunc subclass then parses those parameters either by position with CreateParameterArray
 * or by predeclared identifiers with ResolveParameterArrayNew. Every function is one shared
 * instance, so the parsed ParameterArray and the export reference set by Populate carry over from
 * one call to the next. The BaseFuncClass family pairs a condition's display text and operator set
 * with a WinForms control that holds the value to compare against.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography;


namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// Its only state is the static ParamFunctions list. Every lookup compares a placeholder name
    /// with GetType().Name, so a function is addressed in text by its class name, not by its Name
    /// property.
    /// </summary>
    public static class StringFuncResolver
    {
        /// <summary>
        /// Holds a placeholder split into its name and its parameter text. Parameters keeps the
        /// surrounding parentheses and is null when no single parenthesised part was found.
        /// </summary>
        public class FuncParameterStruct
        {
            public string FunctionName;
            public string Parameters;
        }

        private static FuncParameterStruct SplitFunction(string function)
        {
            FuncParameterStruct rv = new FuncParameterStruct();
            // Only braces at the two ends are removed; any parameter list stays in the name until
            // the replace below.
            rv.FunctionName = function.Trim(new char[] { '{', '}' });

            // The lookahead anchors each match at a '(' and the lazy run stops at the first ')',
            // so 'F(a = 1)' yields '(a = 1)' and a second parenthesised group would give a second
            // match.
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"(?=\().*?(?>\))"); // Non-greedy search after first '(' until ')'
            System.Text.RegularExpressions.MatchCollection mc = rx.Matches(function);
            // With zero or several matches the name keeps its parentheses and Parameters stays
            // null, so such a name can match no class name.
            if (mc.Count == 1)
            {
                // Replace removes every occurrence of the matched text. For 'SystemDate(DateFormat
                // = yyyy)' the name becomes 'SystemDate' and Parameters '(DateFormat = yyyy)'.
                rv.FunctionName = rv.FunctionName.Replace(mc[0].Value, "");
                rv.Parameters = mc[0].Value;
            }
            return rv;
        }

        /// <summary>
        /// Returns the registered instance whose class name equals the placeholder name, or null.
        /// It hands back the shared instance itself, so the caller shares its state with every
        /// other user of the list.
        /// </summary>
        public static BaseParamFunc GetFunctionObject(string function)
        {
            FuncParameterStruct FunctionStruct = StringFuncResolver.SplitFunction(function);
            if (FunctionStruct != null)
                foreach (BaseParamFunc BParamFunc in ParamFunctions)
                    if (BParamFunc.GetType().Name == FunctionStruct.FunctionName)
                        return BParamFunc;
            return null;
        }

        public static string GetFunctionDescription(string function)
        {
            //Returns the functions description.

            BaseParamFunc BParamFunc = GetFunctionObject(function);
            if (BParamFunc != null)
                return BParamFunc.Description;
            return null;
        }

        /// <summary>
        /// Carries one call's outcome: the instance that ran, its raw return value for SQL use and
        /// that value as text.
        /// </summary>
        public class FuncResultStruct
        {
            public BaseParamFunc FunctionObject;
            public String StringResult;
            public Object ObjectResult;
        }


        /// <summary>
        /// Looks the function up the same way as GetFunctionObject and runs it with the parameter
        /// text, parentheses included, or with null when there is none. Exceptions from Execute,
        /// and from ToString when Execute returns null, pass to the caller; ResolveFunction catches
        /// them.
        /// </summary>
        public static FuncResultStruct ExecuteFunction(string function)
        {
            FuncResultStruct rv = new FuncResultStruct();

            // Execute function and return result without curly brackets
            FuncParameterStruct FunctionStruct = StringFuncResolver.SplitFunction(function);
            if (FunctionStruct != null)
            {
                foreach (BaseParamFunc BParamFunc in ParamFunctions)
                {
                    if (BParamFunc.GetType().Name == FunctionStruct.FunctionName)
                    {
                        rv.FunctionObject = BParamFunc;
                        rv.ObjectResult = BParamFunc.Execute(FunctionStruct.Parameters);
                        rv.StringResult = rv.ObjectResult.ToString(); //E.g. used for output field. We need to have the it as a string as well as an object. The object can then be easily understood by SQL.
                        return rv;
                    }
                }
            }

            // An unknown name gives FunctionObject null, the marker text '??' and a null
            // ObjectResult; ResolveFunction treats the null FunctionObject as failure.
            rv.FunctionObject = null;
            rv.StringResult = "??";
            return rv;
        }

        /// <summary>
        /// Execute all parameter functions found in text.
        /// </summary>
        /// <param name="input">Text containing parameter functions.</param>
        /// <param name="includeStringQuotation">
        /// True: Functions containing strings, will return encapsulated with ' characters. 
        /// This is used when the output is sent to the SQL function.
        /// </param>
        /// <returns></returns>
        public static StringFuncResolverResult ResolveFunction(string input, bool includeStringQuotation, bool ignoreOutput)
        {
            StringFuncResolverResult rv = new StringFuncResolverResult();

            // All three start as the input, so text with no placeholders, or with only failing
            // ones, comes back unchanged. ResolvedObject stays the input string unless some
            // function succeeds.
            rv.RawText = input;
            rv.ResolvedText = input;
            rv.ResolvedObject = input;

            //Find correct function candidates
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"(?=\{).*?(?>\})"); // Non-greedy search after first '{' until '}'
            // Each match runs from a '{' to the next '}', braces included. A '{' inside a match
            // does not start a new one, so '{a{b}' is a single match.
            System.Text.RegularExpressions.MatchCollection mc = rx.Matches(input);
            // All three arrays are indexed by match order from left to right. With ignoreOutput,
            // the resolved selections and function objects stay null.
            rv.SelectionValuesRawText = new SelectionValues[mc.Count];
            rv.SelectionValuesResolvedText = new SelectionValues[mc.Count];
            rv.FunctionObjects = new BaseParamFunc[mc.Count];
            // Example: in 'x{A}y{B}' the match for B at index 5 is replaced first, and A still
            // sits at index 1 when its turn comes.
            for (int i = mc.Count - 1; i >= 0; --i)
            {
                SelectionValues rawSV = new SelectionValues();
                rawSV.Start = mc[i].Index;
                rawSV.Length = mc[i].Length;
                // End is exclusive: a match at 2 with length 3 covers 2, 3 and 4 and has End 5.
                rawSV.End = rawSV.Start + rawSV.Length;
                rawSV.Text = mc[i].Value;
                rv.SelectionValuesRawText[i] = rawSV;

                // With ignoreOutput only raw positions are collected: no function runs and
                // ResolvedText is never touched.
                if (!ignoreOutput)
                {
                    //Range i found at the bottom of text, so we do not neet to worry about disruption of numbers.
                    string function = mc[i].Value.TrimStart(new char[] { '{' }).TrimEnd(new char[] { '}' });

                    //Evaluer funksjon
                    try
                    {
                        FuncResultStruct funcResultStruct = StringFuncResolver.ExecuteFunction(function);
                        // An unknown name throws here only to reach the catch below, which puts
                        // the original placeholder text back.
                        if (funcResultStruct.FunctionObject == null)
                        {
                            throw new Exception();
                        }

                        rv.FunctionObjects[i] = funcResultStruct.FunctionObject;

                        function = funcResultStruct.StringResult;
                        // Quotes are added only when the caller asks for SQL-style output and the
                        // function has not switched EnableStringQuotation off; a result 12 then
                        // becomes '12' in quotes.
                        if (includeStringQuotation && rv.FunctionObjects[i].EnableStringQuotation)
                        {
                            function = "'" + function + "'"; //Lets say that this could be a string or a datetime (whatever).
                        }

                        // Matches are handled right to left, so the value left here after the loop
                        // comes from the leftmost placeholder that resolved.
                        rv.ResolvedObject = funcResultStruct.ObjectResult;
                    }
                    catch
                    {
                        // A failure, including an exception from Execute, leaves the placeholder
                        // with its braces in the output and FunctionObjects[i] null.
                        function = mc[i].Value;
                    }

                    // Remove then Insert at the original index splices the replacement in. The
                    // text before this index still matches the input, so the index needs no
                    // correction.
                    rv.ResolvedText = rv.ResolvedText.Remove(mc[i].Index, mc[i].Length);
                    rv.ResolvedText = rv.ResolvedText.Insert(mc[i].Index, function);

                    // Resolved selection values
                    SelectionValues sv = new SelectionValues();
                    // Start can reuse the original index because nothing left of this placeholder
                    // has changed yet; only Length reflects the new text.
                    sv.Start = mc[i].Index;
                    sv.Length = function.Length;
                    sv.End = sv.Start + sv.Length;
                    rv.SelectionValuesResolvedText[i] = sv;

                    //We need to adjust the start position of rawSV according to the found resolved strings
                    for (int k = mc.Count - 1; k > i; --k)
                    {
                        // Resolved entries to the right were placed before this replacement, so
                        // they shift by the change in length. Example: in 'ab{F}{G}', G giving '7'
                        // stores Start 5. F then turns 3 characters into '12345', so G's Start
                        // becomes 5 - (3 - 5) = 7, which is where '7' sits in 'ab123457'.
                        rv.SelectionValuesResolvedText[k].Start = rv.SelectionValuesResolvedText[k].Start - (rawSV.Length - function.Length);
                    }
                }

            }
            return rv;
        }


        #region Functions

        /// <summary>
        /// Holds one shared instance per function. Lookups scan in this order and take the first
        /// instance whose class name matches, and state a function keeps on its instance, such as
        /// ParameterArray, is seen by the next call.
        /// </summary>
        public static List<BaseParamFunc> ParamFunctions =
            new List<BaseParamFunc>() {

                new SystemDate(), //Date of last Night Audit. Can be executed with or without parameters.
                new CurrentDate(), //Computer date, which can differ from the hotel date.
                new CurrentDateTime(), //Should be excuted with or without parameters.
                new DateEnum(), //Date currently processed when the export is executed.
                new DateEnumFirst(), //returns the first date processed in this Exporteconomy function.
                new DateEnumLast(), //returns the last date processed in this Exporteconomy function.
                new DateLastMonth(),
                new CurrentLineNumber(),
                new IncrementalNumber(),
                new IncrementalNumberCopy(),
                new Expression_Get(),
                new Expression_Define(),
                new DominoHotelNumberListEnum(),
                new DominoHotelNumberEnum(),
                new DiffAccountNumber(),
                new DiffAccountText(),
                new DiffAccountCode(),
                new MainHotelNumber(),
                new SumField(),
                new SumOfSpecificField(),
                new SumField_DiffOutput(),
                new SumFieldABS_DiffOutput(),
                new FieldValue(),
                new Kid_OCR(),
                new TaxCode(),
                new ABS(),
                new GetCurrentFieldValue(),
                new GetUserInterfaceItemValue(),
                new DecimalSeparator(),
                new HotelSetupValue()
            };

        #endregion Functions

        #region Conditions

        /// <summary>
        /// Testing the given output condition against all known params.
        /// </summary>
        /// <param name="input">Condition to be tested against all known params.</param>
        public static void TestFunctionConditions(string input, FieldCollectionClass fcc)
        {
            //Find correct function candidates
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"(?=\{).*?(?>\})");

            // Uses the same brace pattern as ResolveFunction, but only asks the matching functions
            // to test themselves against fcc; the text is not changed and Execute is not called.
            System.Text.RegularExpressions.MatchCollection mc = rx.Matches(input);
            // A name that matches no function is skipped without notice; only an exception from
            // SplitFunction or TestConditions stops the loop.
            for (int i = mc.Count - 1; i >= 0; --i)
            {
                string function = mc[i].Value.TrimStart(new char[] { '{' }).TrimEnd(new char[] { '}' });
                try
                {
                    FuncParameterStruct FunctionStruct = StringFuncResolver.SplitFunction(function);
                    if (FunctionStruct != null)
                        foreach (BaseParamFunc BParamFunc in ParamFunctions)
                        {
                            if (BParamFunc.GetType().Name == FunctionStruct.FunctionName)
                                BParamFunc.TestConditions(fcc);
                        }
                }
                catch (Exception ex)
                {
                    // The new exception carries the placeholder text without braces and the
                    // original message. The original exception is not attached as InnerException.
                    throw new Exception(string.Format("Function '{0}' will fail.\r\n{1}",
                        function, ex.Message));
                }
            }
        }

        #endregion Conditions
    }

    #region Parameter Classes

    #region Base Class

    /// <summary>
    /// Describes one condition operand for the condition editor: the text shown for it, the
    /// operators it allows, and a WinForms control where the user enters the value to compare
    /// against.
    /// </summary>
    public abstract class BaseFuncClass
    {
        public string DisplayName { get; set; }
        public CompareClass CompareType { get; set; }
        public System.Windows.Forms.Control ControlValueHolder { get; set; }
        /// <summary>
        /// Reads the value through whichever control type ControlValueHolder holds. A ComboBox
        /// gives its selected index as a string, not the selected item. Any other control, such as
        /// the Label used for unknown field types, reads as an empty string.
        /// </summary>
        public object Control_Value
        {
            get
            {
                if (ControlValueHolder as System.Windows.Forms.TextBox != null)
                    return (ControlValueHolder as System.Windows.Forms.TextBox).Text;
                if (ControlValueHolder as System.Windows.Forms.NumericUpDown != null)
                    return (ControlValueHolder as System.Windows.Forms.NumericUpDown).Value;
                if (ControlValueHolder as System.Windows.Forms.ComboBox != null)
                    return (ControlValueHolder as System.Windows.Forms.ComboBox).SelectedIndex.ToString();
                return "";
            }
            // The setter expects what the getter returns. A TextBox needs a string, a
            // NumericUpDown anything Convert.ToDecimal accepts, and a ComboBox an index in string
            // form such as "1"; other types make the casts throw. Writes to other controls are
            // ignored.
            set
            {
                if (ControlValueHolder as System.Windows.Forms.TextBox != null)
                    (ControlValueHolder as System.Windows.Forms.TextBox).Text = (string)value;
                if (ControlValueHolder as System.Windows.Forms.NumericUpDown != null)
                    (ControlValueHolder as System.Windows.Forms.NumericUpDown).Value = Convert.ToDecimal(value);
                if (ControlValueHolder as System.Windows.Forms.ComboBox != null)
                    (ControlValueHolder as System.Windows.Forms.ComboBox).SelectedIndex = Convert.ToInt32((string)value);
            }
        }

        /// <summary>
        /// Replaces the combo box items with CompareType's operators and selects the first one.
        /// CompareTypeRange must therefore hold at least one entry, or setting SelectedIndex
        /// throws.
        /// </summary>
        public virtual void PopulateCompare(System.Windows.Forms.ComboBox cb)
        {
            cb.Items.Clear();
            cb.Items.AddRange(this.CompareType.CompareTypeRange);
            cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Detaches the controls currently in the container, then docks ControlValueHolder to fill
        /// it. SuspendLayout and ResumeLayout stop the container from laying out after each change.
        /// </summary>
        public virtual void PopulateValueControlContainer(System.Windows.Forms.Control valueControlContainer)
        {
            valueControlContainer.SuspendLayout();
            foreach (System.Windows.Forms.Control c in valueControlContainer.Controls)
            {
                c.Parent = null;
            }
            this.ControlValueHolder.Parent = valueControlContainer;
            this.ControlValueHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ControlValueHolder.BringToFront();
            valueControlContainer.ResumeLayout();
        }


        /// <summary>
        /// Gives the default text for a value; a null value throws here.
        /// </summary>
        public virtual string GetValueAsString(object Value_Value)
        {
            return Value_Value.ToString();
        }

        /// <summary>
        /// Compare_Value must be a boxed Int32 and is used as an index into
        /// ComparesDef.CompareSignStrings. An index past the end yields '??' instead of throwing.
        /// </summary>
        public virtual string GetCompareAsString(object Compare_Value)
        {
            if ((Int32)Compare_Value >= ComparesDef.CompareSignStrings.Length)
                return "??";
            return ComparesDef.CompareSignStrings[(Int32)Compare_Value];
        }

        /// <summary>
        /// Builds a quoted yyyyMMdd literal by zero-padding each part, with no culture involved.
        /// Year 5, month 3 and day 7 give '00050307', quotes included; the BaseParamFunc copy
        /// behaves the same.
        /// </summary>
        public static string MeldevioDateFormat(DateTime dt)
        {

            return "'" + dt.Year.ToString().PadLeft(4, '0') + dt.Month.ToString().PadLeft(2, '0') + dt.Day.ToString().PadLeft(2, '0') + "'";
        }
    }

    /// <summary>
    /// Condition operand for one output field. The field's DbType picks both the operator set and
    /// the editor control, and mFc is kept so GetValueAsString can format by the same type.
    /// </summary>
    public class FieldClassHolder : BaseFuncClass
    {
        private FieldClass mFc;

        public FieldClassHolder(FieldClass fc)
        {
            mFc = fc;

            this.DisplayName = fc.OutputName;

            switch (fc.FieldType)
            {
                #region String

                case DbType.String:
                    this.CompareType = CompareTypes.CompareTypeString();
                    this.ControlValueHolder = new System.Windows.Forms.TextBox();
                    break;

                #endregion String

                #region Int

                // Int64 shares the Int32 editor, so entry is limited to the Int32 range.
                case DbType.Int16:
                case DbType.Int32:
                case DbType.Int64:
                    this.CompareType = CompareTypes.CompareTypeNumber();
                    this.ControlValueHolder = new System.Windows.Forms.NumericUpDown()
                    {
                        DecimalPlaces = 0,
                        Maximum = Int32.MaxValue,
                        Minimum = Int32.MinValue
                    };
                    break;

                #endregion Int

                #region Decimal

                case DbType.Currency:
                case DbType.Decimal:
                case DbType.Double:
                    // Currency, Decimal and Double are edited with two decimal places over the
                    // full decimal range.
                    this.CompareType = CompareTypes.CompareTypeNumber();
                    this.ControlValueHolder = new System.Windows.Forms.NumericUpDown()
                    {
                        DecimalPlaces = 2,
                        Maximum = Decimal.MaxValue,
                        Minimum = Decimal.MinValue
                    };
                    break;

                #endregion Decimal

                #region Bool

                // The combo box lists the TruthTypes values, and DropDownList prevents free
                // typing, so the value read back is a position in that list.
                case DbType.Boolean:
                    this.CompareType = CompareTypes.CompareTypeBool();
                    this.ControlValueHolder = new System.Windows.Forms.ComboBox();
                    (this.ControlValueHolder as System.Windows.Forms.ComboBox).DataSource = System.Enum.GetValues(typeof(ComparesDef.TruthTypes));
                    (this.ControlValueHolder as System.Windows.Forms.ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
                    break;

                #endregion Bool

                #region TinyInt

                case DbType.Byte:
                    this.CompareType = CompareTypes.CompareTypeByte();
                    this.ControlValueHolder = new System.Windows.Forms.NumericUpDown()
                    {
                        DecimalPlaces = 0,
                        Maximum = Byte.MaxValue,
                        Minimum = Byte.MinValue
                    };
                    break;

                #endregion TinyInt

                // Other field types, dates included, get a Label, which Control_Value reads as
                // empty, together with the string operators.
                default:
                    this.CompareType = CompareTypes.CompareTypeString();
                    this.ControlValueHolder = new System.Windows.Forms.Label();
                    break;
            }

        }

        /// <summary>
        /// Numbers and strings use ToString. For Boolean, the value is the index text produced by
        /// Control_Value, which picks the matching entry in TruthTypesStrings. Any other type
        /// returns an empty string.
        /// </summary>
        public override string GetValueAsString(object Value_Value)
        {
            switch (mFc.FieldType)
            {
                case DbType.Byte:
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.Double:
                case DbType.Int16:
                case DbType.Int32:
                case DbType.Int64:
                case DbType.String:
                    return Value_Value.ToString();

                case DbType.Boolean:
                    return ComparesDef.TruthTypesStrings[Convert.ToInt32((string)Value_Value)];

                 //Date_time = Biztalk should format this.
            }
            return "";
        }
    }

    /// <summary>
    /// Adds no state to BaseFuncClass; it only carries the static digit test used by the IsNumber
    /// condition.
    /// </summary>
    public class IsNumber : BaseFuncClass
    {

           /// <summary>
           /// Tests each character with char.IsNumber, which also accepts non-ASCII digits and
           /// numeric symbols. An empty string has nothing to fail on and returns true, while a
           /// null string throws.
           /// </summary>
           public static bool IsNumberFunc(string Param)
        {
            //Uses a normal count approach for numbers. Ex. "2" returns true, "°" returns false and "½" returns true.
            string text = Param;
            for (int i = 0; i < text.Length; ++i)
            {
                if (!char.IsNumber(text[i]))
                    return false;
            }
            return true;
        }

    }

    /// <summary>
    /// Condition operand for IsNumber(Param). DisplayName is the placeholder text with braces, and
    /// the result is compared as a boolean using the same TruthTypes combo box as boolean fields.
    /// </summary>
    public class IsNumberHolder : IsNumber
    {
        public IsNumberHolder(string Param)
        {
            this.DisplayName = "{" + string.Format("IsNumber({0})", Param) + "}";
            this.CompareType = CompareTypes.CompareTypeBool();
            this.ControlValueHolder = new System.Windows.Forms.ComboBox();

            (this.ControlValueHolder as System.Windows.Forms.ComboBox).DataSource = System.Enum.GetValues(typeof(ComparesDef.TruthTypes));
            (this.ControlValueHolder as System.Windows.Forms.ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;

        }

        /// <summary>
        /// Value_Value must be the index string from the combo box; it selects the text in
        /// TruthTypesStrings.
        /// </summary>
        public override string GetValueAsString(object Value_Value)
        {
            return ComparesDef.TruthTypesStrings[Convert.ToInt32((string)Value_Value)];
        }
    }

    public class IsDBNull : BaseFuncClass
    {

        /// <summary>
        /// Returns true only for the DBNull.Value singleton; a C# null reference returns false.
        /// </summary>
        public static bool IsNullFunc(object Param)
        {
            return (Param == System.DBNull.Value);
            
        }

    }

    /// <summary>
    /// Set up the same way as IsNumberHolder, but the display text reads IsNull(Param) while the
    /// class is named IsDBNull.
    /// </summary>
    public class IsDBNullHolder : IsDBNull
    {
        public IsDBNullHolder(string Param)
        {
            this.DisplayName = "{" + string.Format("IsNull({0})", Param) + "}";
            this.CompareType = CompareTypes.CompareTypeBool();
            this.ControlValueHolder = new System.Windows.Forms.ComboBox();

            (this.ControlValueHolder as System.Windows.Forms.ComboBox).DataSource = System.Enum.GetValues(typeof(ComparesDef.TruthTypes));
            (this.ControlValueHolder as System.Windows.Forms.ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;

        }

        public override string GetValueAsString(object Value_Value)
        {
            return ComparesDef.TruthTypesStrings[Convert.ToInt32((string)Value_Value)];
        }
    }

    #endregion Base Class

    #endregion Parameter Classes

    #region Param Classes

    public class FunctionsUseClass
    {
        //Tells whether the use of the functions are possible in other contexts.

        public bool SQL { get; set; } //Used in the SQL strings
        public bool Fields { get; set; } // Used in fields (allways evaluated).
    }

    /// <summary>
    /// Base class of every placeholder function. Subclasses supply Name, Description and Execute,
    /// and may offer an editor through ExecDialog. Name is the template shown in lists, while
    /// lookup uses the class name.
    /// </summary>
    public abstract class BaseParamFunc 
    {
        #region Properties

        /// <summary>
        /// Defaults to true. ResolveFunction wraps a result in single quotes only while this is
        /// true and quoting was requested.
        /// </summary>
        public bool EnableStringQuotation { get { return mEnableStringQuotation; } set{mEnableStringQuotation = value;}}
        private bool mEnableStringQuotation = true;
        // Bit 1: Export outline. Bit 2: Agentinvoices outline.

        public int Usability { get; set; }
        public bool Enumerated { get; set; }
        public string Identifier { get; set; }

        #endregion Properties

        #region Helper Functions

        public static string MeldevioDateFormat(DateTime dt)
        {
            return "'" + dt.Year.ToString().PadLeft(4, '0') + dt.Month.ToString().PadLeft(2, '0') + dt.Day.ToString().PadLeft(2, '0') + "'";
        }

        /// <summary>
        /// Character positions in the parameter text once the parentheses are removed. IdStart
        /// marks the identifier, or the comma before it for every declared identifier but the
        /// first. IdEnd lies just past the '=', and ValEnd is exclusive.
        /// </summary>
        protected class IdentifierPosClass
        {
            public int IdStart { get; set; }
            public int IdEnd { get; set; }
            public int ValStart { get; set; }
            public int ValEnd { get; set; }

        }

        /// <summary>
        /// Describes one expected or parsed parameter. Vital defaults to true, so parameters made
        /// with the parameterless constructor, as CreateParameterArray does, are all vital.
        /// </summary>
        protected class ParamClass : IdentifierPosClass
        {
            bool mVital = true;

            public ParamClass(string identifier, bool vital)
            {
                this.Identifier = identifier;
                this.mVital = vital;
            }

            public ParamClass()
            {

            }

            public string Identifier { get; set; }
            
            public string Value { get; set; } //The string value the user has entered.

            /// <summary>
            /// Dependencies are removed if ID's are not resolved in the Properties collection. Identifiers deplends on previous non ID and ID identifiers.
            /// Mainly used in Outline dialog where there exists a load of function identifiers depending on each other.
            /// </summary>
            public bool Vital
            {
                get { return mVital; }
                set { mVital = value; }
            }

            public bool IsIdentifierResolved
            {
                get
                {
                    // IdEnd is set just past the '=', so it is at least 1 for any identifier that
                    // was found. Positions reset to 0 therefore mean 'not found', even for an
                    // identifier at index 0.
                    return IdStart != 0 || IdEnd !=0;
                }
            }
        }
        /// <summary>
        /// Either refilled on each call by CreateParameterArray or built once in a subclass
        /// constructor for ResolveParameterArrayNew. Either way it lives on the shared instance and
        /// holds the last call's values.
        /// </summary>
        protected ParamClass[] ParameterArray;

        /// <summary>
        /// Splits a string into string array. This is the same as String.Split() except it checks for delimiter in between qualifier tokens.
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="delimiter"></param>
        /// <param name="qualifier"></param>
        /// <param name="ignoreCase"></param>
        /// <returns></returns>
        private string[] Split(string expression, string delimiter, string qualifier, bool ignoreCase)
        {
            bool open = false;
            int arrayindex = 0;
            System.Collections.ArrayList results = new System.Collections.ArrayList();

            // Stops one character short of the end, so the last character is never tested as a
            // qualifier or delimiter and ends up in the final part. Example: 'a="x,y",b=2' split
            // on ',' with '"' gives 'a="x,y"' and 'b=2', with the quotes kept.
            for (int x = 0; x < expression.Length - 1; x++)
            {
                //Detect qualifier
                if (qualifier != null & string.Compare(expression.Substring(x, qualifier.Length), qualifier, ignoreCase) == 0)
                {
                    // Each qualifier flips the open state, so delimiters between a pair of
                    // qualifiers are ignored; an unmatched qualifier hides every delimiter after
                    // it.
                    open = !open;
                }
                else if (!open & delimiter != null & string.Compare(expression.Substring(x, delimiter.Length), delimiter, ignoreCase) == 0)
                {
                    // The next part starts one character after the delimiter, which fits the
                    // single-character delimiters CreateParameterArray passes; the delimiter
                    // itself belongs to neither part.
                    results.Add(expression.Substring(arrayindex, x - arrayindex));
                    arrayindex = x + 1;
                }
            }
            //Add rest of string
            if (arrayindex < expression.Length)
            {
                // Whatever follows the last delimiter, or the whole string when there is no
                // delimiter, becomes the final part; an empty expression gives an empty array.
                results.Add(expression.Substring(arrayindex, expression.Length - arrayindex));
            }

            string[] str_res = new string[results.Count];
            results.CopyTo(str_res);
            return str_res;
        }

        /// <summary>
        /// Assignes values to parameter array. Return false if any exception occure.
        /// Parameter syntax: (paramname1 = parmaval1, paramname2 = "param val 2", ...)
        /// paramname1 = NULL. It will be NULL!
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected ParamClass[] CreateParameterArray(string parameters)
        {
            // Parses by position: identifiers are kept as written, so callers check them by index,
            // for example ParameterArray[0].Identifier.
            if (parameters == null)
                return null;

            // Only the first parenthesised group counts, and it ends at the first ')'. Text with
            // no such group returns null, just like null input.
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"(?=\().*?(?>\))"); // Non-greedy search after first '(' until ')'
            System.Text.RegularExpressions.MatchCollection mc = rx.Matches(parameters);

            if (mc.Count == 0) //No parameters present
                return null;

            parameters = mc[0].Value.Trim(new char[] { '(', ')' });
            // Commas inside double quotes stay within their parameter. Empty parentheses give an
            // empty array, not null.
            string[] parametersSplit = Split(parameters, ",", "\"", true);

            ParamClass[] parameterArray = new ParamClass[parametersSplit.Length];
            for (int i = 0; i < parametersSplit.Length; ++i)
            {
                // Split never examines the last character, so a trailing '=' would keep the part
                // whole. Appending a space lets 'x=' split into 'x' and ' ', which becomes an
                // empty value.
                if (parametersSplit[i].EndsWith("="))
                    parametersSplit[i] += " ";

                string[] idVsVal = Split(parametersSplit[i], "=", "\"", true);
                // One malformed pair, such as 'x' with no '=' or 'a=b=c' with three parts, makes
                // the whole result null; the date functions then fall back to their default
                // format.
                if (idVsVal.Length != 2)
                    return null;

                // All spaces are removed from the identifier, but only the ends of the value are
                // trimmed. ' Date Format = dd MM ' gives 'DateFormat' and 'dd MM'. Quotes in a
                // value are kept.
                idVsVal[0] = idVsVal[0].Replace(" ", "");
                idVsVal[1] = idVsVal[1].Trim();
                parameterArray[i] = new ParamClass() { Identifier = idVsVal[0], Value = idVsVal[1] };
            }
            return parameterArray;
        }

        /// <summary>
        /// Clears the positions and values left by the previous call on the shared instance, while
        /// keeping Identifier and Vital. Without this, an identifier missing now could still look
        /// resolved from the last call.
        /// </summary>
        private void ResetParameterArray()
        {
            for (int i = 0; i < ParameterArray.Length; ++i)
            {
                this.ParameterArray[i].IdStart = 0;
                this.ParameterArray[i].IdEnd = 0;
                this.ParameterArray[i].ValStart = 0;
                this.ParameterArray[i].ValEnd = 0;
                this.ParameterArray[i].Value = "";
            }
        }

        /// <summary>
        /// Finds identifier at or after offset in the lowercased text and requires that only spaces
        /// separate it from a following '='. On success, offset moves past the '=' so the next
        /// identifier is searched after this one. On failure it returns null, and offset is either
        /// unchanged or just past the identifier text.
        /// </summary>
        private IdentifierPosClass DoFindIdentifierPosition(string identifier, string parameters, ref int offset, int identifierIndex)
        {
            IdentifierPosClass rv = new IdentifierPosClass() { IdStart = -1, IdEnd = -1 };

            int index = parameters.IndexOf(identifier, offset, parameters.Length - offset);
            if (index == -1)
                return null; // Parameter missing.

            rv.IdStart = index;
            // For later identifiers, IdStart moves back to the nearest comma before the match, so
            // the previous value ends before that comma. Without a comma, the match is rejected.
            if (identifierIndex > 0) // For all identifiers except the first, check for KOMMA character to find exact start of identifier string.
            {
                // Search towards beginning of parameter string
                int commaIndex = parameters.Remove(index).LastIndexOf(',');
                if (commaIndex == -1)
                    return null; // Name missing (errornous string).
                rv.IdStart = commaIndex;
            }

            offset = index + identifier.Length;
            bool idEndFound = false;
            // Example: in 'ui = vat' the identifier 'ui' ends at 2, the space at 2 is skipped, and
            // the '=' at 3 sets IdEnd and offset to 4. 'if' inside 'gift,' fails here because the
            // first non-space after it is ','.
            for (int i = offset; i < parameters.Length; ++i)
            {
                if (parameters[i] == ' ')
                    continue;

                if (parameters[i] == '=')
                {
                    offset = i+1;
                    rv.IdEnd = i+1;
                    idEndFound = true;
                    break;
                }
                return null; //Errornous string
            }

            if (!idEndFound)
                return null;

            return rv;
        }

        /// <summary>
        /// Matches the identifiers declared in ParameterArray, in their declared order, and fills
        /// in each Value. The search runs on lowercased text, so the lowercase identifiers declared
        /// here match any case. Returns false for null input or when a vital identifier is missing.
        /// </summary>
        protected bool ResolveParameterArrayNew(string parameters)
        {
            if (parameters == null)
                return false;

            // Trim removes any run of parentheses at either end, so '(ui = x)' and 'ui = x' are
            // handled alike. Positions found in the lowercased copy are used to cut values out of
            // this original-case text.
            parameters = parameters.Trim(new char[] { '(', ')' });
            string parametersLowerCase = parameters.ToLower();

            ResetParameterArray();

            // offset is shared across identifiers and never moves back, so identifiers must appear
            // in their declared order. Once one is missing, the search has reached the end and
            // every later identifier stays unresolved too.
            int offset = 0;
            // Resolve IdStart and IdEnd positions
            for (int i = 0; i < ParameterArray.Length; ++i)
            {
                IdentifierPosClass idPosClass = null;
                // A null result moves offset on by one and retries. An identifier that first
                // appears inside another word or value is passed over until a real 'name =' is
                // found or the text runs out.
                while (idPosClass == null && offset < parametersLowerCase.Length)
                {
                    idPosClass = DoFindIdentifierPosition(ParameterArray[i].Identifier, parametersLowerCase, ref offset, i);
                    if (idPosClass == null)
                        ++offset;
                }
                if (idPosClass != null)
                {
                    ParameterArray[i].IdStart = idPosClass.IdStart;
                    ParameterArray[i].IdEnd = idPosClass.IdEnd;
                }
            }

            //Resolve Val start and end positions
            for (int i = 0; i < ParameterArray.Length; ++i)
            {
                // Val start = First 'equal' mark + 1. Val end = next Id-Begin - 1 or Val end = rest of string.

                if (i == ParameterArray.Length - 1)
                {
                    // When found, the last declared parameter takes everything after its '=',
                    // commas included.
                    if (ParameterArray[i].IsIdentifierResolved)
                    {
                        ParameterArray[i].ValStart = ParameterArray[i].IdEnd;

                        //Handle string values containing ',' symbols.
                        ParameterArray[i].ValEnd = parameters.Length;
                    }
                }
                else
                {
                    // Every other value runs from its '=' to the comma that starts the next found
                    // identifier. Example: for 'UI = Vat, IF = True', UI covers 4 to 8, which is '
                    // Vat' and is trimmed to 'Vat'.
                    ParameterArray[i].ValStart = ParameterArray[i].IdEnd;
                    if (ParameterArray[i+1].IsIdentifierResolved)
                    {
                        //Handle string values containing ',' symbols.
                        ParameterArray[i].ValEnd = ParameterArray[i + 1].IdStart;
                    }
                    else
                    {
                        ParameterArray[i].ValEnd = parameters.Length;
                    }
                }
            }

            //Resolve values
            for (int i = 0; i < ParameterArray.Length; ++i)
            {
                // A missing vital parameter fails the whole resolve; a missing optional one gets
                // an empty value from 0 to 0. Values are trimmed, as CreateParameterArray does, so
                // the spaces around '=' and ',' stay out of them.
                if (!ParameterArray[i].IsIdentifierResolved && ParameterArray[i].Vital)
                    return false;

                int length = ParameterArray[i].ValEnd - ParameterArray[i].ValStart;
                ParameterArray[i].Value = parameters.Substring(ParameterArray[i].ValStart, length).Trim();
            }
            return true;
        }
        #endregion Helper Functions

        #region Methods

        protected EconomyExportBase mEconomyExport; //Is filled when function is populated..

        /// <summary>
        /// Adds one list row: the template Name in braces, with the given function object as its
        /// Tag and the description, line breaks removed, as the second column. It also remembers
        /// the export for later editor dialogs.
        /// </summary>
        public virtual void Populate(System.Windows.Forms.ListView lv, BaseParamFunc function, EconomyExportBase eeb)
        {
            mEconomyExport = eeb;
            System.Windows.Forms.ListViewItem lvi = lv.Items.Add("{" + this.Name + "}");
            lvi.Tag = function;
            lvi.SubItems.Add(this.Description.Replace("\r\n", "")); //Not the complete description
        }

        /// <summary>
        /// Default for functions without an editor. It returns null rather than a cancelled result,
        /// so callers have to check for null.
        /// </summary>
        public virtual DialogReturnClass ExecDialog(FieldCollectionClass fcc)
        {
            return null;
        }

        public abstract string Name { get; }
        public abstract string Description { get; }
        /// <summary>
        /// Receives the parameter text as cut out by SplitFunction, parentheses included, or null
        /// when the placeholder had none. A null return makes ExecuteFunction throw, and
        /// ResolveFunction then leaves the placeholder unchanged.
        /// </summary>
        public abstract object Execute(string parameters);

        /// <summary>
        /// Does nothing by default. TestFunctionConditions calls it for each matching placeholder
        /// and reports any exception it throws as a failing function.
        /// </summary>
        public virtual void TestConditions(FieldCollectionClass fcc) {}

        #endregion Methods

        /// <summary>
        /// Uses reflection to look for a public method named PopulateEnum on the runtime type;
        /// having that method is what marks a function as enumerated here.
        /// </summary>
        public bool IsEnumClass()
        {
            return (GetType().GetMethod("PopulateEnum") != null);
        }
    }

    /// <summary>
    /// Displays:
    ///     Todays (Sytemdate) date in SortableDateTimePattern or with user defined data format.
    /// </summary>
    public class SystemDate : BaseParamFunc
    {
        public SystemDate()
        {
            Usability = 7; // Bits turned on: 1, 2 and 4.
        }

        public override string Name
        {
            get { return "SystemDate(DateFormat = yyyyMMdd)"; }
        }

        public override string Description
        {
            get { return "Returns the date of last Nigth Audit executed (yyyyMMdd as default)."; }
        }

        /// <summary>
        /// Uses the date from SystemDateClass, not the computer clock. Only the first parameter is
        /// checked, and its value goes inside a composite format: 'DateFormat = dd.MM.yyyy' prints
        /// day.month.year, while a brace in the value throws a FormatException.
        /// </summary>
        public override object Execute(string parameters)
        {
            DateTime now = SystemDateClass.GetSystemDateAsDateTime();

            // Resolve parameters.
            this.ParameterArray = CreateParameterArray(parameters);
            if (ParameterArray != null && ParameterArray[0].Identifier.ToLower() == "dateformat")
                return string.Format("{0:" + ParameterArray[0].Value + "}", now);
            else
                return string.Format("{0:yyyyMMdd}", now); // Do it as default.
 
        }
    }

    /// <summary>
    /// Reads a field value from a field collection of the running export; every failed check on the
    /// way returns '00'.
    /// </summary>
    public class GetCurrentFieldValue : BaseParamFunc
    {
        public GetCurrentFieldValue()
        {
            Usability = 11; // Bits turned on: 1, 2 and 8
        }
        public override string Name
        {
            get { return "GetCurrentFieldValue(Group = name, FieldOutput = name, ResolveMode = PreEdit)"; }
        }
        public override string Description
        {
            get { return "Returns the runtime field value in the specified Group and by the specified FieldOutput name. Only returns a value if the field value is resolved at the time it is requested! ResolveMode specifies when to extract value of field. PreEdit or PostEdit";  }
        }

        public override object Execute(string parameters)
        {
            DateTime now = SystemDateClass.GetSystemDateAsDateTime();

            // Resolve parameters.
            this.ParameterArray = CreateParameterArray(parameters); 
            string noResult = "00";
            // Parameters are positional: Group must come first and FieldOutput second. Nothing is
            // looked up unless an export is in progress.
            if ((EconomyExportWriter.InProgress) && ParameterArray != null && ParameterArray.Length >= 2)
            {
                if (ParameterArray[0].Identifier.ToLower() == "group" && ParameterArray[1].Identifier.ToLower() == "fieldoutput")
                {
                    FieldCollectionClass fields = EconomyExportWriter.CurrentEconomyExport.GetFielCollectionClassByName(ParameterArray[0].Value);
                    if (fields != null)
                    {
                        // The field is read only while its collection has a reader and that reader
                        // is open.
                        if (fields.SqlReader != null)
                        {
                            if (!fields.SqlReader.IsClosed)
                            {
                                FieldClass fieldClass = fields.GetFieldByOutputName(ParameterArray[1].Value);
                                if (fieldClass != null)
                                {
                                    // A third parameter named ResolveMode chooses the value before
                                    // or after editing, and any other mode value falls through to
                                    // '00'. With no third parameter, or one with another name, the
                                    // post-edit result is returned.
                                    if (ParameterArray.Length >= 3 && ParameterArray[2].Identifier.ToLower() == "resolvemode")
                                    {
                                        if (ParameterArray[2].Value.ToLower() == "preedit")
                                            return fieldClass.TempOutputValue.ToString();
                                        if (ParameterArray[2].Value.ToLower() == "postedit")
                                            return fieldClass.TempOutputResult;
                                    }
                                    else
                                    {
                                        return fieldClass.TempOutputResult; //Default
                                    } 
                                }
                            }
                        }
                    }
                }
            }
            return noResult;
        }

        /// <summary>
        /// The text returned in Result has no braces. ResolveMode comes from the selected item,
        /// while Group and FieldOutput come from SelectedValue.
        /// </summary>
        public override DialogReturnClass ExecDialog(FieldCollectionClass fcc)
        {
            using (FormCurrentFieldValue form = new FormCurrentFieldValue())
            {
                DialogReturnClass drc = new DialogReturnClass();

                form.EconomyExport = this.mEconomyExport;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    drc.DialogResult = DialogResult.OK;
                    drc.Result = string.Format("GetCurrentFieldValue(Group = {0}, FieldOutput = {1},  ResolveMode = {2})",
                        (string)(form.comboBox1.SelectedValue),
                        (string)form.comboBox2.SelectedValue,
                        (string)form.comboBox3.SelectedItem);
                    return drc;
                }
                else
                {
                    drc.DialogResult = DialogResult.Cancel;
                    return drc;
                }
            }
        }
    }


    /// <summary>
    /// Returns the value the user entered for a named user-interface item of the running export,
    /// optionally mapped through IF, THEN and ELSE.
    /// </summary>
    public class GetUserInterfaceItemValue : BaseParamFunc
    {
        public GetUserInterfaceItemValue()
        {
            Usability = 7; // Bits turned on: 1, 2 and 4.

            // Identifiers are declared once, in lowercase, and matched by
            // ResolveParameterArrayNew. Only UI is vital, and this order is the order in which
            // they must appear in the text.
            ParameterArray = new ParamClass[4]; 
            ParameterArray[0] = new ParamClass ("ui", true); //Vital, cannot exist without the ui. Other params might not exist.
            ParameterArray[1] = new ParamClass("if", false);
            ParameterArray[2] = new ParamClass("then", false);
            ParameterArray[3] = new ParamClass("else", false);
        }

        public override string Name
        {
            get { return "GetUserInterfaceItemValue(UI = name)"; }
        }

        public override string Description
        {
            get {return "Returns the value of userinterface attached to this template. You can alter the output by using this syntax: {GetUserInterfaceItemValue(UI = Include vat, IF = True, THEN = hello, ELSE = goodbye)}";}
        }
        /// <summary>
        /// Reports the UI name from the most recent Execute on this shared instance, or null if
        /// none was resolved.
        /// </summary>
        public string GetUserInterfaceNameUsed()
        {
            return ParameterArray[0].IsIdentifierResolved ? ParameterArray[0].Value : null;
        }
        public override object Execute(string parameters)
        {
            string noResult = "00";

            if (ResolveParameterArrayNew(parameters))
            {
                if (EconomyExportWriter.InProgress)
                {
                    foreach (UserInterfaceItemClass item in EconomyExportWriter.CurrentEconomyExport.UserInterfaceClass.UserInterFaceCollection)
                    {
                        // Names are compared ignoring case, with the parameter's surrounding
                        // spaces trimmed; the first item with that name wins.
                        if (item.Name.ToLower() == ParameterArray[0].Value.ToLower().Trim())
                        {
                            // Mapping needs both IF and THEN. Example: with IF = True, THEN =
                            // hello, ELSE = goodbye, an item value of 'TRUE' returns 'hello', and
                            // any other value returns 'goodbye'.
                            if (ParameterArray[1].IsIdentifierResolved && ParameterArray[2].IsIdentifierResolved)
                            {
                                if (item.UserValue.ToLower() == ParameterArray[1].Value.ToLower().Trim())
                                    return ParameterArray[2].Value; //Then-value
                                else
                                    if (ParameterArray[3].IsIdentifierResolved)
                                        return ParameterArray[3].Value; //Else-value
                            }
                            // Reached when IF or THEN is missing, or when IF does not match and no
                            // ELSE was given.
                            return item.UserValue; //As it is. Default. Give back txtbox/combobox/daterontimepicker value.
                        }
                    }
                }
            }

            // '00' covers a failed parameter resolve, no export in progress, and an unknown item
            // name.
            return noResult;
        }

        public override DialogReturnClass ExecDialog(FieldCollectionClass fcc)
        {
            using (FormUIValue form = new FormUIValue())
            {
                DialogReturnClass drc = new DialogReturnClass();

                form.EconomyExport = this.mEconomyExport;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    drc.DialogResult = DialogResult.OK;
                    drc.Result = string.Format("GetUserInterfaceItemValue(UI = {0})", (string)(form.comboBox1.SelectedValue));
                    return drc;
                }
                else
                {
                    drc.DialogResult = DialogResult.Cancel;
                    return drc;
                }
            }
        }
    }


    /// <summary>
    /// Displays:
    ///     Todays date in SortableDateTimePattern or with user defined data format.
    /// </summary>
    public class CurrentDate : BaseParamFunc
    {
        public CurrentDate()
        {
            Usability = 7; // Bits turned on: 1, 2 and 4.
        }

        public override string Name
        {
            get { return "CurrentDate(DateFormat = yyyyMMdd)"; }
        }

        public override string Description
        {
            get { return "Returns the computers current date (yyyyMMdd as default)."; }
        }

        public override object Execute(string parameters)
        {
            // Uses only the date part of the local clock, so time specifiers in a custom format
            // print zeros.
            DateTime now = DateTime.Now.Date; //Todays date

            // Resolve parameters.
            this.ParameterArray = CreateParameterArray(parameters);
            if (ParameterArray != null && ParameterArray[0].Identifier.ToLower() == "dateformat")
                return string.Format("{0:" + ParameterArray[0].Value + "}", now);
            else
                return string.Format("{0:yyyyMMdd}", now); // Do it as default.
        }
    }

    public class CurrentDateTime : BaseParamFunc
    {
        public CurrentDateTime()
        {
            Usability = 7; // Bits: 1, 2 and 4.

            ParameterArray = new ParamClass[1];
            ParameterArray[0] = new ParamClass("datetimeformat", true); //Vital
        }

        public override string Name
        {
            get { return "CurrentDateTime(DateTimeFormat = yyyyMMddHHmmss)"; }
        }

        public override string Description
        {
            get { return "Returns the computers current time (yyyyMMddHHmmss as default)."; }
        }

        public override object Execute(string parameters)
        {
            DateTime now = DateTime.Now; //Current date and time

            // The format identifier is vital. A missing or misspelled identifier, or no
            // parentheses at all, fails the resolve and the default pattern is used.
            if (ResolveParameterArrayNew(parameters))
                return string.Format("{0:" + ParameterArray[0].Value + "}", now);
            else
                return string.Format("{0:yyyyMMddHHmmss}", now); // Do it as default.
        }
    }
    
    /// <summary>
    /// Displays:
    ///     The date currently processed by the export.
    /// </summary>
    public class DateEnum : BaseParamFunc
    {
        public DateEnum()
        {
            Usability = 7; // Bits turned on: 1, 2 and 4.
        }

        public override string Name
        {
            get { return "DateEnum(DateFormat = yyyyMMdd)"; }
        }

        public override string Description
        {
            get { return "Returns the date currently processed when export is executed (yyyyMMdd as default)."; }
        }

        /// <summary>
        /// Reads the processing date from EconomyExportWriter at call time; the format parameter is
        /// handled as in SystemDate.
        /// </summary>
        public override object Execute(string parameters)
        {
            DateTime currentProcessingDate = EconomyExportWriter.CurrentProcessingDate;

            // Resolve parameters.
            this.ParameterArray = CreateParameterArray(parameters);
            if (ParameterArray != null && ParameterArray[0].Identifier.ToLower() == "dateformat")
                return string.Format("{0:" + ParameterArray[0].Value + "}", currentProcessingDate);
            else
                return string.Format("{0:yyyyMMdd}", currentProcessingDate); // Do it as default.
        }
    }

    /// <summary>
    /// Displays:
    ///     The first date processed by the export.
    /// </summary>
    public class DateEnumFirst : BaseParamFunc
    {
        public DateEnumFirst()
        {
            Usability = 7; // Bits turned on: 1, 2 and 4.
        }

        public override string Name
        {
            get { return "DateEnumFirst(DateFormat = yyyyMMdd)"; }
        }

        public override string Description
        {
            get { return "Returns the first date processed when export is executed. (yyyyMMdd as default)"; }
        }

        /// <summary>
        /// Same handling as DateEnum, using the first processing date of the run.
        /// </summary>
        public override object Execute(string parameters)
        {
            DateTime firstProcessingDate = EconomyExportWriter.FirstProcessingDate;

            // Resolve parameters.
            this.ParameterArray = CreateParameterArray(parameters);
            if (ParameterArray != null && ParameterArray[0].Identifier.ToLower() == "dateformat")
                return string.Format("{0:" + ParameterArray[0].Value + "}", firstProcessingDate);
            else
                return string.Format("{0:yyyyMMdd}", firstProcessingDate); // Do it as default.
        }
    }

    /// <summary>
    /// Displays:
    ///     The last date processed by the export.
    /// </summary>
    public class DateEnumLast : BaseParamFunc
    {
        public DateEnumLast()
        {
            Usability = 7; // Bits turned on: 1, 2 and 4.
        }

        public override string Name
        {
            get { return "DateEnumLast(DateFormat = yyyyMMdd)"; }
        }

        public override string Description
        {
            get { return "Returns the last date processed when export is executed. (yyyyMMdd as default)"; }
        }

        /// <summary>
        /// Same handling as DateEnum, using the last processing date of the run.
        /// </summary>
        public override object Execute(string parameters)
        {
            DateTime lastProcessingDate = EconomyExportWriter.LastProcessingDate;

            // Resolve parameters.
            this.ParameterArray = CreateParameterArray(parameters);
            if (ParameterArray != null && ParameterArray[0].Identifier.ToLower() == "dateformat")
                return string.Format("{0:" + ParameterArray[0].Value + "}", lastProcessingDate);
            else
                return string.Format("{0:yyyyMMdd}", lastProcessingDate); // Do it as default.
        }
    }
    #endregion Param Classes
}
