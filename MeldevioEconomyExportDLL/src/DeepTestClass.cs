/*
 * Runs an exhaustive check of an export group: it counts the distinct condition names held by
 * field controls whose selected argument is a ControlByControl_FieldFunctionHolder and by enabled
 * global joins, then runs one test for each on/off combination of those conditions. RunDeepTestNew
 * drives the loop and raises progress events. For each combination index, a DeepTestExportClass
 * copies the group, flips the matching conditions according to the index bits, executes any
 * PreSQL, runs the composed SQL against the database and checks field types and functions. After
 * the loop a union check runs, and the owner is marked as deep-scanned only if nothing threw. Each
 * failure surfaces as a DeepTestClassException whose type and info array describe what failed, and
 * the static fields mFcc and mBinareTestValue pass state from the driver into the nested test
 * class.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

#endregion

namespace Meldevio.Economy.ExportDLL
{
    public static class DeepTestClass
    {
        /// <summary>
        /// Combination index of the test being prepared. Each DeepTestExportClass constructor
        /// overwrites it and BuildConditionList reads it, so an instance must be built immediately
        /// before its own RunTest, as the loop in RunDeepTestNew does.
        /// </summary>
        private static int mBinareTestValue;
        /// <summary>
        /// Group under test. RunDeepTestNew sets it before the loop, and both RunUnionTest methods
        /// read it. It keeps its last value after a run ends.
        /// </summary>
        private static FieldCollectionClass mFcc;

        /// <summary>
        /// Counts distinct condition names: the Argument1 of each field control whose selected
        /// Argument2 entry is a ControlByControl_FieldFunctionHolder, plus the Argument1 of each
        /// enabled global join. A name shared by several controls or joins counts once, because
        /// they are toggled together; for example, two controls named A and one join named B give
        /// 2.
        /// </summary>
        private static int GetDeepTestExportListCount(FieldCollectionClass fcc)
        {
            var allConditionNames = new List<string>();
            foreach (var field in fcc.Get_PotentialExportedFieldsToList(false))
            {
                foreach (ControlFieldByHSClass control in field.ControlByCollection)
                {
                    // Argument2_Value is used as an index into Argument2Collection to find the
                    // selected argument; only function-holder selections count toward the total.
                    if (control.Argument2Collection[(int)control.Argument2_Value] is ControlByControl_FieldFunctionHolder)
                    {
                        allConditionNames.Add((string)control.Argument1_Value);
                    }
                }
            }

            foreach (var join in fcc.GlobalSQL.GlobalJoins)
            {
                if (join.ConditionEnabled_Value)
                {
                    allConditionNames.Add((string)join.Argument1_Value);
                }
            }

            var noDupes = allConditionNames.Distinct();

            return noDupes == null ? 0 : noDupes.Count();
        }


        /// <summary>
        /// Raised with a null sender: once with Started true and Count 0 before the loop, once per
        /// combination with Progress running from 1 to Count, and once with Started false when the
        /// run ends, whether it succeeded or threw.
        /// </summary>
        public static event DeepTestEventHandler DeepTestEvent;
        /// <summary>
        /// Raised before testing with the number of combinations; a handler that sets Perform to
        /// false cancels the run.
        /// </summary>
        public static event DeepTestPerformEventHandler DeepTestPerformEvent;

        /// <summary>
        /// Verifies the group under test in Verify mode when it has a positive union link number. A
        /// failure is rewrapped as a Union-type exception whose info array holds the message and
        /// the resolved Normal-mode SQL for display.
        /// </summary>
        private static void RunUnionTest()
        {
            try
            {
                using (var dBConn = new SqlConnection(ConnectionInfoClass.ConnectionString))
                {
                    dBConn.Open();
                    // With a link number of zero or less, no SQL is run.
                    if(mFcc.UnionLinkNumber > 0)
                    {
                        DeepTestExportClass.CheckAndRunSQL(mFcc, SQLComposerClass.ComposeType.Verify);
                    }
                }
            }
            catch (Exception e)
            {
                string exMessage = e.Message;
                // SQL Server errors get a formatted message; other exceptions keep their plain
                // Message.
                if(e is SqlException)
                {
                    exMessage = ExceptionUtil.FormatSqlExeptionMessage((SqlException)e);
                }

                throw new DeepTestClassException(string.Format("Union SQL error. {0}", exMessage), DeepTestClassException.ExceptionTypes.Union,
                    new object[] {string.Format("Union SQL error. {0}", exMessage), StringFuncResolver.ResolveFunction(SQLComposerClass.ComposeSQL(mFcc, SQLComposerClass.ComposeType.Normal), true, false)});
            }
        }

        public static void RunDeepTestNew(FieldCollectionClass fcc)
        {
            // One test per on/off combination: n distinct conditions give 2^n indices, so 3
            // conditions give 8 tests numbered 0 to 7. With 31 or more conditions, Math.Pow yields
            // a value above int.MaxValue and Convert.ToInt32 throws OverflowException before any
            // event is raised.
            int antalTest = Convert.ToInt32(Math.Pow(2, GetDeepTestExportListCount(fcc)));

            if (DeepTestPerformEvent != null)
            {
                var args = new DeepTestPerformArgs();
                args.Count = antalTest;
                args.Perform = true;
                DeepTestPerformEvent(null, args);

                // When cancelled, the owner records that a deep scan was asked for, but
                // ScanTypePerformed is left untouched and no progress events are raised.
                if (!args.Perform)
                {
                    fcc.EconomyExportBaseOwner.DeepScanAsked = true;
                    return;
                }
            }


            if (DeepTestEvent != null)
            {
                DeepTestEvent(null, new DeepTestArgs() {Count = 0, Progress = 0, Started = true});
            }

            try
            {
                mFcc = fcc;
                // Reset first so that a test throwing partway leaves the owner marked as not
                // scanned; only a run that gets past the union check reaches the Deep assignment.
                fcc.EconomyExportBaseOwner.ScanTypePerformed = ScanType.None;

                //First - do the loop tests
                for (int i = 0; i < antalTest; i++)
                {
                    //Fire delegate event

                    if (DeepTestEvent != null)
                    {
                        DeepTestEvent(null, new DeepTestArgs() {Count = antalTest, Progress = i + 1, Started = true});
                    }

                    // Each index builds a fresh copy of the group. The constructor stores i in
                    // mBinareTestValue, which RunTest then uses to pick the conditions to flip.
                    // The first failing combination throws and ends the whole run.
                    DeepTestExportClass deepTestExportClass = new DeepTestExportClass(fcc, i);
                    deepTestExportClass.RunTest();
                }

                // Runs once after all combinations, on the group itself rather than on a
                // per-combination copy.
                RunUnionTest();

                fcc.EconomyExportBaseOwner.ScanTypePerformed = ScanType.Deep;
                fcc.EconomyExportBaseOwner.DeepScanAsked = true;
            }
            finally
            {
                //Fire delegate event
                if (DeepTestEvent != null)
                {
                    DeepTestEvent(null, new DeepTestArgs() {Count = 0, Progress = 0, Started = false});
                }
            }
        }

        #region Dominosplitter

        /// <summary>
        /// Returns null when domino splitting is off or when the resolved SQL of any group uses the
        /// DominoHotelNumberListEnum function. Otherwise it returns a warning text saying that
        /// nothing in the template tells the hotels apart.
        /// </summary>
        public static string TestDominoSplitterCondition(EconomyExportBase eeb)
        {
            if (eeb.SplitDominoExportFiles)
            {
                // now test for right use of domino functions

                //loop through all fields in template
                bool foundCorrectUse = false;

                foreach (FieldCollectionClass fcc in eeb.FieldCollections)
                {
                    // Functions are resolved from the Normal-mode SQL so their objects can be
                    // inspected; the search stops at the first group that contains the domino
                    // function.
                    var result = StringFuncResolver.ResolveFunction(SQLComposerClass.ComposeSQL(fcc, SQLComposerClass.ComposeType.Normal), true, false);
                    for (int i = 0; i < result.FunctionObjects.Length; i++)
                    {
                        if (result.FunctionObjects[i] is DominoHotelNumberListEnum)
                        {
                            foundCorrectUse = true;
                            break;
                        }
                    }

                    if (foundCorrectUse)
                    {
                        break;
                    }
                }

                if (!foundCorrectUse)
                {
                    return "User interface setting: 'Split domino export files' is set to true.\r\nThis means that ouput files from the export will be stored in folders representing each hotel.\r\nHowever there is nothing in this template to distinguish the hotels. Consider using {DominoHotelNumberListEnum} function to get the current processed hotel number.";
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// One combination test: a working copy of a group whose conditions are grouped by name, so
        /// that bit n of the combination index controls every control and join in group n.
        /// </summary>
        private class DeepTestExportClass
        {
            /// <summary>
            /// Condition groups in order of first appearance, field controls first and enabled
            /// joins after; list position n matches bit n of mBinareTestValue.
            /// </summary>
            public List<Compare_ValueClass> Compare_ValueClassList = new List<Compare_ValueClass>();

            private FieldCollectionClass mFieldCollection = new FieldCollectionClass(null);
            private int mGroupIndex = -1;

            /// <summary>
            /// Fields and joins come in as Clone results, and the where, group-by and order-by
            /// arrays as new arrays filled by CopyTo. BuildConditionList therefore flips
            /// Compare_Value on the objects in this copy's lists, not on the entries of fcc's own
            /// lists.
            /// </summary>
            public DeepTestExportClass(FieldCollectionClass fcc, int binareTestValue)
            {
                mFieldCollection = new FieldCollectionClass(fcc.EconomyExportBaseOwner);

                // Writes the shared static field that BuildConditionList reads later.
                mBinareTestValue = binareTestValue;
                mGroupIndex = fcc.EconomyExportBaseOwner.GetFieldCollectionIndex(fcc);

                foreach (FieldClass fc in fcc.List)
                {
                    mFieldCollection.List.Add(fc.Clone(fcc));
                }

                mFieldCollection.FieldCollectionName = fcc.FieldCollectionName;
                mFieldCollection.UnionLinkNumber = fcc.UnionLinkNumber;

                foreach (GlobalJoins gj in fcc.GlobalSQL.GlobalJoins)
                {
                    mFieldCollection.GlobalSQL.GlobalJoins.Add(gj.Clone());
                }

                // The arrays are allocated at the source lengths so the CopyTo calls below fit
                // exactly.
                mFieldCollection.GlobalSQL.GlobalWhereClause = new string[fcc.GlobalSQL.GlobalWhereClause.Length];
                mFieldCollection.GlobalSQL.GlobalGroupByClause = new string[fcc.GlobalSQL.GlobalGroupByClause.Length];
                mFieldCollection.GlobalSQL.GlobalOrderByClause = new string[fcc.GlobalSQL.GlobalOrderByClause.Length];

                mFieldCollection.GlobalSQL.BaseTable = fcc.GlobalSQL.BaseTable;
                mFieldCollection.GlobalSQL.GlobalPreSQL = String.Copy(fcc.GlobalSQL.GlobalPreSQL);
                mFieldCollection.GlobalSQL.UseGlobalJoinsType = fcc.GlobalSQL.UseGlobalJoinsType;

                fcc.GlobalSQL.GlobalWhereClause.CopyTo(mFieldCollection.GlobalSQL.GlobalWhereClause, 0);
                fcc.GlobalSQL.GlobalGroupByClause.CopyTo(mFieldCollection.GlobalSQL.GlobalGroupByClause, 0);
                fcc.GlobalSQL.GlobalOrderByClause.CopyTo(mFieldCollection.GlobalSQL.GlobalOrderByClause, 0);

                foreach (FieldClass fc in mFieldCollection.List)
                {
                    foreach (ControlFieldByHSClass cfb in fc.ControlByCollection)
                    {
                        if (cfb.Argument2Collection[(int)cfb.Argument2_Value] is ControlByControl_FieldFunctionHolder)
                        {
                            // Looks up an existing group by name. New entries are added only when
                            // no match is found, so the list holds at most one entry per name and
                            // SingleOrDefault never meets duplicates. When several fields share a
                            // name, Field ends up as the last one scanned.
                            var compareValueClass = Compare_ValueClassList.SingleOrDefault(compare_ValueClass => compare_ValueClass.Argument1 == (string)cfb.Argument1_Value);
                            if (compareValueClass != null)
                            {
                                compareValueClass.Field = fc;
                                compareValueClass.Control_Objects.Add(cfb);
                            }
                            else
                            {
                                Compare_ValueClass nCompVC = new Compare_ValueClass();
                                nCompVC.Argument1 = (string)cfb.Argument1_Value;
                                nCompVC.Field = fc;
                                nCompVC.Control_Objects.Add(cfb);
                                Compare_ValueClassList.Add(nCompVC);
                            }
                        }
                    }
                }

                foreach (GlobalJoins gj in mFieldCollection.GlobalSQL.GlobalJoins)
                {
                    if (gj.ConditionEnabled_Value)
                    {
                        // An enabled join goes into the group of a field condition with the same
                        // name. Otherwise it starts a group with no Field, which
                        // BuildConditionList leaves out of its field text.
                        var compareValueClass = Compare_ValueClassList.SingleOrDefault(compare_ValueClass => compare_ValueClass.Argument1 == (string)gj.Argument1_Value);
                        if (compareValueClass != null)
                        {
                            compareValueClass.Control_Objects.Add(gj);
                        }
                        else
                        {
                            Compare_ValueClass nCompVC = new Compare_ValueClass();
                            nCompVC.Argument1 = (string)gj.Argument1_Value;
                            nCompVC.Field = null;
                            nCompVC.Control_Objects.Add(gj);
                            Compare_ValueClassList.Add(nCompVC);
                        }
                    }
                }
            }

            /// <summary>
            /// Applies the current combination and returns a readable description of it: a line for
            /// every enabled join, followed by each field group's first control. The text is built
            /// after toggling, so it shows the state that the SQL run will use.
            /// </summary>
            private string BuildConditionList()
            {
                string comp_eq_list = "";
                string retString = "";
                for (int n = 0; n < Compare_ValueClassList.Count; n++)
                {
                    for (int i = 0; i < Compare_ValueClassList[n].Control_Objects.Count; i++)
                    {
                        // Bit n of the combination index decides group n; for example, index 5
                        // (binary 101) flips groups 0 and 2 and leaves group 1 as it was.
                        int testVal = Convert.ToInt32(Math.Pow(2, n));
                        int test = Convert.ToInt32((mBinareTestValue & testVal) == testVal);
                        object controlObj = Compare_ValueClassList[n].Control_Objects[i];

                        if (controlObj is ControlFieldByHSClass)
                        {
                            // Net effect: a clear bit keeps Compare_Value and a set bit swaps 0
                            // and 1; values other than 0 and 1 are left unchanged.
                            if (((int)((ControlFieldByHSClass) controlObj).Compare_Value == 0) && (test == 0))
                            {
                                ((ControlFieldByHSClass) controlObj).Compare_Value = 0;
                            }
                            else if (((int)((ControlFieldByHSClass) controlObj).Compare_Value == 1) && (test == 0))
                            {
                                ((ControlFieldByHSClass) controlObj).Compare_Value = 1;
                            }
                            else if (((int)((ControlFieldByHSClass) controlObj).Compare_Value == 0) && (test == 1))
                            {
                                ((ControlFieldByHSClass) controlObj).Compare_Value = 1;
                            }
                            else if (((int)((ControlFieldByHSClass) controlObj).Compare_Value == 1) && (test == 1))
                            {
                                ((ControlFieldByHSClass) controlObj).Compare_Value = 0;
                            }
                            comp_eq_list += ((ControlFieldByHSClass) controlObj).Compare_Value.ToString();
                            continue;
                        }

                        if (controlObj is GlobalJoins)
                        {
                            if (((int)((GlobalJoins) controlObj).Compare_Value == 0) && (test == 0))
                            {
                                ((GlobalJoins) controlObj).Compare_Value = 0;
                            }
                            else if (((int)((GlobalJoins) controlObj).Compare_Value == 1) && (test == 0))
                            {
                                ((GlobalJoins) controlObj).Compare_Value = 1;
                            }
                            else if (((int)((GlobalJoins) controlObj).Compare_Value == 0) && (test == 1))
                            {
                                ((GlobalJoins) controlObj).Compare_Value = 1;
                            }
                            else if (((int)((GlobalJoins) controlObj).Compare_Value == 1) && (test == 1))
                            {
                                ((GlobalJoins) controlObj).Compare_Value = 0;
                            }
                            comp_eq_list += ((GlobalJoins) controlObj).Compare_Value.ToString();
                            continue;
                        }
                    }

                    // Only groups that own a field are described. Field controls were grouped
                    // before joins, so the first control object of such a group is a
                    // ControlFieldByHSClass and the as-cast yields a value.
                    if (Compare_ValueClassList[n].Field != null && Compare_ValueClassList[n].Control_Objects.Count > 0)
                    {
                        retString += "Field: " + Compare_ValueClassList[n].Field.OutputName + " - Condition: " + (Compare_ValueClassList[n].Control_Objects[0] as ControlFieldByHSClass).ComposeText() + "\n";
                    }
                }

                comp_eq_list += "\n";
                
                string retStringJoin = "";
                foreach (GlobalJoins gj in mFieldCollection.GlobalSQL.GlobalJoins)
                {
                    if (gj.ConditionEnabled_Value)
                    {
                        retStringJoin += "Join: " + gj.Condition1_Value + "- Condition: " + gj.ComposeText() + "\n";
                    }
                }
                
                // Join lines come first, then field lines, each ending in a newline.
                retString = retStringJoin + retString;

                return retString;
            }

            /// <summary>
            /// Compares the type each formatted, exported field actually returns with its
            /// configured FieldType, storing the returned type in TempFieldType. Mismatches are
            /// collected and thrown together as one FieldTypeMismatch exception with null info. A
            /// column missing from the reader makes GetOrdinal throw IndexOutOfRangeException.
            /// </summary>
            private static void CheckFieldTypes(SqlDataReader sqlReader, FieldCollectionClass fcc)
            {
                string invalidFields = "";

                foreach (FieldClass field in fcc.List)
                {
                    if (field.IsFieldCurrentlyExported() && field.FieldFormat != "")
                    {
                        field.TempFieldType = SQLComposerClass.GetColumnType(sqlReader.GetOrdinal(field.OutputName), sqlReader);

                        if (field.FieldType.ToString() != field.TempFieldType)
                        {
                            invalidFields += string.Format("Field: '{0}' is of field type: '{1}' and is set to field type: '{2}'.\n", field.OutputName, field.TempFieldType, field.FieldType);
                        }
                    }
                }

                if (invalidFields != "")
                {
                    throw new DeepTestClassException(string.Format("Field type mismatch detected on fields that are formatted.\n\nFollowing field returned from database, has different field types than set for the fields.\n{0}\nThis will affect the formatting of the fields in the output. Consider setting the right type of the fields in order to prevent formatting errors.", invalidFields), DeepTestClassException.ExceptionTypes.FieldTypeMismatch, null);
                }
            }

            /// <summary>
            /// Composes the SQL for the given mode, resolves its functions and runs it, reading at
            /// most the first row before checking field types. An empty resolved statement is
            /// skipped without touching the database. The reader is closed before the connection in
            /// all cases.
            /// </summary>
            public static void CheckAndRunSQL(FieldCollectionClass fcc, SQLComposerClass.ComposeType composeType)
            {
                //run sql to check
                string sql = StringFuncResolver.ResolveFunction(SQLComposerClass.ComposeSQL(fcc, composeType), true, false).ResolvedText;
                if(sql == "")
                {
                    return;
                }
                SqlConnection dBConn = new SqlConnection(ConnectionInfoClass.ConnectionString);
                SqlDataReader sqlReader = null;
                try
                {
                    dBConn.Open();
                    SqlCommand dBComm = new SqlCommand(sql, dBConn);
                    sqlReader = dBComm.ExecuteReader();
                    //read 
                    sqlReader.Read();
                    CheckFieldTypes(sqlReader, fcc);
                }
                finally
                {
                    if (sqlReader != null)
                    {
                        sqlReader.Close();
                    }
                    dBConn.Close();
                }
            }

            /// <summary>
            /// Runs this combination's SQL in VerifyAndIgnoreUnionGroups mode and turns failures
            /// into typed exceptions.
            /// </summary>
            private void RunGeneralTest()
            {
                string failCondition = "";
                try
                {
                    
                    // Built before the SQL runs so the error text can name the failing
                    // combination; if this call itself throws, failCondition stays empty and the
                    // plain SQL message is used.
                    failCondition = BuildConditionList();
                    CheckAndRunSQL(mFieldCollection, SQLComposerClass.ComposeType.VerifyAndIgnoreUnionGroups);
                }
                catch (DeepTestClassException dtce)
                {
                    // Exceptions that are already typed, such as a field type mismatch, pass
                    // through unchanged. Everything else becomes a Condition exception whose info
                    // holds the display text and the resolved Normal-mode SQL.
                    throw dtce;
                }
                catch (Exception e)
                {
                    string exMessage = e.Message;
                    if(e is SqlException)
                    {
                        exMessage = ExceptionUtil.FormatSqlExeptionMessage((SqlException)e);
                    }

                    if (failCondition != "")
                    {
                        throw new DeepTestClassException(exMessage, DeepTestClassException.ExceptionTypes.Condition,
                                                         new object[]
                                                             {
                                                                 string.Format("The following combination of condition that are controlled by HotelSetup or Userinterface settings will fail in Group: '{0}':\n\n{1}\nError: {2}", mFieldCollection.FieldCollectionName, failCondition, exMessage),
                                                                 StringFuncResolver.ResolveFunction(SQLComposerClass.ComposeSQL(mFieldCollection, SQLComposerClass.ComposeType.Normal), true, false)
                                                             });
                    }
                    else
                    {
                        throw new DeepTestClassException(exMessage, DeepTestClassException.ExceptionTypes.Condition,
                                                         new object[]
                                                             {
                                                                 string.Format("The following SQL statement will fail in Group: '{0}':\nError: {1}", mFieldCollection.FieldCollectionName, exMessage),
                                                                 StringFuncResolver.ResolveFunction(SQLComposerClass.ComposeSQL(mFieldCollection, SQLComposerClass.ComposeType.Normal), true, false)
                                                             });
                    }
                }
            }

            /// <summary>
            /// Checks the function conditions in the resolved Normal-mode SQL. On failure the info
            /// array holds the message and the resolver result, which stays null if resolving
            /// itself threw.
            /// </summary>
            private void RunFunctionTest()
            {
                object[] functionOutput = new object[2];
                StringFuncResolverResult resolveFunction = null;
                try
                {
                    resolveFunction = StringFuncResolver.ResolveFunction(SQLComposerClass.ComposeSQL(mFieldCollection, SQLComposerClass.ComposeType.Normal), true, false);
                    StringFuncResolver.TestFunctionConditions(resolveFunction.RawText, mFieldCollection);
                }
                catch (Exception e)
                {
                    functionOutput[0] = String.Format("Function will fail in Group '{0}':\nError: {1}", mFieldCollection.FieldCollectionName, e.Message);
                    functionOutput[1] = resolveFunction;
                    throw new DeepTestClassException(e.Message, DeepTestClassException.ExceptionTypes.Function, functionOutput);
                }
            }

            /// <summary>
            /// Executes the group's global PreSQL, then the PreSQL of every field used in the SQL,
            /// and throws if any statement yields a row. The statements really run against the
            /// database, so their side effects take place during the test. Every failure becomes a
            /// GeneralError exception with null in its second info slot.
            /// </summary>
            private void RunPreSQLTest()
            {
                try
                {
                    using (SqlConnection dBConn = new SqlConnection(ConnectionInfoClass.ConnectionString))
                    {
                        dBConn.Open();

                        string res = StringFuncResolver.ResolveFunction(mFieldCollection.GlobalSQL.GlobalPreSQL, true, false).ResolvedText;
                        if (res != "")
                        {
                            // Only a returned row counts: IsResultSetReturned reports false both
                            // for an empty result set and for a statement that throws, so a
                            // failing PreSQL is not reported here.
                            if (IsResultSetReturned(dBConn, res))
                            {
                                throw new Exception(string.Format("Global PreSQL in group: '{0}' returns a result set. This is not allowed and will corrupt the output of export.", mFieldCollection.FieldCollectionName));
                            }
                        }

                        for (int i = 0; i < mFieldCollection.List.Count; i++)
                        {
                            if (SQLComposerClass.IsFieldUsedInSQL(mFieldCollection.List[i]))
                            {
                                if (mFieldCollection.List[i].PreSQL != "")
                                {
                                    res = StringFuncResolver.ResolveFunction(mFieldCollection.List[i].PreSQL, true, false).ResolvedText;
                                    if (res != "")
                                    {
                                        if (IsResultSetReturned(dBConn, res))
                                        {
                                            throw new Exception(string.Format("PreSQL in group: '{0}' for field: '{1}' returns a result set. This is not allowed and will corrupt the output of export.", mFieldCollection.FieldCollectionName, mFieldCollection.List[i].OutputName));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new DeepTestClassException(e.Message, DeepTestClassException.ExceptionTypes.GeneralError, new object[] {string.Format("PreSQL error. {0}", e.Message), null});
                }
            }

            /// <summary>
            /// Walks union link numbers 1, 2, 3 and so on across all groups of the owner, verifying
            /// the first group found with each number, and stops at the first number that no group
            /// has; for example, links 1, 2 and 4 check 1 and 2 only. Failures become SQL
            /// exceptions carrying the resolved SQL of the failing group.
            /// </summary>
            private void RunUnionTest()
            {
                StringFuncResolverResult resolveFunction = null;

                try
                {
                    using (SqlConnection dBConn = new SqlConnection(ConnectionInfoClass.ConnectionString))
                    {
                        dBConn.Open();

                        int currentLink = 1;
                        while (true)
                        {
                            bool doContinue = false;

                            //loop thru fields
                            for (int j = 0; j < DeepTestClass.mFcc.EconomyExportBaseOwner.FieldCollections.Count; j++)
                            {
                                if (DeepTestClass.mFcc.EconomyExportBaseOwner.FieldCollections[j].UnionLinkNumber == currentLink)
                                {
                                    try
                                    {
                                        CheckAndRunSQL(DeepTestClass.mFcc.EconomyExportBaseOwner.FieldCollections[j], SQLComposerClass.ComposeType.Verify);
                                        doContinue = true; //do continue to next union link
                                        break; //break out of for loop
                                    }
                                    catch (Exception e)
                                    {
                                        // Resolves the failing group's SQL for the outer handler
                                        // before rethrowing.
                                        resolveFunction = StringFuncResolver.ResolveFunction(SQLComposerClass.ComposeSQL(DeepTestClass.mFcc.EconomyExportBaseOwner.FieldCollections[j], SQLComposerClass.ComposeType.Normal), true, false);
                                        throw new Exception(e.Message);
                                    }
                                }
                            }

                            //if no sql found - do break
                            if (!doContinue)
                            {
                                break;
                            }

                            //move to next link
                            currentLink++;
                        }
                    }
                }
                catch (Exception e)
                {
                    object[] functionOutput = new object[2];
                    functionOutput[0] = String.Format("Union SQL error. {0}", e.Message);
                    functionOutput[1] = resolveFunction;
                    throw new DeepTestClassException((String) functionOutput[0], DeepTestClassException.ExceptionTypes.SQL, functionOutput);
                }
            }

            /// <summary>
            /// Executes sql on the open connection and reports whether it produced at least one
            /// row. The reader is disposed before returning so the connection can take the next
            /// command. Any exception is swallowed and reported as false.
            /// </summary>
            private static bool IsResultSetReturned(SqlConnection dbConnection, string sql)
            {
                try
                {
                    using (SqlCommand dBComm = new SqlCommand(sql, dbConnection))
                    {
                        using (SqlDataReader sqlReader = dBComm.ExecuteReader())
                        {
                            //Check if result is returned
                            return sqlReader.Read();
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Runs the PreSQL check, this combination's SQL and the function check, in that order;
            /// the first failure throws and skips the rest.
            /// </summary>
            public void RunTest()
            {
                RunPreSQLTest();
                RunGeneralTest();
                RunFunctionTest();
            }
        }

        //Compare class
        private class Compare_ValueClass
        {
            /// <summary>
            /// Condition name shared by every control object in this group.
            /// </summary>
            public string Argument1;
            /// <summary>
            /// Last field holding a control with this name, or null when the group came only from
            /// joins.
            /// </summary>
            public FieldClass Field;
            /// <summary>
            /// ControlFieldByHSClass and GlobalJoins objects whose Compare_Value is flipped
            /// together.
            /// </summary>
            public List<object> Control_Objects = new List<object>();
        }
    }

    /// <summary>
    /// Carries a category and an info array besides the message. As thrown by the deep test, the
    /// info is either null or two slots: display text, then a StringFuncResolverResult or null.
    /// </summary>
    public class DeepTestClassException : Exception
    {
        private ExceptionTypes mExceptionType;
        private object[] mExceptionInfo;

        /// <summary>
        /// Values are fixed explicitly. The deep test never throws GeneralWarning, throws Union
        /// only from the outer union check, and throws SQL only from the per-group union walk.
        /// </summary>
        public enum ExceptionTypes
        {
            GeneralError = 0,
            GeneralWarning = 1,
            SQL = 2,
            Condition = 3,
            FieldTypeMismatch = 4,
            Function = 5,
            Union = 6
        } ;

        public DeepTestClassException(string message, ExceptionTypes exceptionType, object[] exceptionInfo) : base(message)
        {
            mExceptionType = exceptionType;
            mExceptionInfo = exceptionInfo;
        }

        public ExceptionTypes ExceptionType
        {
            get { return mExceptionType; }
        }

        public object[] ExceptionInfo
        {
            get { return mExceptionInfo; }
        }
    }
}
