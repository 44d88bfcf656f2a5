/*
 * Imports exported invoices and bookkeeping records from XML into Fortnox through the
 * FortnoxAPILibrary connectors. CreateInvoice and CreateBookeeping are the entry points: they turn
 * each XML node into a MeldevioInvoice or MeldevioBookeeping through XmlHelper, and before sending
 * the document they make sure the customers, cost centres, accounts and articles it refers to
 * exist. Each such check pairs an Exists lookup with a Create call, and every method builds its
 * own connector. Failures inside the helper methods are written to the "FortNoxLog" event log,
 * with one overload writing to the console instead, while the two entry points also add their
 * messages to the caller's importErrorList. The only state shared between calls is the DiffAccount
 * pair of fields, which only CreateBookeeping reads.
 */
namespace FortNoxApp
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using FortnoxAPILibrary;
    using FortnoxAPILibrary.Connectors;
    using DataHelper;
    using System.Xml;
    using System.Globalization;


    /// <summary>
    /// Apart from the two DiffAccount settings, an instance holds no connection or lookup state,
    /// because every method creates the connector it needs.
    /// </summary>
    public class FortNox
    {
        /// <summary>
        /// Bookkeeping rows posted to this account number get DiffAccountCostCenterNumber as their
        /// cost centre. An empty value turns this off.
        /// </summary>
        public string DiffAccount = "";
        /// <summary>
        /// This value is used exactly as given, even when empty. If DiffAccount is set and this is
        /// left empty, matching rows get an empty cost centre rather than their own.
        /// </summary>
        public string DiffAccountCostCenterNumber = "";

        /// <summary>
        /// Creates the invoice's cost centre when the lookup finds none, using the invoice's
        /// cost-centre name as the description. Errors are only logged.
        /// </summary>
        public void CreateCostCenter(MeldevioInvoice meldevioInvoice)
        {
            // The try also covers the lookup, so a Get that throws is logged in the same way as a
            // failed create and the method still returns normally.
            try
            {
                CostCenterConnector costCenterConnector = new CostCenterConnector();

                // A null result is treated as "no such cost centre". Any other result leaves the
                // existing record untouched, so its description is not refreshed from the invoice.
                var costCenterObject = costCenterConnector.Get(meldevioInvoice.CostCenter);
                if (costCenterObject == null)
                {
                    costCenterObject = new CostCenter();
                    // Active is a text property on the library model, so it is set to the string
                    // "true".
                    costCenterObject.Active = "true";
                    costCenterObject.Code = meldevioInvoice.CostCenter;
                    costCenterObject.Description = meldevioInvoice.CostCenterName;

                    // A failed create shows up through HasError rather than an exception, and the
                    // caller is never told. The invoice import goes on and may then be rejected by
                    // Fortnox for the unknown cost centre.
                    costCenterConnector.Create(costCenterObject);

                    if (costCenterConnector.HasError)
                    {
                        EventLog.WriteEntry("FortNoxLog", String.Format("CostCenter: {0}, CostCenterName: {1}. {2}", meldevioInvoice.CostCenter, meldevioInvoice.CostCenterName, costCenterConnector.Error.Message), EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the invoice's cost-centre code and name, so each
                // event log entry can be traced to the export record that caused it.
                EventLog.WriteEntry("FortNoxLog", String.Format("CostCenter: {0}, CostCenterName: {1}. {2}", meldevioInvoice.CostCenter, meldevioInvoice.CostCenterName, ex.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Creates a cost centre for a bare code when none exists, using a fixed description.
        /// Errors are only logged.
        /// </summary>
        public void CreateCostCenterIfNotExists(string costCenterCode)
        {
            // Callers first call CostCenterExists, and this method repeats the Get, so a missing
            // cost centre costs two lookups before it is created.
            try
            {
                CostCenterConnector costCenterConnector = new CostCenterConnector();

                var costCenterObject = costCenterConnector.Get(costCenterCode);
                if (costCenterObject == null)
                {
                    costCenterObject = new CostCenter();
                    costCenterObject.Active = "true";
                    costCenterObject.Code = costCenterCode;
                    // The same fixed text is the new record's description and the name shown in
                    // both log messages below.
                    costCenterObject.Description = "Create by Meldevio import.";

                    costCenterConnector.Create(costCenterObject);

                    // HasError is checked only after a create. When the cost centre already
                    // exists, nothing is sent or logged.
                    if (costCenterConnector.HasError)
                    {
                        EventLog.WriteEntry("FortNoxLog", String.Format("CostCenter: {0}, CostCenterName: {1}. {2}", costCenterCode, "Create by Meldevio import.", costCenterConnector.Error.Message), EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("FortNoxLog", String.Format("CostCenter: {0}, CostCenterName: {1}. {2}", costCenterCode, "Create by Meldevio import.", ex.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Returns false both when the cost centre is missing and when the lookup throws, so a
        /// caller may try a create that then fails and is logged.
        /// </summary>
        public bool CostCenterExists(string costCenterCode)
        {
            // Starts as false, so the method returns false unless a lookup completes and returns
            // an object.
            bool exists = false;

            try
            {
                CostCenterConnector costCenterConnector = new CostCenterConnector();

                var costCenterObject = costCenterConnector.Get(costCenterCode);
                if (costCenterObject != null)
                {
                    exists = true;
                }
            }
            catch (Exception ex)
            {
                // The failed lookup is logged here, and the caller sees only false.
                EventLog.WriteEntry("FortNoxLog", String.Format("CostCenter: {0}, Error message: {1}", costCenterCode, ex.Message), EventLogEntryType.Error);
            }

            return exists;
        }

        /// <summary>
        /// An empty number is treated as not existing and logged. Lookup errors also give false.
        /// </summary>
        public bool CustomerExists(string customerNumber)
        {
            // The result stays false on the empty-number path and on every caught exception, and
            // becomes true only when Get returns an object.
            bool exists = false;

            try
            {
                // Only the exact empty string is rejected here. A number made of spaces goes on to
                // the lookup, which is why CreateInvoice trims the number before calling this.
                if (customerNumber == "")
                {
                    // Throwing inside the try sends the empty case to the same catch and log entry
                    // as a failed lookup.
                    throw new Exception("Customer number is empty");
                }
                else
                {
                    var customerConnector = new CustomerConnector();
                    customerConnector.CustomerNumber = customerNumber;

                    var customerObject = customerConnector.Get(customerNumber);
                    if (customerObject != null)
                    {
                        exists = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every caught failure is logged with the customer number, and the caller sees
                // false.
                EventLog.WriteEntry("FortNoxLog", String.Format("CustomerNumber: {0}, Error message: {1}", customerNumber, ex.Message), EventLogEntryType.Error);
            }

            return exists;
        }

        /// <summary>
        /// Always attempts a create. Callers call it only after CustomerExists returns false.
        /// </summary>
        public void CreateCustomerIfNotExists(MeldevioInvoice meldevioInvoice)
        {
            try
            {
                // The customer is built entirely from the invoice that first needs it. Later
                // invoices for the same customer number never update these fields, because this
                // method runs only when the lookup fails.
                CustomerConnector customerConnector = new CustomerConnector();

                Customer customer = new Customer();

                customer.Address1 = meldevioInvoice.Address1;
                customer.Address2 = meldevioInvoice.Address2;
                customer.City = meldevioInvoice.City;
                // The customer is given the invoice's cost centre. In CreateInvoice this create
                // runs before that cost centre is checked and created.
                customer.CostCenter = meldevioInvoice.CostCenter;
                customer.Country = meldevioInvoice.Country;
                customer.Currency = meldevioInvoice.Currency;
                customer.CustomerNumber = meldevioInvoice.CustomerNumber;
                // The invoice's CustomerName becomes the customer's Name, and the log messages
                // below show that same value.
                customer.Name = meldevioInvoice.CustomerName;

                customer.DeliveryAddress1 = meldevioInvoice.DeliveryAddress1;
                customer.DeliveryAddress2 = meldevioInvoice.DeliveryAddress2;
                customer.DeliveryCity = meldevioInvoice.DeliveryCity;
                customer.DeliveryCountry = meldevioInvoice.DeliveryCountry;
                customer.DeliveryName = meldevioInvoice.DeliveryName;
                customer.DeliveryZipCode = meldevioInvoice.DeliveryZipCode;
                customer.OurReference = meldevioInvoice.OurReference;
                customer.Phone1 = meldevioInvoice.Phone1;
                customer.Phone2 = meldevioInvoice.Phone2;
                customer.PriceList = meldevioInvoice.PriceList;
                customer.Project = meldevioInvoice.Project;
                // The export's *Code fields supply the customer's terms of delivery, terms of
                // payment and way of delivery.
                customer.TermsOfDelivery = meldevioInvoice.TermsOfDeliveryCode;
                customer.TermsOfPayment = meldevioInvoice.TermsOfPaymentCode;
                customer.WayOfDelivery = meldevioInvoice.WayOfDeliveryCode;
                customer.YourReference = meldevioInvoice.YourReference;
                customer.ZipCode = meldevioInvoice.ZipCode;

                // One create is made per call. A customer number that already exists is reported
                // through HasError and logged.
                customerConnector.Create(customer);

                if (customerConnector.HasError)
                {
                    EventLog.WriteEntry("FortNoxLog", String.Format("CustomerNumber: {0}, CostCenterName: {1}. {2}", meldevioInvoice.CustomerNumber, meldevioInvoice.CustomerName, customerConnector.Error.Message), EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("FortNoxLog", String.Format("CustomerNumber: {0}, CostCenterName: {1}. {2}", meldevioInvoice.CustomerNumber, meldevioInvoice.CustomerName, ex.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// A null result counts as missing. A lookup that throws is logged and also gives false, so
        /// the caller goes on to attempt a create.
        /// </summary>
        public bool AccountExists(string accountNumber)
        {
            // False unless the Get returns an object.
            bool exists = false;

            try
            {
                AccountConnector accountConnector = new AccountConnector();

                var accountObject = accountConnector.Get(accountNumber);
                if (accountObject != null)
                {
                    exists = true;
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("FortNoxLog", String.Format("AccountNumber: {0}, Error message: {1}", accountNumber, ex.Message), EventLogEntryType.Error);
            }

            return exists;
        }

        /// <summary>
        /// Creates an account with the given number and assigns it the invoice's cost centre.
        /// </summary>
        public void CreateAccount(MeldevioInvoice meldevioInvoice, string accountNumber)
        {
            // Invoice rows call this overload once for each row whose account is missing.
            try
            {
                AccountConnector accountConnector = new AccountConnector();

                var accountObject = new Account();
                accountObject.Active = "true";
                // The account takes the cost centre from the invoice header, not from the row that
                // triggered the create.
                accountObject.CostCenter = meldevioInvoice.CostCenter;
                // Each account created from invoice rows gets this fixed description.
                accountObject.Description = "Created by Meldevio export";
                accountObject.Number = accountNumber;

                // A failed create is only logged. The invoice that uses the account is still sent,
                // and Fortnox may reject it.
                accountConnector.Create(accountObject);

                if (accountConnector.HasError)
                {
                    EventLog.WriteEntry("FortNoxLog", String.Format("AccountNumber: {0}. {1}", accountNumber, accountConnector.Error.Message), EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("FortNoxLog", String.Format("AccountNumber: {0}. {1}", accountNumber, ex.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Errors here go to the console, not to the event log or importErrorList.
        /// </summary>
        public void CreateAccount(MeldevioBookeeping meldevioBookeeping)
        {
            // This overload serves CreateBookeeping and takes both the account number and the cost
            // centre from the bookkeeping record.
            try
            {
                AccountConnector accountConnector = new AccountConnector();

                var accountObject = new Account();
                accountObject.Active = "true";
                // The bookkeeping record's own cost centre is used here even when the voucher row
                // itself later gets DiffAccountCostCenterNumber.
                accountObject.CostCenter = meldevioBookeeping.CostCenter;
                accountObject.Description = "Created by Meldevio export";
                accountObject.Number = meldevioBookeeping.AccountNumber;

                accountConnector.Create(accountObject);

                if (accountConnector.HasError)
                {
                    // Only the message text is printed. Nothing identifies the account, and the
                    // voucher run carries on.
                    Console.WriteLine(accountConnector.Error.Message);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Every lookup failure is silently treated as the article not existing.
        /// </summary>
        public bool ArticleExists(string articleNumber)
        {
            // False unless Get returns an article.
            bool exists = false;

            try
            {
                // Unlike the other Exists methods, a failed lookup here writes no log entry, so a
                // lookup problem shows up only through the create that follows.
                ArticleConnector articleConnector = new ArticleConnector();

                var articleObject = articleConnector.Get(articleNumber);
                if (articleObject != null)
                {
                    exists = true;
                }
            }
            catch
            {
                
            }

            return exists;
        }

        /// <summary>
        /// The article takes its number and name from the invoice row.
        /// </summary>
        public void CreateArticle(Row meldevioRow)
        {
            try
            {
                ArticleConnector articleConnector = new ArticleConnector();

                var articleObject = new Article();
                // The row's ArticleName becomes the article's Description, and the Note is fixed
                // text.
                articleObject.Description = meldevioRow.ArticleName;
                articleObject.Note = "Created by Meldevio export";
                articleObject.ArticleNumber = meldevioRow.ArticleNumber;


                // A blank ArticleNumber is passed on as it is, because CreateInvoice calls this
                // for every row whose lookup returns false.
                articleConnector.Create(articleObject);

                if (articleConnector.HasError)
                {
                    EventLog.WriteEntry("FortNoxLog", String.Format("ArticleNumber: {0}, ArticleName: {1}. Error message: {2}", meldevioRow.ArticleNumber, meldevioRow.ArticleName, articleConnector.Error.Message), EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when there is one, so the log shows
                // the underlying cause rather than the wrapper's text.
                EventLog.WriteEntry("FortNoxLog", String.Format("ArticleNumber: {0}, ArticleName: {1}. Error message: {2}", meldevioRow.ArticleNumber, meldevioRow.ArticleName, (ex.InnerException ?? ex).Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Each XML node is one invoice, handled in its own try block, so a failure (the Get for the
        /// existing invoice included) is added to importErrorList and logged and the loop moves on
        /// to the next node.
        /// </summary>
        public void CreateInvoice(XmlNodeList xmlNodeList, List<string> importErrorList)
        {
            // One connector serves every node in the list. Its Get, Update or Create result is
            // read straight after each call.
            InvoiceConnector invoiceConnector = new InvoiceConnector();

            // Declared outside the loop and assigned on each pass before the try, so the catch
            // always has the current node's record for its message.
            MeldevioInvoice meldevioInvoice;

            foreach (var xmlNode in xmlNodeList)
            {
                // Deserialisation runs before the node's try block. An exception here is not
                // caught in this method and ends the loop for the remaining nodes.
                meldevioInvoice = XmlHelper.Xml_Serializer.FromXElement<MeldevioInvoice>(XmlHelper.ConvertToXElement((XmlNode)xmlNode));

                // New invoice
                Invoice invoice = new Invoice();

                // Everything from the lookup to the send is inside this try, so any exception
                // rejects only the current invoice.
                try
                {
                    // Old invoice
                    Invoice oldInvoice = invoiceConnector.Get(meldevioInvoice.DocumentNumber);

                    // A blank customer number is rejected before any customer or cost centre is
                    // created, so no master data is written for an invoice that cannot be
                    // imported.
                    if (meldevioInvoice.CustomerNumber.Trim() == "")
                    {
                        // Throwing sends the blank-number case to the catch below, which records
                        // the document number and date in importErrorList.
                        throw new Exception("Customer number is empty");
                    }
                    // The customer must exist before the invoice is sent, because the invoice
                    // refers to it by number. CustomerExists also returns false when the lookup
                    // throws, and in that case a create is attempted.
                    if (!this.CustomerExists(meldevioInvoice.CustomerNumber))
                    {
                        // Any failure in this create is only logged, and the invoice is still
                        // built and sent.
                        this.CreateCustomerIfNotExists(meldevioInvoice);
                    }

                    // A cost centre is checked only when the invoice names one. The same check is
                    // made for each row's cost centre, using the code as a placeholder
                    // description.
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.CostCenter))
                    {
                        if (!this.CostCenterExists(meldevioInvoice.CostCenter))
                        {
                            // This overload names the new cost centre after the invoice's
                            // CostCenterName, while row cost centres get a fixed description.
                            this.CreateCostCenter(meldevioInvoice);
                        }
                    }

                    #region User input

                    // Each header field is copied only when it holds more than whitespace, so a
                    // blank export value leaves the Invoice property at its default instead of
                    // setting it to an empty string.
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Address1))
                    {
                        invoice.Address1 = meldevioInvoice.Address1;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Address2))
                    {
                        invoice.Address2 = meldevioInvoice.Address2;
                    }

                    // Header values are passed through as text without conversion. Only
                    // CurrencyRate here and VAT on each row are transformed.
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.AdministrationFee))
                    {
                        invoice.AdministrationFee = meldevioInvoice.AdministrationFee;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.AdministrationFeeVat))
                    {
                        invoice.AdministrationFeeVAT = meldevioInvoice.AdministrationFeeVat;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Balance))
                    {
                        invoice.Balance = meldevioInvoice.Balance;
                    }


                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.BasisTaxReduction))
                    {
                        invoice.BasisTaxReduction = meldevioInvoice.BasisTaxReduction;
                    }

                    // Booked and Cancelled are copied as the exported text. Nothing here checks
                    // them or uses them to change how the invoice is sent.
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Booked))
                    {
                        invoice.Booked = meldevioInvoice.Booked;
                    }


                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Cancelled))
                    {
                        invoice.Cancelled = meldevioInvoice.Cancelled;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.City))
                    {
                        invoice.City = meldevioInvoice.City;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Comments))
                    {
                        invoice.Comments = meldevioInvoice.Comments;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.ContributionPercent))
                    {
                        invoice.ContributionPercent = meldevioInvoice.ContributionPercent;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.ContributionValue))
                    {
                        invoice.ContributionValue = meldevioInvoice.ContributionValue;
                    }

                    // By this point the cost centre has already been checked, and created if it
                    // was missing, near the top of the try.
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.CostCenter))
                    {
                        invoice.CostCenter = meldevioInvoice.CostCenter;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Credit))
                    {
                        invoice.Credit = meldevioInvoice.Credit;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.CreditInvoiceReference))
                    {
                        invoice.CreditInvoiceReference = meldevioInvoice.CreditInvoiceReference;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Currency))
                    {
                        invoice.Currency = meldevioInvoice.Currency;
                    }

                    // The divided rate is also formatted with the current culture, so on a culture
                    // with a comma as the decimal separator 10.5 is written as "10,5".
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.CurrencyRate))
                    {
                        // The exported rate is divided by 100 before it is sent. For example
                        // "1050" becomes 10.5. double.Parse uses the current culture, so a rate
                        // with a decimal separator is read by that culture's rules.
                        invoice.CurrencyRate = (double.Parse(meldevioInvoice.CurrencyRate) / 100).ToString();
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.CurrencyUnit))
                    {
                        invoice.CurrencyUnit = meldevioInvoice.CurrencyUnit;
                    }


                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.CustomerName))
                    {
                        invoice.CustomerName = meldevioInvoice.CustomerName;
                    }

                    // The trimmed-empty check above has already rejected blank numbers, so this
                    // condition always holds by the time it is reached.
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.CustomerNumber))
                    {
                        invoice.CustomerNumber = meldevioInvoice.CustomerNumber;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.DeliveryAddress1))
                    {
                        invoice.DeliveryAddress1 = meldevioInvoice.DeliveryAddress1;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.DeliveryAddress2))
                    {
                        invoice.DeliveryAddress2 = meldevioInvoice.DeliveryAddress2;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.DeliveryCity))
                    {
                        invoice.DeliveryCity = meldevioInvoice.DeliveryCity;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.DeliveryCountry))
                    {
                        invoice.DeliveryCountry = meldevioInvoice.DeliveryCountry;
                    }

                    // Dates are passed as the exported text, without parsing or reformatting.
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.DeliveryDate))
                    {
                        invoice.DeliveryDate = meldevioInvoice.DeliveryDate;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.DeliveryName))
                    {
                        invoice.DeliveryName = meldevioInvoice.DeliveryName;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.DeliveryZipCode))
                    {
                        invoice.DeliveryZipCode = meldevioInvoice.DeliveryZipCode;
                    }
                    // The same DocumentNumber was the key for the lookup at the top of the try,
                    // and that lookup decides between Update and Create below.
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.DocumentNumber))
                    {
                        invoice.DocumentNumber = meldevioInvoice.DocumentNumber;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.DueDate))
                    {
                        invoice.DueDate = meldevioInvoice.DueDate;
                    }


                    // This assumes Invoice builds its EDIInformation object itself. If it does
                    // not, setting any EDI field throws and the invoice is rejected.
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.EDIGlobalLocationNumber))
                    {
                        invoice.EDIInformation.EDIGlobalLocationNumber = meldevioInvoice.EDIGlobalLocationNumber;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.EDIGlobalLocationNumberDelivery))
                    {
                        invoice.EDIInformation.EDIGlobalLocationNumberDelivery = meldevioInvoice.EDIGlobalLocationNumberDelivery;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.EDIInvoiceExtra1))
                    {
                        invoice.EDIInformation.EDIInvoiceExtra1 = meldevioInvoice.EDIInvoiceExtra1;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.EDIInvoiceExtra2))
                    {
                        invoice.EDIInformation.EDIInvoiceExtra2 = meldevioInvoice.EDIInvoiceExtra2;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.EDIOurElectronicReference))
                    {
                        invoice.EDIInformation.EDIOurElectronicReference = meldevioInvoice.EDIOurElectronicReference;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.EDIYourElectronicReference))
                    {
                        invoice.EDIInformation.EDIYourElectronicReference = meldevioInvoice.EDIYourElectronicReference;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Freight))
                    {
                        invoice.Freight = meldevioInvoice.Freight;
                    }

                    // InvoiceDate also appears in the error messages. When it is left unset, the
                    // message after a failed send shows it empty.
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.InvoiceDate))
                    {
                        invoice.InvoiceDate = meldevioInvoice.InvoiceDate;
                    }

                    // When the export has no Rows element, the invoice is sent with no rows.
                    if (meldevioInvoice.Rows != null)
                    {
                        foreach (var row in meldevioInvoice.Rows)
                        {
                            // New account number
                            if (row.AccountNumber != "")
                            {
                                // Only an exact empty string skips this check. A number made of
                                // spaces is still looked up and may be created.
                                if (!this.AccountExists(row.AccountNumber))
                                {
                                    // The account is created with the invoice header's cost
                                    // centre, whatever cost centre the row carries.
                                    this.CreateAccount(meldevioInvoice, row.AccountNumber);
                                }
                            }

                            // The article check runs even when ArticleNumber is blank. The article
                            // number is copied onto the invoice row further down only when it is
                            // not blank.
                            if (!this.ArticleExists(row.ArticleNumber))
                            {
                                CreateArticle(row);
                            }

                            if (!String.IsNullOrWhiteSpace(row.CostCenter))
                            {
                                // The row's cost centre is made to exist before the row refers to
                                // it. The new record's description is the fixed text set in
                                // CreateCostCenterIfNotExists.
                                if (!this.CostCenterExists(row.CostCenter))
                                {
                                    this.CreateCostCenterIfNotExists(row.CostCenter);
                                }
                            }
                           
                            // Each exported row becomes one invoice row, added in export order.
                            var invoiceRow = new InvoiceRow();
                            // Unlike the header fields, AccountNumber, CostCenter, Description,
                            // Price, Project and Unit are copied even when blank.
                            invoiceRow.AccountNumber = row.AccountNumber;

                            if (!String.IsNullOrWhiteSpace(row.ArticleNumber))
                            {
                                invoiceRow.ArticleNumber = row.ArticleNumber;
                            }
                            invoiceRow.CostCenter = row.CostCenter;
                            invoiceRow.Description = row.Description;

                            if (!String.IsNullOrWhiteSpace(row.Discount))
                            {
                                invoiceRow.Discount = row.Discount;
                            }

                            // The exported Quantity is sent as DeliveredQuantity, and that is the
                            // only quantity field set on the row.
                            invoiceRow.DeliveredQuantity = row.Quantity;
                            invoiceRow.HouseWork = row.HouseWork;
                            invoiceRow.Price = row.Price;
                            invoiceRow.Project = row.Project;
                            invoiceRow.Unit = row.Unit;
                            // The VAT percent is written with at most two decimals and trailing
                            // zeros dropped. For example "25.000" becomes "25" and "12.5" stays
                            // "12.5". Parsing uses the current culture, and an empty or missing
                            // VatProcent throws, which rejects the whole invoice.
                            invoiceRow.VAT = Double.Parse(row.VatProcent).ToString("0.##");

                            // A row is added only after all its master-data checks and its VAT
                            // parse have succeeded.
                            invoice.InvoiceRows.Add(invoiceRow);
                        }
                    }

                    // The type is always INVOICE, whatever the exported Credit field holds.
                    invoice.InvoiceType = InvoiceConnector.InvoiceType.INVOICE;

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.NotCompleted))
                    {
                        invoice.NotCompleted = meldevioInvoice.NotCompleted;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.OCR))
                    {
                        invoice.OCR = meldevioInvoice.OCR;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.OfferReference))
                    {
                        invoice.OfferReference = meldevioInvoice.OfferReference;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.OurReference))
                    {
                        invoice.OurReference = meldevioInvoice.OurReference;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.OrderReference))
                    {
                        invoice.OrderReference = meldevioInvoice.OrderReference;
                    }


                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Phone1))
                    {
                        invoice.Phone1 = meldevioInvoice.Phone1;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Phone2))
                    {
                        invoice.Phone2 = meldevioInvoice.Phone2;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.PriceList))
                    {
                        invoice.PriceList = meldevioInvoice.PriceList;
                    }
                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.PrintTemplate))
                    {
                        invoice.PrintTemplate = meldevioInvoice.PrintTemplate;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Project))
                    {
                        invoice.Project = meldevioInvoice.Project;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Remarks))
                    {
                        invoice.Remarks = meldevioInvoice.Remarks;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.Reminders))
                    {
                        invoice.Reminders = meldevioInvoice.Reminders;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.RoundOff))
                    {
                        invoice.RoundOff = meldevioInvoice.RoundOff;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.TaxReduction))
                    {
                        invoice.TaxReduction = meldevioInvoice.TaxReduction;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.TermsOfDeliveryCode))
                    {
                        invoice.TermsOfDelivery = meldevioInvoice.TermsOfDeliveryCode;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.TermsOfPaymentCode))
                    {
                        invoice.TermsOfPayment = meldevioInvoice.TermsOfPaymentCode;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.VatIncluded))
                    {
                        invoice.VATIncluded = meldevioInvoice.VatIncluded;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.VoucherNumber))
                    {
                        invoice.VoucherNumber = meldevioInvoice.VoucherNumber;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.VoucherSeries))
                    {
                        invoice.VoucherSeries = meldevioInvoice.VoucherSeries;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.VoucherYear))
                    {
                        invoice.VoucherYear = meldevioInvoice.VoucherYear;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.WayOfDeliveryCode))
                    {
                        invoice.WayOfDelivery = meldevioInvoice.WayOfDeliveryCode;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.YourOrderNumber))
                    {
                        invoice.YourOrderNumber = meldevioInvoice.YourOrderNumber;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.YourReference))
                    {
                        invoice.YourReference = meldevioInvoice.YourReference;
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioInvoice.ZipCode))
                    {
                        invoice.ZipCode = meldevioInvoice.ZipCode;
                    }
                    #endregion
                    
                    // An existing invoice with the same document number is updated and any other
                    // is created. invoice starts empty for every node, so an update sends only the
                    // fields set above.
                    if (oldInvoice != null)
                    {
                        // The update sends the freshly built invoice, not the fetched oldInvoice,
                        // so fields present only on the stored invoice are not copied over.
                        invoiceConnector.Update(invoice);
                    }
                    else
                    {
                        // Invoices whose lookup returned null, including those with a blank
                        // DocumentNumber, go through Create.
                        invoiceConnector.Create(invoice);
                    }


                    // Create and Update report failure through HasError rather than by throwing.
                    // Both paths are recorded the same way as an exception.
                    if (invoiceConnector.HasError)
                    {
                        // This message reads from the built invoice, so a document number or date
                        // that was blank in the export shows up empty here.
                        string errorMessage = String.Format("InvoiceNumber/BillNumber: {0}, InvoiceDate: {1}. Error message: {2}", invoice.DocumentNumber, invoice.InvoiceDate, invoiceConnector.Error.Message);
                        importErrorList.Add(errorMessage);
                        EventLog.WriteEntry("FortNoxLog", errorMessage, EventLogEntryType.Error);
                    }
                }
                catch (Exception ex)
                {
                    // The catch reads from meldevioInvoice, because the failure may have happened
                    // before those fields were copied onto invoice.
                    string errorMessage = String.Format("InvoiceNumber/BillNumber: {0}, InvoiceDate: {1}. Error message: {2}", meldevioInvoice.DocumentNumber, meldevioInvoice.InvoiceDate, ex.Message);
                    importErrorList.Add(errorMessage);
                    EventLog.WriteEntry("FortNoxLog", errorMessage, EventLogEntryType.Error);
                }
            }
        }
        

        /// <summary>
        /// All bookkeeping nodes are posted as one voucher. The date and voucher series come from
        /// the first node only. The caller passes no empty list.
        /// </summary>
        public void CreateBookeeping(XmlNodeList xmlNodeList, List<string> importErrorList, string voucherDescription)
        {
			// en-GB reads '.' as the decimal separator, and commas are replaced with '.' before
			// parsing. So "-1234,50" is read as -1234.50 whatever culture the machine uses.
			CultureInfo provider = new CultureInfo("en-GB");

            // One voucher and one connector cover the whole node list, so all rows are sent
            // together in a single create or not at all.
            VoucherConnector voucherConnector = new VoucherConnector();
            MeldevioBookeeping meldevioBookeeping;

            Voucher voucher = new Voucher();
            
            // Signed running total of the parsed amounts. Positive debits and negative credits are
            // both added as they are.
            decimal priceOverWriteTotal = 0;

            // An exception outside the inner per-amount tries, for example in deserialising a
            // node, stops the whole voucher. Because the create comes last, nothing is sent for
            // that batch.
            try
            {
                // The first node is deserialised here only to read the header, and again in the
                // loop as a row.
                var firstBookeeping = XmlHelper.Xml_Serializer.FromXElement<MeldevioBookeeping>(XmlHelper.ConvertToXElement(xmlNodeList[0]));

                // The voucher comment is always empty, and the description comes from the caller.
                voucher.Comments = "";
                voucher.Description = voucherDescription;
                // DateStamp and BookVoucherSeries on later nodes are ignored, so all rows are
                // posted under the first node's date and series.
                voucher.TransactionDate = firstBookeeping.DateStamp;
                voucher.VoucherSeries = firstBookeeping.BookVoucherSeries;

                foreach (var xmlNode in xmlNodeList)
                {
                    // Every node, the first included, is turned into its own voucher row.
                    meldevioBookeeping = XmlHelper.Xml_Serializer.FromXElement<MeldevioBookeeping>(XmlHelper.ConvertToXElement((XmlNode)xmlNode));

                    // Unlike invoice rows, there is no blank check before the account lookup, so
                    // an empty AccountNumber is still looked up and may lead to a create.
                    if (!this.AccountExists(meldevioBookeeping.AccountNumber))
                    {
                        this.CreateAccount(meldevioBookeeping);
                    }

                    if (!String.IsNullOrWhiteSpace(meldevioBookeeping.CostCenter))
                    {
                        if (!this.CostCenterExists(meldevioBookeeping.CostCenter))
                        {
                            // Any failure in this create is logged only. The row still refers to
                            // the cost centre and may cause the voucher create to fail.
                            this.CreateCostCenterIfNotExists(meldevioBookeeping.CostCenter);
                        }
                    }
                    
                    var voucherRow = new VoucherRow();
                    // The comparison with DiffAccount below uses this exact text, with no
                    // trimming.
                    voucherRow.Account = meldevioBookeeping.AccountNumber;

                    // Rows posted to the configured DiffAccount take DiffAccountCostCenterNumber
                    // instead of their own cost centre. When DiffAccount is empty this rule is
                    // off.
                    if (DiffAccount != "" && voucherRow.Account == DiffAccount)
                    {
                        voucherRow.CostCenter = DiffAccountCostCenterNumber;
                    }
                    else
                    {
                        voucherRow.CostCenter = meldevioBookeeping.CostCenter;
                    }
                    
                    // AccountText is used for both the row description and its transaction
                    // information.
                    voucherRow.Description = meldevioBookeeping.AccountText;
                    voucherRow.TransactionInformation = meldevioBookeeping.AccountText;

                    // Starts at 0 so that a failed parse leaves a zero amount and the row is
                    // dropped further down.
                    decimal price = 0;

                    try
                    {
                        // When the amount cannot be parsed, the error is recorded and price
                        // stays 0. A zero row is not added below, so a bad amount drops only that
                        // row.
                        price = decimal.Parse(meldevioBookeeping.PriceOverWrite.Replace(',', '.'), provider);
                    }
                    catch (Exception ex)
                    {
                        // The failure is recorded and processing goes on, so a bad amount costs
                        // only its own row.
                        string errorMessage = String.Format("testPrice: {0}, Error Message: {1}", price.ToString(), ex.Message);
                        importErrorList.Add(errorMessage);
                        EventLog.WriteEntry("FortNoxLog", errorMessage, EventLogEntryType.Error);
                    }
                    
                    // The sign decides the side. A negative amount goes to Credit without its minus
                    // sign, for example "-500,00" becomes Credit "500.00" with Debit "0". A
                    // positive amount goes to Debit with Credit "0".
                    if (price < 0)
                    {
                        try
                        {
                            // Formatted with en-GB, so the credit always uses '.' as the decimal
                            // separator and keeps the parsed scale.
                            voucherRow.Credit = (-price).ToString(provider);
                        }
                        catch (Exception ex)
                        {
                            string errorMessage = String.Format("Credit PriceOverWrite: {0}, Error Message: {1}", meldevioBookeeping.PriceOverWrite, ex.Message);
                            importErrorList.Add(errorMessage);
                            EventLog.WriteEntry("FortNoxLog", errorMessage, EventLogEntryType.Error);
                        }

                        // priceOverWriteTotal adds the signed amounts, so a balanced voucher sums
                        // to 0.
                        priceOverWriteTotal += price;
                        // Debit is set to the text "0" so the row states both sides explicitly.
                        voucherRow.Debit = "0";
                    }
                    else
                    {
                        try
                        {
                            // Debit takes the exported text with ',' swapped for '.', not the
                            // parsed decimal. For example "250,5" is sent as "250.5". A row whose
                            // parse failed also comes here, but it is dropped at the zero check.
                            voucherRow.Debit = meldevioBookeeping.PriceOverWrite.Replace(',', '.');
                        }
                        catch (Exception ex)
                        {
                            string errorMessage = String.Format("Debit Credit: {0}, Error Message: {1}", meldevioBookeeping.PriceOverWrite, ex.Message);
                            importErrorList.Add(errorMessage);
                            EventLog.WriteEntry("FortNoxLog", errorMessage, EventLogEntryType.Error);
                        }

                        priceOverWriteTotal += price;
                        // Credit is set to the text "0" for every positive row.
                        voucherRow.Credit = "0";
                    }

					// Zero-amount rows are dropped, so they never reach the voucher.
					if (price != 0)
					{
						// Rows are added in node order, and each kept row has exactly one non-zero
						// side.
						voucher.VoucherRows.Add(voucherRow);
					}
                    

                }

                // The voucher is sent only when at least one row is non-zero. The create makes a
                // single call for all rows together.
                if (voucher.VoucherRows.Count > 0)
                {
                    // A batch with only zero or unparsable amounts sends nothing and records no
                    // error about the missing voucher.
                    voucherConnector.Create(voucher);

                    if (voucherConnector.HasError)
                    {
                        // The message names the voucher by description and by the first node's
                        // transaction date, because a failure covers the whole batch.
                        string errorMessage = String.Format("Description: {0}, TransactionDate: {1}, Error message: {2}", voucher.Description, voucher.TransactionDate, voucherConnector.Error.Message);
                        importErrorList.Add(errorMessage);
                        EventLog.WriteEntry("FortNoxLog", errorMessage, EventLogEntryType.Error);
                    }
                } 
            }
            catch (Exception ex)
            {
                // Exceptions caught here carry no row details. Only the message text reaches
                // importErrorList and the event log.
                string errorMessage = String.Format("Error voucher message: {0}", ex.Message);
                importErrorList.Add(errorMessage);
                EventLog.WriteEntry("FortNoxLog", errorMessage, EventLogEntryType.Error);
            }
            
        }
    }
}
