/*
 * Exports bookkeeping lines and invoices from XML files into an e-conomic agreement through an
 * Economic.Api session. Execute connects with the agreement number, user name and password from
 * the task-window items declared in UserInterfaceItems. It then runs CreateInvoices, which creates
 * each Invoice element as a manual debtor invoice at once. Next, ExtractBookkeepingData turns
 * Bookkeeping elements into cashbook entry data, which Execute posts in one array call before
 * disconnecting. Items are read back by their ID strings, so the IDs here and in the lookups must
 * match. In every element, the Map attribute (matched case-insensitively) chooses which field the
 * trimmed text fills, and elements without Map or with an unknown Map value are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Linq;
using Meldevio.Economy.ExportDLL;
using Economic.Api.Data;
using Economic.Api;


namespace Meldevio.Economy.Apps.E_conomic
{
    #region E-conomicAppMain
    /// <summary>
    /// Summary description for eConomicAppMain.
    /// </summary>
    public class E_conomicAppMain : AppsBaseClass
    {
        /// <summary>
        /// Returns a parameterclass for the task-window
        /// </summary>
        public override List<UserInterfaceItemClass> UserInterfaceItems
        {
            // Builds a new list on every read: five items, all in the "E-conomic app" group and
            // owned by the app. Their ID strings are the keys that Execute, ExtractBookkeepingData
            // and CreateInvoices pass to GetUserInterFaceCollectionItem to read the user's values.
            get
            {
                // The two cashbook names both default to "Daglig". The bookkeeping name is read by
                // ExtractBookkeepingData and the invoice name by CreateInvoices.
                List<UserInterfaceItemClass> Item = new List<UserInterfaceItemClass>
                {
                    new UserInterfaceItemClass
                    {
                        // Execute reads this value with Convert.ToInt32, so a non-numeric
                        // UserValue throws before any connection is tried.
                        Name = "Agreement Number", 
                        ID = "040A6E3D-EEF6-4987-A46A-C7E2D36F777D",
                        Type = UserInterfaceItemType.Int,
                        UserValue = "0",
                        DefaultValue = "0",
                        Group = "E-conomic app",
                        Enabled = true,
                        ItemOwner = UserInterfaceItemClass.ItemOwnerType.App
                    },
                    new UserInterfaceItemClass
                    {
                        Name = "User Name", 
                        ID = "33701C3C-98D7-4D01-A475-FE323E7F094E",
                        Type = UserInterfaceItemType.String,
                        UserValue = "",
                        DefaultValue ="",
                        Group = "E-conomic app",
                        Enabled = true,
                        ItemOwner = UserInterfaceItemClass.ItemOwnerType.App
                    },
                    new UserInterfaceItemClass
                    {
                        Name = "Password", 
                        ID = "336E5464-2624-4323-ACD8-0592D5941FFC",
                        Type = UserInterfaceItemType.Password,
                        UserValue = "",
                        DefaultValue ="",
                        Group = "E-conomic app",
                        Enabled = true,
                        ItemOwner = UserInterfaceItemClass.ItemOwnerType.App
                    },
                    new UserInterfaceItemClass
                    {
                        Name = "Cashbook bookkeeping name", 
                        ID = "BF664E73-B1C9-4B63-9762-255221846AB4",
                        Type = UserInterfaceItemType.String,
                        UserValue = "Daglig",
                        DefaultValue ="Daglig",
                        Group = "E-conomic app",
                        Enabled = true,
                        ItemOwner = UserInterfaceItemClass.ItemOwnerType.App
                    },
                    new UserInterfaceItemClass
                    {
                        Name = "Cashbook invoice name", 
                        ID = "BDAB9054-7C70-4C5A-9ED4-585DDEBFB60E",
                        Type = UserInterfaceItemType.String,
                        UserValue = "Daglig",
                        DefaultValue ="Daglig",
                        Group = "E-conomic app",
                        Enabled = true,
                        ItemOwner = UserInterfaceItemClass.ItemOwnerType.App
                    }
                };
                return Item;
            }
        }//func

        #region InvoicesBetweenOrLess-zero

        /// <summary>
        /// Gets a voucher number from the service by creating a throwaway Deposit entry in cbb
        /// against the first enterable account, with no amount. It reads the number the service
        /// assigned and then deletes the entry. It throws when the agreement has no enterable
        /// account. ExtractBookkeepingData calls it once per file that has Bookkeeping elements.
        /// </summary>
        private static int GetBookkeepingVoucherNumber(EconomicSession session, ICashBook cbb)
        {/*Dummy Booking to get NextFreeVoucherNumber */
            var ac = session.Account.GetAll();
            IAccount exampleAccount = null;
            // Takes the first account in GetAll order whose Type is Enterable; any other enterable
            // account is never tried.
            foreach (var account in ac)
                if (account.Type == Economic.Api.AccountType.Enterable)//The example must be called with an enterable account.
                {
                    exampleAccount = account;
                    break;
                }
            if (exampleAccount == null) { throw new Exception("An attempt was made to extract the latest Bookkeeping Voucher Number from E-conomic. However no enterable accounts where found for extracting this Voucher Number."); }

            // -1 is only a starting value: the try block either assigns the real number or the
            // catch throws.
            int voucherNumber = -1;
            try
            {
                var ce = session.CashBookEntry.Create(
                      Economic.Api.CashBookEntryType.Deposit, cbb, null, null, exampleAccount, null);//Amount == null so no financial transaction will occur on CashBook.
                voucherNumber = ce.VoucherNumber;
                // Deleting right after reading the number keeps the throwaway entry out of the
                // cashbook.
                ce.Delete();
            }
            catch
            {
                // Any failure from Create, VoucherNumber or Delete is replaced by this exception,
                // and the caught exception is not attached to it.
                throw new Exception("An attempt was made to extract the latest Bookkeeping Voucher Number from E-conomic. However no enterable accounts where found for extracting this Voucher Number.");
            }
            return voucherNumber;
        }//GetBookkeepingVoucherNumber

        /// <summary>
        /// Does the same as GetBookkeepingVoucherNumber with an Invoice entry for a debtor instead
        /// of a Deposit on an account. Exceptions from Create or Delete pass through unchanged
        /// here. ExtractInvoiceData calls it once, then numbers its invoices upward from the
        /// result.
        /// </summary>
        private static int GetInvoiceVoucherNumber(EconomicSession session, ICashBook cbb)
        {/*Dummy Booking to get NextFreeVoucherNumber */

            IDebtorGroup[] debtorGroups = session.DebtorGroup.GetAll();
            if (debtorGroups.Length == 0) { throw new Exception("An attempt was made to extract the latest Invoice Voucher Number from E-conomic. However no debtor groups are available in E-conomic."); }
            // Only the first debtor group is used, so debtors in other groups do not satisfy the
            // check below.
            IDebtorGroup dg = debtorGroups[0];
            IDebtor[] debtors = dg.GetDebtors();
            if (debtors.Length == 0) { throw new Exception("An attempt was made to extract the latest Invoice Voucher Number from E-conomic. However no debtors was found in E-conomic."); }
            IDebtor exampleDebtor = debtors[0];
            var ce = session.CashBookEntry.Create(
                      Economic.Api.CashBookEntryType.Invoice, cbb, exampleDebtor, null, null, null);//Amount == null so no financial transaction will occur on CashBook.
            int voucherNumber = ce.VoucherNumber;
            ce.Delete();
            return voucherNumber;
        }//GetInvoiceVoucherNumber

        #endregion

        #region FindEconomicEntity

        /// <summary>
        /// Turns a null lookup into an exception that names the number, so callers never receive a
        /// null account.
        /// </summary>
        IAccount FindAccount(EconomicSession s, int accountNumber)
        {
            var account = s.Account.FindByNumber(accountNumber);
            if (account == null) throw new Exception(string.Format("Account '{0}' where not found i E-conomic.", accountNumber));
            return account;
        }//func

        /// <summary>
        /// Same pattern as FindAccount: a VAT code with no VAT account throws instead of returning
        /// null.
        /// </summary>
        IVatAccount FindVatAccount(EconomicSession s, string vatCode)
        {
            var vatAccount = s.VatAccount.FindByVatCode(vatCode);
            if (vatAccount == null) throw new Exception(string.Format("Vat account due to Vat Code '{0}' where not found i E-conomic.", vatCode));
            return vatAccount;
        }//func

        /// <summary>
        /// Same pattern for departments. ExtractBookkeepingData relies on it to fail the run when
        /// even its fallback department 1 is missing.
        /// </summary>
        IDepartment FindDepartment(EconomicSession s, int departmentNumber)
        {
            var department = s.Department.FindByNumber(departmentNumber);
            if (department == null) throw new Exception(string.Format("Departmentnumber '{0}' where not found i E-conomic.", departmentNumber));
            return department;
        }//func

        /// <summary>
        /// Returns the debtor whose number matches customerNumber, looked up as a string. When
        /// there is none, it creates the debtor in the first debtor group with name "dummy" and
        /// VatZone.Abroad, marks it accessible, and fills contact fields from the Map elements in
        /// es. An existing debtor is returned as is and is never updated from the XML.
        /// </summary>
        IDebtor FindCustomer(EconomicSession s, int customerNumber, IEnumerable<XElement> es)
        {
            var customer = s.Debtor.FindByNumber(customerNumber.ToString());
            if (customer == null)
            {//Debtor not found in E-conomic -> creat new customer.

                IDebtorGroup[] debtorGroups = s.DebtorGroup.GetAll();
                if (debtorGroups.Length == 0) { throw new Exception("Meldevio attempted to register a new customer. But there are no debtor groups available in E-conomic for holding new customers."); }
                IDebtorGroup dg = debtorGroups[0];
                // "dummy" stays as the name when es has no element with Map "Name".
                customer = s.Debtor.Create(customerNumber.ToString(), dg, "dummy", VatZone.Abroad);
                customer.IsAccessible = true;

                XAttribute map;
                foreach (XElement el in es)
                {
                    map = el.Attribute("Map");
                    if (map != null)
                    {
                        // Lowercasing makes the Map match case-insensitive. For example,
                        // Map="PostalCode" and Map="POSTALCODE" both fill PostalCode, and the
                        // value " 8000 " is stored as "8000".
                        switch (map.Value.ToLower())
                        {
                            case "name": customer.Name = el.Value.Trim(); break;
                            case "address": customer.Address = el.Value.Trim(); break;
                            case "city": customer.City = el.Value.Trim(); break;
                            case "postalcode": customer.PostalCode = el.Value.Trim(); break;
                            case "telephoneandfaxnumber": customer.TelephoneAndFaxNumber = el.Value.Trim(); break;
                            case "email": customer.Email = el.Value.Trim(); break;
                            default:
                                break;
                        }//switch
                    }
                }//for-each element
            }//if
            return customer;
        }//func

        #endregion

        #region ExtractData

        /// <summary>
        /// Finds the bookkeeping cashbook named by the user's item. It then builds one Deposit
        /// entry data object for each top-level Bookkeeping element in each file, with every field
        /// set from the Map elements. The list is only built here; Execute posts it, so nothing
        /// reaches the service from this method except the voucher-number calls.
        /// </summary>
        private List<ICashBookEntryData> ExtractBookkeepingData(EconomyExportBase eeb, List<string> fileList, EconomicSession session)
        {
            var cashbookItem = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("BF664E73-B1C9-4B63-9762-255221846AB4");
            string name = cashbookItem.UserValue;

            ICashBook cbb = null;
            // A lookup exception is logged and leaves cbb null, so it ends in the same thrown
            // message as a lookup that returns null.
            try
            {
                cbb = session.CashBook.FindByName(name);
            }
            catch (Exception)
            {
                EventLog.WriteEntry("E-conomicLog", string.Format("Unable to find {0} '{1}' in E-conomic.", cashbookItem.Name, name), EventLogEntryType.Error);
            }
            if (cbb == null)
            {
                throw new Exception(string.Format("Unable to find {0} '{1}' in E-conomic.", cashbookItem.Name, name));
            }


            List<ICashBookEntryData> td = new List<ICashBookEntryData>();
            IEnumerable<XElement> b;
            // vn starts at 0, so the first file uses the service's number as it comes: Math.Max(n,
            // 1) is n for any number of 1 or more.
            int vn = 0;
            ICashBookEntryData cd;
            XAttribute map;
            // dNo is shared across lines, but the department case always assigns it before
            // FindDepartment reads it.
            int dNo = 0;
            foreach (String file in fileList)
            {
                try
                {
                    // Only direct children of the root named Bookkeeping are read; deeper elements
                    // with that name are ignored.
                    b = XElement.Load(file).Elements("Bookkeeping").Select(nodes => nodes);
                    // A file without Bookkeeping elements skips the voucher-number call, so it
                    // does not move vn.
                    if (b.Count() > 0)
                    {
                        // Every line of one file shares this single voucher number, so all lines
                        // of a file are posted as one voucher. Each file fetches its own number;
                        // the throwaway entry's number is free again once it is deleted, and the
                        // lines are posted only at the end, so a later file takes at least the
                        // number after the previous file's.
                        vn = Math.Max(GetBookkeepingVoucherNumber(session, cbb), vn + 1);
                        foreach (XElement ht in b)
                        {
                            // The entry starts with every optional field null; fields without a
                            // matching Map element keep what Create gave them.
                            cd = session.CashBookEntryData.Create(
                                     Economic.Api.CashBookEntryType.Deposit, cbb, null, null, null, null);
                            cd.VoucherNumber = vn;

                            foreach (XElement el in ht.Elements())
                            {
                                map = el.Attribute("Map");
                                if (map != null)
                                {
                                    switch (map.Value.ToLower())
                                    {
                                        // Dates in bookkeeping and invoice elements must be
                                        // exactly yyyyMMdd, for example 20240131; any other form
                                        // throws and fails the run before any line is posted.
                                        case "date": cd.Date = DateTime.ParseExact(el.Value.Trim(), "yyyyMMdd", null); break;
                                        // Convert.ToInt32 throws on a non-numeric account, and
                                        // FindAccount throws on an unknown one; either fails the
                                        // whole run.
                                        case "account": cd.Account = FindAccount(session, Convert.ToInt32(el.Value.Trim())); break;
                                        case "contraaccount": cd.ContraAccount = FindAccount(session, Convert.ToInt32(el.Value.Trim())); break;
                                        // Convert.ToDecimal(string) parses with the current
                                        // culture, so under a comma-decimal culture "12,50" gives
                                        // 12.50 while "12.50" does not.
                                        case "amount": cd.Amount = Convert.ToDecimal(el.Value.Trim()); break;
                                        // Unlike accounts, the currency lookup result is assigned
                                        // without a null check.
                                        case "currency": cd.Currency = session.Currency.FindByCode(el.Value.Trim()); break;
                                        case "text": cd.Text = el.Value.Trim(); break;
                                        case "vatcode": cd.VatAccount = FindVatAccount(session, el.Value.Trim()); break;
                                        // A department value that is not a number falls back to
                                        // department 1. If department 1 does not exist,
                                        // FindDepartment throws and the run fails.
                                        case "department": try { dNo = Convert.ToInt32(el.Value.Trim()); } catch (Exception) { dNo = 1; }
                                            cd.Department = FindDepartment(session, dNo); break;

                                        default:
                                            break;
                                    }//switch
                                }
                            }//foreach
                            // A line is added only after all its elements are processed, so a
                            // throw mid-line leaves the partly filled entry out.
                            td.Add(cd);
                        }//for-each tranaction
                    }//if
                }
                catch
                {//A file or line that cannot be read (unknown account, bad date or amount) fails the run: no line is posted.
                    throw;
                }
            }//for each file

            return td;
        }//func

        /// <summary>
        /// Creates one manual debtor invoice in the invoice cashbook for each top-level Invoice
        /// element in each file. Each invoice is created in the service at once, not collected for
        /// a batch. Values are gathered into locals first, then the debtor is found or created, the
        /// optional contra account is looked up, and the entry is created and filled.
        /// </summary>
        private void CreateInvoices(EconomyExportBase eeb, List<string> fileList, EconomicSession session)
        {
            // The term found or created in this method is not used afterwards.
            ITermOfPayment top = session.TermOfPayment.FindByName("DueDate").FirstOrDefault();
            // When missing, the term is created with a null third argument; ExtractInvoiceData
            // passes 30 instead.
            if (top == null) { top = session.TermOfPayment.Create("DueDate", TermOfPaymentType.CurrentMonth, null); }

            var cashbookItem = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("BDAB9054-7C70-4C5A-9ED4-585DDEBFB60E");
            var cashbookName = cashbookItem.UserValue;
            // b is reset by each invoice's Debtor element, and FindCustomer uses it to fill a new
            // debtor's contact fields.
            IEnumerable<XElement> b = null;
            foreach (var file in fileList)
            {
                try
                {
                    var d = XElement.Load(file).Elements("Invoice").Select(nodes => nodes);
                    foreach (var ht in d)
                    {
                        // Each invoice starts from these values, so an element it lacks keeps the
                        // default instead of the previous invoice's value.
                        DateTime date = System.DateTime.Today;
                        // Starts at 0, not null: an invoice without a DebtorInvoiceNumber element
                        // gets 0, while a blank element gives null.
                        int? debtorInvoiceNumber = 0;
                        int? debtorNumber = null;
                        int contraAccountNumber = 0;
                        decimal amount = 0.0M;
                        string currency = "";
                        string text = "";
                        // MinValue marks "no due date" and is tested before DueDate is set on the
                        // entry.
                        DateTime dDate = DateTime.MinValue;
                        foreach (var el in ht.Elements())
                        {
                            XAttribute map = el.Attribute("Map");
                            if (map != null)
                            {
                                switch (map.Value.ToLower())
                                {
                                    case "date":
                                        date = DateTime.ParseExact(el.Value.Trim(), "yyyyMMdd", null);
                                        break;
                                    case "debtorinvoicenumber":
                                        debtorInvoiceNumber = el.Value.Trim() == "" ? (int?)null : Convert.ToInt32(el.Value.Trim()); break;
                                    case "debtor":
                                        debtorNumber = el.Value.Trim() == "" ? (int?)null : Convert.ToInt32(el.Value.Trim());
                                        // Holds the current invoice's elements. debtorNumber is
                                        // non-null only when this case ran for this invoice, so
                                        // FindCustomer never sees another invoice's elements.
                                        b = ht.Elements();
                                        break;

                                    case "contraaccount":
                                        // A blank contra account gives 0, which skips the account
                                        // lookup below.
                                        contraAccountNumber = el.Value.Trim() == "" ? 0 : Convert.ToInt32(el.Value.Trim()); break;

                                    case "amount":
                                        // A missing Amount element leaves 0; a blank one throws in
                                        // Convert.ToDecimal and fails the run.
                                        amount = Convert.ToDecimal(el.Value.Trim()); break;

                                    case "currency":
                                        currency = el.Value.Trim();
                                        break;

                                    case "text":
                                        text = el.Value.Trim(); break;

                                    // DueDate uses day-month-year with dashes, unlike the yyyyMMdd
                                    // of Date. A blank value leaves dDate at MinValue without
                                    // logging.
                                    case "duedate":
                                        try
                                        {//only put a value on DueDate if exists. Else default Terms og payment will be used.
                                            if (el.Value.Trim() != String.Empty)
                                                dDate = DateTime.ParseExact(el.Value.Trim(), "dd-MM-yyyy", null);
                                        }
                                        catch (Exception ex)
                                        {
                                            dDate = DateTime.MinValue;
                                            // The log shows the invoice number read so far, so if
                                            // DueDate comes before DebtorInvoiceNumber in the
                                            // element order, it shows the starting 0.
                                            EventLog.WriteEntry("E-conomicLog", "DueDate Error on debtorInvoiceNumber: " + debtorInvoiceNumber.ToString() + ex.Message.ToString(), EventLogEntryType.Error);

                                        }

                                        break;
                                    default:
                                        break;
                                }//switch
                            }
                        }//for el  
                        // An invoice without a debtor (blank or missing element) cannot be booked.
                        if (debtorNumber == null) throw new Exception(string.Format("Invoice {0} has no debtor.", debtorInvoiceNumber));
                        // Convert.ToInt32 on a non-null int? returns its value; a new debtor is
                        // created here when the number is unknown.
                        IDebtor deb = FindCustomer(session, Convert.ToInt32(debtorNumber), b);
                        IAccount cont = null;
                        // A failed contra account lookup is logged but not thrown: cont stays null
                        // and the invoice is created without a contra account.
                        if (contraAccountNumber > 0)
                        {
                            try
                            {
                                cont = FindAccount(session, contraAccountNumber);
                            }
                            catch (Exception ex)
                            {
                                EventLog.WriteEntry("E-conomicLog", ex.Message.ToString(), EventLogEntryType.Error);
                            }
                        }
                        // The cashbook is looked up again for every invoice. If it is missing, the
                        // run fails, so no further invoices in this or any later file are created.
                        var cs = session.CashBook.FindByName(cashbookName);
                        if (cs == null)
                        {
                            EventLog.WriteEntry("E-conomicLog", "could not create Cashbook from name: " + cashbookName, EventLogEntryType.Error);
                            throw new Exception("could not create Cashbook from name: " + cashbookName);
                        }
                        // The entry exists in the service from this call on, and the assignments
                        // below change it.
                        var cde = session.CashBookEntry.CreateManualDebtorInvoice(cs, deb, cont);

                        if (dDate != DateTime.MinValue)
                            cde.DueDate = dDate;

                        // The null or number from the XML is written as it is, including the
                        // starting 0 when the element is absent.
                        cde.DebtorInvoiceNumber = debtorInvoiceNumber;
                        cde.Date = date;
                        cde.ContraAccount = cont;
                        cde.Amount = amount;
                        cde.Currency = session.Currency.FindByCode(currency);
                        cde.Text = text;

                    }//for-each loop elements
                }      //try
                catch
                {//An invoice that cannot be created fails the run; the invoices before it stay created.
                    throw;
                }
            }//for-each loop

        }


        #region Extract all-Invoices+Bookkeeping

        /// <summary>
        /// Builds Invoice entry data for each top-level Invoice element in each file, without
        /// posting it. Voucher numbers run upward across all files from the service's number: if
        /// GetInvoiceVoucherNumber returns 57, three invoices get 57, 58 and 59. Fields come from
        /// the Map elements as in ExtractBookkeepingData.
        /// </summary>
        private List<ICashBookEntryData> ExtractInvoiceData(EconomyExportBase eeb, List<string> fileList, EconomicSession session)
        {
            var cashbookItem = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("BDAB9054-7C70-4C5A-9ED4-585DDEBFB60E");
            cashbookItem.UserValue = "Daglig";
            var cashbookName = cashbookItem.UserValue;

            ICashBook cb = session.CashBook.FindByName(cashbookName);
            if (cb == null) throw new Exception(string.Format("Unable to find {0} '{1}' in E-conomic.", cashbookItem.Name, cashbookName));

            ITermOfPayment top = session.TermOfPayment.FindByName("DueDate").FirstOrDefault();
            // When missing, the term is created with 30 as its third argument.
            if (top == null) { top = session.TermOfPayment.Create("DueDate", TermOfPaymentType.CurrentMonth, 30); }

            int vn = GetInvoiceVoucherNumber(session, cb);
            List<ICashBookEntryData> td = new List<ICashBookEntryData>();
            foreach (String file in fileList)
            {
                IEnumerable<XElement> d = XElement.Load(file).Elements("Invoice").Select(nodes => nodes);
                foreach (XElement ht in d)
                {
                    ICashBookEntryData cd;
                    cd = session.CashBookEntryData.Create(
                             Economic.Api.CashBookEntryType.Invoice, cb, null, null, null, null);
                    cd.VoucherNumber = vn;
                    vn++;
                    foreach (XElement el in ht.Elements())
                    {
                        XAttribute map = el.Attribute("Map");
                        if (map != null)
                        {
                            switch (map.Value.ToLower())
                            {
                                case "date": cd.Date = DateTime.ParseExact(el.Value.Trim(), "yyyyMMdd", null); break;
                                case "debtorinvoicenumber": cd.DebtorInvoiceNumber = el.Value.Trim() == "" ? (int?)null : Convert.ToInt32(el.Value.Trim()); break;
                                case "debtor": cd.Debtor = FindCustomer(session, Convert.ToInt32(el.Value.Trim()), ht.Elements());
                                    // This changes the debtor record itself: every debtor named by
                                    // an invoice, found or new, gets the "DueDate" term.
                                    cd.Debtor.TermOfPayment = top;
                                    break;
                                case "contraaccount": cd.ContraAccount = FindAccount(session, Convert.ToInt32(el.Value.Trim())); break;
                                case "amount": cd.Amount = Convert.ToDecimal(el.Value.Trim()); break;
                                case "currency": cd.Currency = session.Currency.FindByCode(el.Value.Trim()); break;
                                case "text": cd.Text = el.Value.Trim(); break;
                                // A due date that is blank or not in dd-MM-yyyy form falls back to
                                // today instead of failing.
                                case "duedate": try { cd.DueDate = DateTime.ParseExact(el.Value.Trim(), "dd-MM-yyyy", null); } catch { cd.DueDate = DateTime.Today; } break;
                                default:
                                    break;
                            }//switch
                        }
                    }//for el
                    td.Add(cd);
                }//for-each loop
            }//for-each loop
            return td;
        }//func


        #endregion



        /// <summary>
        /// The executable method of the Two StandardBatchProcess
        /// </summary>
        /// <param name="eeb">An class pointer</param>
        /// <param name="fileList">A list of files found in pic.xml </param>
        public override void Execute(EconomyExportBase eeb, List<string> fileList)
        {
            // Every EventLog.WriteEntry in this class uses the "E-conomicLog" source, registered
            // under the "E-conomic" log when it does not exist yet.
            if (!EventLog.SourceExists("E-conomicLog"))
                EventLog.CreateEventSource("E-conomicLog", "E-conomic");

            EconomicSession session = new EconomicSession("Meldevio/8.1");
            // The agreement number is read first and logged before credentials are read or a
            // connection is tried.
            int agreementNumber = Convert.ToInt32(eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("040A6E3D-EEF6-4987-A46A-C7E2D36F777D").UserValue);
            EventLog.WriteEntry("E-conomicLog", "AgreementNumber: " + agreementNumber.ToString(), EventLogEntryType.Information);
            string name = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("33701C3C-98D7-4D01-A475-FE323E7F094E").UserValue;
            string password = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("336E5464-2624-4323-ACD8-0592D5941FFC").UserValue;

            string con;
            try
            {
                // Connect's returned string is kept in con.
                con = session.Connect(agreementNumber, name, password);
                EventLog.WriteEntry("E-conomicLog", "Connected OK", EventLogEntryType.Information);

            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("E-conomicLog", string.Format("Connecting to E-conomic failed with following error: {0}", ex.Message), EventLogEntryType.Error);
                // Only the message of the connect failure is passed on. The try/finally that
                // disconnects starts after this block, so Disconnect is not called when Connect
                // fails.
                throw new Exception(string.Format("Connecting to E-conomic failed with following error: {0}", ex.Message));
            }

            // Invoices are created before the bookkeeping lines are read. A failure in
            // CreateInvoices stops the run before any bookkeeping line is posted, and a
            // bookkeeping failure leaves the already created invoices in place.
            try
            {
                /*This creates Invoices with Session.Cashbookentry*/
                CreateInvoices(eeb, fileList, session);//Created here instead of with Bookkeeping-data below.
                /*This creates BookeeringData with Session.createFrom.. */
                List<ICashBookEntryData> td = ExtractBookkeepingData(eeb, fileList, session);
                try
                {
                    // All bookkeeping lines go to the service in a single array call; a failure
                    // here is logged and fails the run, and the session is closed.
                    session.CashBookEntry.CreateFromDataArray(td.ToArray());
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry("E-conomicLog", "Creating bookeping data frma array. Errormessage: " + ex.Message.ToString(), EventLogEntryType.Error);
                    throw;
                }
            }
            finally
            {
                // Runs after a successful connection whether the export succeeded or threw, so the
                // session is closed on both paths.
                session.Disconnect();
            }
        }//func




        #endregion
    }//class
    #endregion
}//namespace
