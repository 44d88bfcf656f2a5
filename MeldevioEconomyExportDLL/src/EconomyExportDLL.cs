/*
 * Defines the named functions an export template can call while the economy export runs. Each
 * subclass of BaseParamFunc gives a display Name showing its argument syntax, a Description, and
 * an Execute that turns the argument text into a value. Most Execute methods read the static state
 * of EconomyExportWriter: the current field, the field collection, the line number, the hotel
 * number list and the in-progress flag. So they give useful results only while the writer is
 * processing, and "00" is the usual fallback when that state or an argument is missing.
 * IncrementalNumber, IncrementalNumberCopy, Expression_Define and Expression_Get share named
 * counters and expressions through the writer's lists, so a define or counter call must run before
 * the call that reads it. Several functions override ExecDialog to build the call text from a
 * dialog's selections.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CommonLibrary;
using CommonLibrary.Database;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Linq;
using Meldevio.TypeLibrary;
using Meldevio.TypeLibrary.OCRTL;
using System.Timers;

namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// Produces a month-shifted date string relative to today, or relative to a base date taken
    /// from DateEnumFirst. With no arguments the result is the month before today's, formatted as
    /// yyyyMM.
    /// </summary>
    public class DateLastMonth : BaseParamFunc
    {
        public DateLastMonth()
            : base()
        {
            this.Usability = 7;
        }

        public override string Name
        {
            get { return "DateLastMonth(DateFormat = yyyyMM, Add = -1)"; }
        }

        public override string Description
        {
            get { return "Returns the last date month when export is executed. (yyyyMM as default)"; }
        }

        /// <summary>
        /// The defaults are today, -1 and "yyyyMM". Each argument that is present overrides one
        /// default, and arguments with other identifiers are ignored.
        /// </summary>
        public override object Execute(string parameters)
        {
            DateTime value = DateTime.Today;
            int AddMonth = -1;
            string DateFormat = "yyyyMM";

            // Arguments are matched by identifier, ignoring case, in any order. If an identifier
            // appears twice, the later one wins because the loop just overwrites the variable.
            ParameterArray = CreateParameterArray(parameters);

            if (ParameterArray != null)
            {
                foreach (ParamClass pc in ParameterArray)
                {
                    if (pc.Identifier.ToLower() == "dateenumfirst")
                    {
                        DateEnumFirst dateFirst = new DateEnumFirst();
                        // The result of DateEnumFirst is cast to string and parsed strictly as
                        // yyyyMMdd. Any other shape throws FormatException, which nothing in this
                        // method catches.
                        value = DateTime.ParseExact((string)dateFirst.Execute(pc.Value), "yyyyMMdd", CultureInfo.InvariantCulture);
                    }
                    else if (pc.Identifier.ToLower() == "dateformat")
                    {
                        DateFormat = pc.Value;
                    }
                    else if (pc.Identifier.ToLower() == "add" || pc.Identifier.ToLower() == "addmonth")
                    {
                        // Both "Add" and "AddMonth" set the same offset. For example, Add = -3
                        // shifts back three months and Add = 0 keeps the base month.
                        try
                        {
                            AddMonth = int.Parse(pc.Value);
                        }
                        catch
                        {
                            // Text that is not an integer falls back to the default of one month
                            // back rather than failing the export.
                            AddMonth = -1;
                        }
                    }
                }
            }

            // AddMonths clamps the day to the length of the target month, so the 31st moved back
            // into a 30-day month lands on the 30th. This only shows if DateFormat includes the
            // day.
            value = value.AddMonths(AddMonth);

            // ToString uses the current culture, so a format with month names such as "MMM"
            // follows the culture of the running thread.
            return value.ToString(DateFormat);
        }
    }

    public class CurrentLineNumber : BaseParamFunc
    {
        public CurrentLineNumber()
            : base()
        {
            this.Usability = 6;
        }

        public override string Name
        {
            get { return "CurrentLineNumber"; }
        }

        public override string Description
        {
            get { return "Returns the current line number processed when running the export."; }
        }

        /// <summary>
        /// Parameters are ignored. The value is whatever the writer's static line counter holds at
        /// the moment of the call, returned as text.
        /// </summary>
        public override object Execute(string parameters)
        {
            return EconomyExportWriter.CurrentLineNumber.ToString();
        }
    }


    /// <summary>
    /// Keeps named integer counters in EconomyExportWriter.CurrentIncrementalNumberList. Every call
    /// that uses the same name, from any IncrementalNumber instance, reads and updates the same
    /// entry.
    /// </summary>
    public class IncrementalNumber : BaseParamFunc
    {
        public IncrementalNumber()
            : base()
        {
            this.Usability = 15;
        }

        public override string Name
        {
            get { return "IncrementalNumber(Name = UniqueName, IncrementFormat = 1++, ReturnResult = true)"; }
        }

        public override string Description
        {
            get { return "Returns the incremented number from a stored value by name. Four different incrementformat types can be used like: ++3, 2++, --1, 4--.\nStart Value is 0 when created first time and StartValue identifier is not set. Set StartValue = 0 to force a certain Start Value. I.e IncrementalNumber(Name = UniqueName, IncrementFormat = 1++, ReturnResult = false, StartValue = 4)"; }
        }

        int DoIncrement(ref IncrementalNumberClass incrementalNumberItem)
        {
            // ParameterArray[1] is the IncrementFormat argument as validated by Execute, so this
            // must only be called after that check. Prefix forms ("++3", "--1") return the shifted
            // value without storing it, so the counter keeps its old value; postfix forms ("2++",
            // "4--") store the new value and then return it. With Number = 5, "++3" returns 8 and
            // leaves 5, while "3++" returns 8 and leaves 8.
            string incrementFormat = ParameterArray[1].Value;

            // prefix ++1   
            // prefix --1    
            // postfix 1++
            // postfix 1-- 
            if (incrementFormat.StartsWith("--"))
            {
                //prefix minus
                incrementFormat = incrementFormat.Remove(0, 2);
                // The "--" test runs before "++", and both prefix tests run before the postfix
                // tests. So a format such as "--3--" is treated as a prefix, its remainder "3--"
                // fails to parse, and the call throws.
                return incrementalNumberItem.Number - System.Convert.ToInt32(incrementFormat);
            }
            else if (incrementFormat.StartsWith("++"))
            {
                //prefix plus
                incrementFormat = incrementFormat.Remove(0, 2);
                return incrementalNumberItem.Number + System.Convert.ToInt32(incrementFormat);
            }
            else if (incrementFormat.EndsWith("--"))
            {
                //postfix minus
                incrementFormat = incrementFormat.Remove(incrementFormat.Length - 2, 2);
                // Postfix forms change the stored counter, so the next call starts from the new
                // value. With Number = 5, two "2++" calls return 7 and then 9.
                incrementalNumberItem.Number = incrementalNumberItem.Number - System.Convert.ToInt32(incrementFormat);
                return incrementalNumberItem.Number;
            }
            else if (incrementFormat.EndsWith("++"))
            {
                //postfix plus
                incrementFormat = incrementFormat.Remove(incrementFormat.Length - 2, 2);
                incrementalNumberItem.Number = incrementalNumberItem.Number + System.Convert.ToInt32(incrementFormat);
                return incrementalNumberItem.Number;
            }

            // Any format without "++" or "--" at either end lands here. A non-numeric count makes
            // Convert.ToInt32 throw first, and both failures reach the catch in Execute, which
            // returns "00".
            throw new Exception();
        }

        public override object Execute(string parameters)
        {
            // Quotation is turned back on at the start of every call, because a previous
            // ReturnResult = false call on the same instance left it turned off.
            EnableStringQuotation = true;

            // The parsed arguments go into the instance field ParameterArray, which DoIncrement
            // reads afterwards rather than receiving them as a parameter.
            ParameterArray = CreateParameterArray(parameters);

            if (ParameterArray != null)
            {
                // if startvalue is specified we should force a startvalue
                int startValue = 0;
                bool StartValueSet = false;

                // Arguments are matched by position, not by name, so Name, IncrementFormat and
                // ReturnResult must appear in exactly this order. "00" is the result for every
                // argument error.
                if (ParameterArray[0].Identifier.ToLower() != "name") return "00";
                // These index checks sit outside the try, so fewer than three arguments throws
                // IndexOutOfRangeException to the caller instead of returning "00".
                if (ParameterArray[0].Value.ToLower() == "") return "00";
                if (ParameterArray[1].Identifier.ToLower() != "incrementformat") return "00";
                if (ParameterArray[2].Identifier.ToLower() != "returnresult") return "00";

                // StartValue is optional and only recognised as the fourth argument. A non-numeric
                // value throws here, outside the try below.
                if (ParameterArray.Length >= 4 && ParameterArray[3].Identifier.ToLower() == "startvalue")
                {
                    StartValueSet = true;
                    startValue = System.Convert.ToInt32(ParameterArray[3].Value);
                }

                // Names are compared case-insensitively. SingleOrDefault throws if two entries
                // differ only by case, but entries are only added through a lookup like this one.
                IncrementalNumberClass inc = EconomyExportWriter.CurrentIncrementalNumberList.Where(n => n.Name.ToLower() == ParameterArray[0].Value.ToLower()).SingleOrDefault();

                // A new counter starts at startValue, which is 0 unless StartValue is given. For
                // example, a first call with "1++" and no StartValue returns 1.
                if (inc == null)
                {
                    inc = new IncrementalNumberClass
                    {
                        Name = ParameterArray[0].Value,
                        Number = startValue
                    };

                    // The entry is added before ReturnResult is checked, so even a call with an
                    // invalid ReturnResult leaves the named counter in the list.
                    EconomyExportWriter.CurrentIncrementalNumberList.Add(inc);
                }

                try
                {
                    // When StartValue is given, the counter is reset on every call, not only on
                    // the first one. With StartValue = 4 and "1++", each call returns 5.
                    if (StartValueSet)
                    {
                        inc.Number = startValue;
                    }

                    // ReturnResult must be "true" or "false", in any case. "false" only creates or
                    // resets the counter and writes nothing unquoted. Any other value falls
                    // through to "00".
                    if (ParameterArray[2].Value.ToLower() == "true")
                    {
                        // The int result is returned boxed, not as a string, unlike the "00"
                        // fallbacks.
                        return DoIncrement(ref inc);
                    }
                    else if (ParameterArray[2].Value.ToLower() == "false")
                    {
                        EnableStringQuotation = false;
                        return "";
                    }
                }
                catch (Exception)
                {
                    return "00";
                }
            }

            // Reached when parsing gave no arguments, or when ReturnResult is neither "true" nor
            // "false".
            return "00";
        }
    }

    public class IncrementalNumberCopy : BaseParamFunc
    {
        public IncrementalNumberCopy()
            : base()
        {
            this.Usability = 15;
        }

        public override string Name
        {
            get { return "IncrementalNumberCopy(SourceName = UniqueName, DestinationName = UniqueName)"; }
        }

        public override string Description
        {
            get { return "Copies the current value of SourceName to DestinationName. If DestinationName does not exists, an IncrementalNumber with that name will created with value from SourceName. This function yields no result."; }
        }

        /// <summary>
        /// Used only for its side effect on the shared counter list. Every path returns an empty
        /// string, with quotation turned off.
        /// </summary>
        public override object Execute(string parameters)
        {
            EnableStringQuotation = false;

            ParameterArray = CreateParameterArray(parameters);

            if (ParameterArray != null)
            {
                try
                {
                    // Arguments are positional here too: SourceName first, then DestinationName.
                    if (ParameterArray[0].Identifier.ToLower() != "sourcename") return "";
                    if (ParameterArray[1].Identifier.ToLower() != "destinationname") return "";

                    // Both lookups compare names case-insensitively, the same way
                    // IncrementalNumber does, so counters created there are found here whatever
                    // case is used.
                    IncrementalNumberClass incSource = EconomyExportWriter.CurrentIncrementalNumberList.Where(n => n.Name.ToLower() == ParameterArray[0].Value.ToLower()).SingleOrDefault();
                    IncrementalNumberClass incDest = EconomyExportWriter.CurrentIncrementalNumberList.Where(n => n.Name.ToLower() == ParameterArray[1].Value.ToLower()).SingleOrDefault();

                    // The destination is created even if the source does not exist. In that case
                    // it is left at 0, or at its current value if it already existed.
                    if (incDest == null)
                    {
                        incDest = new IncrementalNumberClass
                        {
                            Name = ParameterArray[1].Value,
                            Number = 0
                        };

                        EconomyExportWriter.CurrentIncrementalNumberList.Add(incDest);
                    }

                    if (incSource != null)
                    {
                        // The number is copied once. Later increments of the source do not change
                        // the destination. For example, source 7 and destination 2 leaves both at
                        // 7.
                        incDest.Number = incSource.Number;
                    }
                }
                catch (Exception)
                {
                    // This also catches the IndexOutOfRangeException raised when fewer than two
                    // arguments are passed, so that case also yields an empty string.
                    return "";
                }
            }

            return "";
        }
    }

    public class Expression_Define : BaseParamFunc
    {
        public Expression_Define()
            : base()
        {
            this.Usability = 15;
            // The constructor fills both parameter slots in advance, named "name" and
            // "expression", each with the flag true. Execute later reads them by index after
            // ResolveParameterArrayNew.
            ParameterArray = new ParamClass[2];
            ParameterArray[0] = new ParamClass("name", true);
            ParameterArray[1] = new ParamClass("expression", true);        
        }

        public override string Name
        {
            get { return "Expression_Define(Name = UniqueName, Expression = abcdef)"; }
        }

        public override string Description
        {
            get { return "Defines an expression and stores it by a name. Use Expression_Get to return the expression. This function yields no result."; }
        }

        public override object Execute(string parameters)
        {
            EnableStringQuotation = false;
            
            // The name is stored in lower case, so Expression_Get finds it whatever case is used.
            if (ResolveParameterArrayNew(parameters))
            {
                string expName = ParameterArray[0].Value.ToLower();
                // Only the name is lowered. The expression text is stored exactly as given,
                // including its case.
                string exp = ParameterArray[1].Value;

                ExpressionClass expObj = EconomyExportWriter.CurrentExpressionList.Where(n => n.Name.ToLower() == expName).SingleOrDefault();

                // Only the first definition of a name is kept. Redefining an existing name leaves
                // the stored expression unchanged.
                if (expObj == null)
                {
                    expObj = new ExpressionClass
                    {
                        Name = expName,
                        Expression = exp
                    };

                    EconomyExportWriter.CurrentExpressionList.Add(expObj);
                }
            }

            // An empty string is returned whether or not resolving succeeded and whether or not
            // the name was new.
            return "";
        }
    }

    public class Expression_Get : BaseParamFunc
    {
        public Expression_Get()
            : base()
        {
            this.Usability = 15;
            // A single slot, "name", is filled in advance for ResolveParameterArrayNew, matching
            // the layout used by Expression_Define.
            ParameterArray = new ParamClass[1];
            ParameterArray[0] = new ParamClass("name", true);
        }

        public override string Name
        {
            get { return "Expression_Get(Name = UniqueName)"; }
        }

        public override string Description
        {
            get { return "Returns the expression stored by name. Use function Expression_Define to define expressions"; }
        }

        public override object Execute(string parameters)
        {
            EnableStringQuotation = false;

            if (ResolveParameterArrayNew(parameters))
            {
                string expName = ParameterArray[0].Value.ToLower();

                // Both sides are lowered before comparing, so a lookup matches a stored name in
                // any case.
                ExpressionClass expObj = EconomyExportWriter.CurrentExpressionList.Where(n => n.Name.ToLower() == expName).SingleOrDefault();

                if (expObj != null)
                {
                    // The stored text is returned exactly as it was defined. No further evaluation
                    // happens in this method.
                    return expObj.Expression;
                }
            }

            // An unknown name returns "00", not an empty string.
            return "00";
        }
    }

    public class DominoHotelNumberListEnum : BaseParamFunc
    {
        public DominoHotelNumberListEnum()
            : base()
        {
            this.Usability = 7;

            // Quotation is disabled once, in the constructor, and never turned back on by Execute.
            EnableStringQuotation = false;
        }

        public override string Name
        {
            get { return "DominoHotelNumberListEnum"; }
        }

        public override string Description
        {
            get { return "Returns a commaseperated list of hotel numbers currently processed when export is executed."; }
        }

        public override object Execute(string parameters)
        {
            // During an export the writer's comma-separated list is returned as it is. Otherwise
            // only the main hotel number is returned, so outside an export the list has a single
            // entry.
            if (EconomyExportWriter.InProgress)
            {
                return EconomyExportWriter.CurrentProccesingHotelNumberList;
            }
            else
            {
                return DataClasses.GetMainHotelNumber().ToString();
            }
        }

    }


    public class DominoHotelNumberEnum : BaseParamFunc
    {
        public DominoHotelNumberEnum()
            : base()
        {
            this.Usability = 7;
            // As in the list variant, quotation is disabled for the whole life of the instance.
            EnableStringQuotation = false;
        }

        public override string Name
        {
            get { return "DominoHotelNumberEnum"; }
        }

        public override string Description
        {
            get { return "Returns the hotel number currently processed when export is executed. If more than one then main hotel number is returned."; }
        }

        public override object Execute(string parameters)
        {
            if (EconomyExportWriter.InProgress)
            {
                // A comma means more than one hotel is being processed, and then the main hotel
                // number is used in place of the list.
                if (EconomyExportWriter.CurrentProccesingHotelNumberList.Contains(','))
                {
                    return DataClasses.GetMainHotelNumber().ToString();
                }
                else
                {
                    return EconomyExportWriter.CurrentProccesingHotelNumberList;
                }
            }
            else
            {
                // Outside an export, this falls back to the same main hotel number that
                // MainHotelNumber returns.
                return DataClasses.GetMainHotelNumber().ToString();
            }
        }

    }

    public class DiffAccountNumber : BaseParamFunc
    {
        public DiffAccountNumber()
            : base()
        {
            this.Usability = 7;
        }

        public override string Name
        {
            get { return "DiffAccountNumber"; }
        }

        public override string Description
        {
            get { return "Retrieves the account number of the Diff Account."; }
        }

        public override object Execute(string parameters)
        {
            // The diff account is fetched again on every call, so a change to it shows up on the
            // next line processed.
            Account diffAccount = DataClasses.GetDiffAccount();

            if (diffAccount != null)
            {
                // ExportAccountNumber takes priority over AccountNumber whenever it is neither
                // null nor empty.
                if (diffAccount.ExportAccountNumber != null && diffAccount.ExportAccountNumber != "")
                    return diffAccount.ExportAccountNumber.ToString();
                else
                    return diffAccount.AccountNumber.ToString();
            }

            // "00" is returned when no diff account is found.
            return "00";
        }

    }

    public class DiffAccountText : BaseParamFunc
    {
        public DiffAccountText()
            : base()
        {
            this.Usability = 7;
        }

        public override string Name
        {
            get { return "DiffAccountText"; }
        }

        public override string Description
        {
            get { return "Retrieves the account name of the Diff Account."; }
        }

        public override object Execute(string parameters)
        {
            Account diffAccount = DataClasses.GetDiffAccount();

            if (diffAccount != null)
            {
                // Unlike DiffAccountNumber, no export-specific override is consulted here. The
                // account's text is returned directly.
                return diffAccount.AccountText.ToString();
            }

            return "00";
        }

    }

    public class DiffAccountCode : BaseParamFunc
    {
        public DiffAccountCode()
            : base()
        {
            this.Usability = 7;
        }

        public override string Name
        {
            get { return "DiffAccountCode"; }
        }

        public override string Description
        {
            get { return "Retrieves the account code of the Diff Account."; }
        }

        public override object Execute(string parameters)
        {
            Account diffAccount = DataClasses.GetDiffAccount();

            if (diffAccount != null)
            {
                // Surrounding whitespace is trimmed, so a code stored as " 12 " is returned as
                // "12".
                return diffAccount.Code.ToString().Trim();
            }

            return "00";
        }
    }

    public class MainHotelNumber : BaseParamFunc
    {
        public MainHotelNumber()
            : base()
        {
            this.Usability = 7;
        }

        public override string Name
        {
            get { return "MainHotelNumber"; }
        }

        public override string Description
        {
            get { return "Retrieves the number of the main hotel in domino."; }
        }

        public override object Execute(string parameters)
        {
            // Parameters are ignored, and the value is read again on every call.
            return DataClasses.GetMainHotelNumber().ToString();
        }
    }

    public class SumField : BaseParamFunc
    {
        public SumField()
            : base()
        {
            this.Usability = 2;
        }

        public override string Name
        {
            get { return "SumField"; }
        }

        public override string Description
        {
            get { return "Gets the sum of the result set of this field durring processing and returns the value. \r\nOnly operational on field types ( Currency, Double, Decimal)."; }
        }

        public override object Execute(string parameters)
        {
            // The writer's current field is the field whose expression is being evaluated. Its
            // TempSumFieldValue is the total that has built up for that field so far.
            FieldClass item = EconomyExportWriter.CurrentProcessingFieldClass;
            // "00" is returned when the writer has no current field.
            if (item == null) return "00";

            switch (item.FieldType)
            {
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.Double:
                    // The running sum is rounded to 2 decimals. For example, 1234.567 becomes
                    // 1234.57. Other field types give "00".
                    return Math.Round(item.TempSumFieldValue, 2);
                default:
                    // Numeric field types return a boxed number, while every other type returns
                    // the string "00", so callers receive mixed types.
                    return "00";
            }
        }
    }

    public class SumOfSpecificField : BaseParamFunc
    {
        public SumOfSpecificField()
            : base()
        {
            this.Usability = 2;
        }

        public override string Name
        {
            get { return "SumOfSpecificField(Group = name, FieldOutput = name)"; }
        }

        public override string Description
        {
            get { return "Gets the sum of the result set of a specific field durring processing and returns the value. Value is resolved from sql result set.\r\nOnly operational on field types ( Currency, Double, Decimal)."; }
        }

        public override object Execute(string parameters)
        {
            DateTime toDate = SystemDateClass.GetSystemDateAsDateTime();
            ParameterArray = CreateParameterArray(parameters);

            // Every path that does not find a numeric field ends with this "00".
            string result = "00";

            if (ParameterArray != null)
            {
                // Exactly two arguments, Group then FieldOutput, are required. The Group value is
                // not used in the lookup itself, because the field is searched only in the current
                // field collection.
                if (ParameterArray.Length == 2 && ParameterArray[0].Identifier.ToLower() == "group" && ParameterArray[1].Identifier.ToLower() == "fieldoutput")
                {
                    // The field is searched only in the writer's current collection. With no
                    // collection active the method falls through to "00".
                    FieldCollectionClass fcc = EconomyExportWriter.CurrentFieldCollectionClass;
                    
                    if(fcc != null)                    
                    {
                        FieldClass fc = null;

                        try
                        {
                            // A lookup that throws is treated the same as a missing field.
                            fc = fcc.GetFieldByOutputName(ParameterArray[1].Value);
                        }
                        catch
                        {
                            return "00";
                        }

                        if (fc == null)
                        {
                            return "00";
                        }
                        else
                        {
                            switch (fc.FieldType)
                            {
                                case DbType.Currency:
                                case DbType.Decimal:
                                case DbType.Double:
                                    // Rounding works the same way as in SumField, but it applies
                                    // to the named field rather than to the field being processed.
                                    return Math.Round(fc.TempSumFieldValue, 2);
                                default:
                                    return "00";
                            }
                        }
                    }
                }
            }
 
            return result;
        }

        /// <summary>
        /// Builds the call text from the dialog's two selections. The fcc argument is not passed to
        /// the dialog; the dialog gets the export object instead.
        /// </summary>
        public override DialogReturnClass ExecDialog(FieldCollectionClass fcc)
        {
            // The using block disposes the dialog on every return path, both OK and Cancel.
            using (FormCurrentFieldValue dlg = new FormCurrentFieldValue())
            {
                DialogReturnClass retClass = new DialogReturnClass();
                dlg.EconomyExport = this.mEconomyExport;
                // The sum takes no resolve mode, so its box is disabled while the dialog is shown.
                dlg.comboBox3.Enabled = false;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    retClass.DialogResult = DialogResult.OK;
                    // Both combo box values are cast to string, so the dialog's SelectedValue must be
                    // a string or null when OK is returned.
                    retClass.Result = string.Format("SumOfSpecificField(Group = {0}, FieldOutput = {1})", (string)dlg.comboBox1.SelectedValue, (string)dlg.comboBox2.SelectedValue);
                    return retClass;
                }

                retClass.DialogResult = DialogResult.Cancel;
                return retClass;
            }
        }
    }

    public class SumField_DiffOutput : BaseParamFunc
    {
        public SumField_DiffOutput()
            : base()
        {
            this.Usability = 2;
        }

        public override string Name
        {
            get { return "SumField_DiffOutput"; }
        }

        public override string Description
        {
            get { return "Creates a counter post sum of the result set of this field durring processing and returns the value. \r\nIf different from 0 after last record is processed, the DiffAccount output will be enabled and exported. \r\nOnly operational on field types ( Currency, Double, Decimal)."; }
        }

        public override object Execute(string parameters)
        {
            FieldClass item = EconomyExportWriter.CurrentProcessingFieldClass;
            // "00" is returned when the writer has no current field, before the type check is
            // made.
            if (item == null) return "00";

            switch (item.FieldType)
            {
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.Double:
                    // The rounded sum is negated to produce the counter post. For example, 150.255
                    // rounds to 150.26, and the result is -150.26.
                    return Math.Round(item.TempSumFieldValue, 2) *-1;
                default:
                    // Non-numeric field types return "00", so no counter post value is produced
                    // for them.
                    return "00";
            }
        }
    }

    public class SumFieldABS_DiffOutput : BaseParamFunc
    {
        public SumFieldABS_DiffOutput()
            : base()
        {
            this.Usability = 2;
        }

        public override string Name
        {
            get { return "SumFieldABS_DiffOutput"; }
        }

        public override string Description
        {
            get { return "Creates an Absolut (positve) sum of the result set of this field durring processing and returns the value. \r\nIf different from 0 after last record is processed, the DiffAccount output will be enabled and exported. \r\nOnly operational on field types ( Currency, Double, Decimal)."; }
        }

        public override object Execute(string parameters)
        {
            FieldClass item = EconomyExportWriter.CurrentProcessingFieldClass;
            // "00" is returned when the writer has no current field.
            if (item == null) return "00";

            switch (item.FieldType)
            {
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.Double:
                    // Rounding happens before the absolute value. For example, -10.005 gives 10 or
                    // 10.01 depending on Math.Round's midpoint rule.
                    return Math.Abs(Math.Round(item.TempSumFieldValue, 2));
                default:
                    return "00";
            }
        }
    }

    public class FieldValue : BaseParamFunc
    {
        public FieldValue()
            : base()
        {
            this.Usability = 4;
            this.Enumerated = false;
            this.Identifier = "";
        }

        public override string Name
        {
            get { return "FieldValue(FieldOutputName = name)"; }
        }

        public override string Description
        {
            get { return "Returns the output value for the specified FieldOutput name in current group."; }
        }

        public override object Execute(string parameters)
        {
            // Only the first argument is checked. Any further arguments are parsed but ignored.
            ParameterArray = CreateParameterArray(parameters);

            if (ParameterArray != null)
            {
                if (ParameterArray[0].Identifier.ToLower() == "fieldoutputname")
                {
                    FieldCollectionClass fcc = EconomyExportWriter.CurrentFieldCollectionClass;
                    if (fcc != null)
                    {
                        foreach (FieldClass fc in fcc.List)
                        {
                            // Output names are matched case-insensitively, and the first match in
                            // List order wins.
                            if (ParameterArray[0].Value.ToLower() == fc.OutputName.ToLower())
                            {
                                // The value is returned as stored, as an object and not as a
                                // string. It is the output that field has already produced in the
                                // current group.
                                return fc.TempOutputValue;
                            }
                        }
                    }
                }
            }

            return "00";
        }

        public override DialogReturnClass ExecDialog(FieldCollectionClass fcc)
        {
            using (DialogFieldValue dlg = new DialogFieldValue())
            {
                // The collection passed in becomes the dialog's Group before the dialog is shown.
                dlg.Group = fcc;
                DialogReturnClass retClass = new DialogReturnClass();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    retClass.DialogResult = DialogResult.OK;
                    // The selected value is cast to string, so it must be a string or null when OK
                    // is returned.
                    retClass.Result = string.Format("FieldValue(FieldOutputName = {0})", (string)dlg.comboBoxFieldOutputName.SelectedValue);
                    return retClass;
                }

                retClass.DialogResult = DialogResult.Cancel;
                return retClass;
            }
        }
    }

    public class Kid_OCR : BaseParamFunc
    {
        /// <summary>
        /// This static field is read once, when the type is first used. Each instance still reads
        /// the setup again in its constructor.
        /// </summary>
        private static int PaymentIdentificationTypeHotelSetup = GetInvoicePaymentIdentificationHotelSetup();

        /// <summary>
        /// Holds the payment identification type that "Auto" resolves to for this instance.
        /// </summary>
        private PaymentIdentificationType mAutoPaymentIdentificationType;

        /// <summary>
        /// Reads the hotel setup key InvoicePaymentIdentification as an int. It is used both for
        /// the static field and by each constructor.
        /// </summary>
        private static int GetInvoicePaymentIdentificationHotelSetup()
        {
            try
            {
                return HotelSetupClass.GetKeyValueAsInt("InvoicePaymentIdentification");
            }
            catch
            {
                // If the setup read fails, 0 is used, which is the Auto identification value.
                return 0; //Auto identification is byDefault
            }
        }

        private void ExtractKIDOCRArguments(string input, out string customer, out string phoneNumber, out int referenceNumber, out int guestNo, out int invoiceNumber, out int billNumber, out int hotelNumber, out int hotelCreditorNumber)
        {
            // The input needs at least eight comma-separated parts: customer, phone, reference,
            // guest, invoice, bill, hotel and hotel creditor. Fewer parts throw IndexOutOfRange,
            // and non-numeric values in parts 3 to 8 throw FormatException. Neither is caught in
            // Execute.
            string[] data = input.Split(new char[] { ',' });

            // Customer and phone number stay as text. Any comma-separated parts after the eighth
            // are ignored.
            customer = data[0];
            phoneNumber = data[1];
            referenceNumber = System.Convert.ToInt32(data[2]);
            guestNo = System.Convert.ToInt32(data[3]);
            invoiceNumber = System.Convert.ToInt32(data[4]);
            billNumber = System.Convert.ToInt32(data[5]);
            hotelNumber = System.Convert.ToInt32(data[6]);
            hotelCreditorNumber = System.Convert.ToInt32(data[7]);
        }

        public Kid_OCR()
            : base()
        {
            this.Usability = 4;
            this.Enumerated = false;
            this.Identifier = "";
            // The Auto mode is resolved once, from the setup value read when the instance is
            // constructed.
            mAutoPaymentIdentificationType = (PaymentIdentificationType)GetInvoicePaymentIdentificationHotelSetup();
        }

        public override string Name
        {
            get { return "Kid_OCR(InvoicePaymentIdentification = Auto)"; }
        }

        public override string Description
        {
            get { return "Returns the Kid/OCR number for InvoicePaymentIdentification. Auto is default and will retrieve the value specified in Hotel Setup.\r\nKid/OCR is dependant of an input formated like: \"[CustomerNumber],[phoneNumber],[referenceNumber],[guestNo],[invoiceNumber],[billNumber]\""; }
        }

        public override object Execute(string parameters)
        {
            // All work depends on the current field, whose output text supplies the
            // comma-separated input. With no current field the method returns "00".
            FieldClass itemField = EconomyExportWriter.CurrentProcessingFieldClass;

            if (itemField != null)
            {
                ParameterArray = CreateParameterArray(parameters);

                if (ParameterArray != null)
                {
                    if (ParameterArray[0].Identifier.ToLower() == "invoicepaymentidentification")
                    {
                        // Every enum value is tried against the argument. Value 0 is matched by
                        // the name "Auto" and replaced by the configured mode, while other values
                        // are matched by their enum name in any case.
                        foreach (PaymentIdentificationType paymentType in Enum.GetValues(typeof(PaymentIdentificationType))) 
                        {
                            // By default the type being tried is also the type that is used. Only
                            // the Auto entry swaps in the configured type.
                            PaymentIdentificationType paymentTypeId = paymentType;

                            // The initial "0" is always overwritten by one of the two branches
                            // below.
                            string paymentTypeValue = "0";
                            if (paymentType == PaymentIdentificationType.Auto)
                            {
                                paymentTypeValue = "Auto";
                                paymentTypeId = mAutoPaymentIdentificationType;
                            }
                            else
                            {
                                paymentTypeValue = paymentType.ToString();
                            }

                            // If no enum name, and not "Auto", matches the argument, the loop ends
                            // without a match and "00" is returned.
                            if (ParameterArray[0].Value.ToLower() == paymentTypeValue.ToLower())
                            {
                                // Identifier records the resolved payment type, so with Auto it
                                // shows the configured type and not "Auto".
                                Identifier = paymentTypeId.ToString();

                                string customer;
                                string phoneNumber;
                                int referenceNumber;
                                int guestNo;
                                int invoiceNumber;
                                int billNumber;
                                int hotelNumber;
                                int hotelCreditorNumber;

                                // TempOutputValue must be non-null, because ToString is called on
                                // it directly.
                                ExtractKIDOCRArguments(itemField.TempOutputValue.ToString(), out customer, out phoneNumber, out referenceNumber, out guestNo, out invoiceNumber, out billNumber, out hotelNumber, out hotelCreditorNumber);

                                string kidOcr = "";

                                // The kid/OCR text comes back through the out parameter and is
                                // returned as it is.
                                PicIntf.GetKidPaymentInfo(billNumber, invoiceNumber, referenceNumber, guestNo, hotelNumber, (int)paymentTypeId, customer, phoneNumber, hotelCreditorNumber.ToString(), out kidOcr);

                                return kidOcr;
                            }
                        }
                    }
                }
            }

            return "00";
        }

        public override DialogReturnClass ExecDialog(FieldCollectionClass fcc)
        {
            using (DialogKIDOCRValue dlg = new DialogKIDOCRValue())
            {
                DialogReturnClass retClass = new DialogReturnClass();
                dlg.EconomyExport = this.mEconomyExport;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    retClass.DialogResult = DialogResult.OK;
                    // ToString is called on SelectedValue, so the dialog must have a selection
                    // when it returns OK.
                    retClass.Result = string.Format("Kid_OCR(InvoicePaymentIdentification = {0})", dlg.comboBoxInvoicePaymentIdentification.SelectedValue.ToString());
                    return retClass;
                }

                retClass.DialogResult = DialogResult.Cancel;
                return retClass;
            }
        }

        public override void Populate(System.Windows.Forms.ListView lv, BaseParamFunc function, EconomyExportBase eeb)
        {
            // This adds nothing to the base behaviour and only passes the call on.
            base.Populate(lv, function, eeb);
        }
    }


    public class TaxCode : BaseParamFunc
    {
        public TaxCode()
            : base()
        {
            this.Usability = 4;
            this.Enumerated = false;
            this.Identifier = "";
        }

        public override string Name
        {
            get { return "TaxCode"; }
        }

        public override string Description
        {
            get { return "Resolves the TaxCode specified in HotelSetup. TaxCode is dependant of a single input formated like: \"[Accounts.VATValueNumber]\". Valid inputs are 0 to 5"; }
        }

        public override object Execute(string parameters)
        {
            FieldClass itemField = EconomyExportWriter.CurrentProcessingFieldClass;

            if (itemField != null)
            {
                // There are six codes, for VAT value numbers 0 to 5. If one setup read throws, the
                // later entries stay null and then yield an empty string.
                String[] vatValue = new String[6];

                try
                {
                    // All six setup keys are read again on every call, once for each processed
                    // line that uses this function.
                    vatValue[0] = HotelSetupClass.GetKeyValueAsString("VatValueCode0");
                    vatValue[1] = HotelSetupClass.GetKeyValueAsString("VatValueCode1");
                    vatValue[2] = HotelSetupClass.GetKeyValueAsString("VatValueCode2");
                    vatValue[3] = HotelSetupClass.GetKeyValueAsString("VatValueCode3");
                    vatValue[4] = HotelSetupClass.GetKeyValueAsString("VatValueCode4");
                    vatValue[5] = HotelSetupClass.GetKeyValueAsString("VatValueCode5");
                }
                catch
                {
                }

                // The field's output must be an integer from 0 to 5. Anything outside that range
                // throws IndexOutOfRange, and non-numeric text throws FormatException.
                int valueIndex = System.Convert.ToInt32(itemField.TempOutputValue.ToString());
                if (vatValue[valueIndex] == null) return "";

                // For example, a field output of "3" returns the setup value stored under
                // VatValueCode3.
                return vatValue[valueIndex];
            }

            return "00";
        }
    }


    public class ABS : BaseParamFunc
    {
        public ABS()
            : base()
        {
            this.Usability = 4;
            this.Enumerated = false;
            this.Identifier = "";
        }

        public override string Name
        {
            get { return "ABS"; }
        }

        public override string Description
        {
            get { return "Returnes the absolute value from the field result. Only works for decimal and double types."; }
        }

        public override object Execute(string parameters)
        {
            // The value comes from the current field's output, not from its sum.
            FieldClass itemField = EconomyExportWriter.CurrentProcessingFieldClass;

            if (itemField != null)
            {
                // Only Decimal and Double fields are handled. Currency and other types return
                // "00".
                if (itemField.FieldType == DbType.Decimal)
                {
                    // TempOutputValue is converted with Convert, so null becomes 0 and non-numeric
                    // text throws. For example, -12.5 gives 12.5, returned as a boxed decimal.
                    return Math.Abs(System.Convert.ToDecimal(itemField.TempOutputValue));
                }
                else if (itemField.FieldType == DbType.Double)
                {
                    // Double fields return a boxed double, so the result keeps the numeric type of
                    // the field.
                    return Math.Abs(System.Convert.ToDouble(itemField.TempOutputValue));
                }
            }

            return "00";
        }
    }

    /// <summary>
    /// Returns the separator of the thread's culture, for example "," under a culture that writes
    /// decimals with a comma and "." under the invariant culture.
    /// </summary>
    public class DecimalSeparator : BaseParamFunc
    {
        public DecimalSeparator()
            : base()
        {
            this.Usability = 7;
        }

        public override string Name
        {
            get { return "DecimalSeparator"; }
        }

        public override string Description
        {
            get { return "Retrieves the Number Decimal Separator specified in selected culture info."; }
        }

        public override object Execute(string parameters)
        {
            // This follows the current thread's culture at run time, not a fixed separator.
            return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }
    }

    public class HotelSetupValue : BaseParamFunc
    {
        public HotelSetupValue()
            : base()
        {
            this.Usability = 7;
        }

        public override string Name
        {
            get { return "HotelSetupValue(SearchKey = abcdefg)"; }
        }

        public override string Description
        {
            get { return "Returns the HotelSetup KeyValue from specified SearchKey."; }
        }

        public override object Execute(string parameters)
        {
            // Only the first argument is examined, and its identifier must be "searchkey" in any
            // case.
            ParameterArray = CreateParameterArray(parameters);

            if (ParameterArray != null)
            {
                // SearchKey must be the first argument. A null setup value gives "00", but an
                // empty string is returned as it is.
                if (ParameterArray[0].Identifier.ToLower() == "searchkey")
                {
                    // The key is passed exactly as written in the argument, without any change of
                    // case.
                    string hsValue = HotelSetupClass.GetKeyValueAsString(ParameterArray[0].Value);

                    if (hsValue != null)
                    {
                        return hsValue;
                    }
                }
            }

            return "00";
        }
    }

    /// <summary>
    /// Unlike the other functions, this is a static class that does not derive from BaseParamFunc.
    /// Its name, description and parameter values are kept in public static fields that any code
    /// can reassign.
    /// </summary>
    public static class OreRoundOff
    {
        public static string Name = "{OreRoundOff( FieldOutputName, AccountNumber )";
        public static string Description = "Rounds off the specified field by 2 digits and place the remaining value in the specified account.";
        public static string ParamAccountNumber = "";
        public static string ParamFieldOutputName = "";

        public static string SelectFuntion()
        {
            Form form = new Form();
            return "";
        }

        public static string OreRoundOffFunc()
        {
            return "'122345345235353523452345234wiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiii'";
        }

    }

}
