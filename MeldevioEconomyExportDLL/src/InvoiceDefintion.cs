/*
 * Holds the default definition of an invoice export as plain static data: which tables the query
 * reads, which settings the user sees, and which output columns exist. A static constructor builds
 * all three objects once, and they then sit in public static fields for other code to read. The
 * join list and where clause give the rows, and each field gives one output column from a column
 * name or a SQL formula. Some fields are tied to a settings checkbox or a hotel setup value by
 * matching the setting's ID string, so the settings list and the field list must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Meldevio.TypeLibrary.EconomyExportTL;

namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// Static holder with no methods besides its static constructor, so every caller shares the
    /// same three default objects. Because the fields are public and mutable, any change a caller
    /// makes to them, such as adding a field or editing a join, is seen by every later reader in
    /// the same process. Code that needs a private, editable definition has to build its own copies
    /// rather than change these in place.
    /// </summary>
    public static class InvoiceDefintion
    {
        /// <summary>
        /// Base table, joins and global filter for the invoice query. It is built first in the
        /// static constructor and referenced by no other field here. The table names and aliases
        /// its joins introduce are the only names the field formulas below can rely on.
        /// </summary>
        public static GlobalSQLClass DefaultGlobalSQL;
        /// <summary>
        /// Settings offered for this export, each with a fixed GUID string as its ID. Several
        /// fields in the collection below name one of these IDs in their control entries. Changing
        /// an ID here without changing the matching field entry breaks that link silently, because
        /// both sides are plain strings.
        /// </summary>
        public static List<UserInterfaceItemClass> DefaultUserInterfaceItems;
        /// <summary>
        /// All output columns the export can produce, both those switched on by default and a
        /// larger set switched off. Each entry carries its own FieldID, and several entries share
        /// an OutputName, so the FieldID is what tells them apart.
        /// </summary>
        public static List<FieldClass> DefaultFieldCollection;

        /// <summary>
        /// A static constructor runs once, before the first access to any static member of this
        /// class. It assigns the SQL definition, then the settings list, then the field list, and
        /// none of the three reads another while it is being built. If any initializer throws, the
        /// runtime wraps the error in a TypeInitializationException, and every later access to the
        /// class fails the same way for the rest of the process.
        /// </summary>
        static InvoiceDefintion()
        {

            // The query starts from Invoices, and the where clause keeps only invoices with no
            // CancelDate. It also keeps only transactions whose ShowOnBillFlag is 1, whose
            // MovedDeleted is 0 and whose Payment is 1, 2 or 14. Payment 14 is the value the
            // Creditor field further down turns into 'K'. The 1 and 2 rows become 'D'. Every join
            // is written WITH (NOLOCK), so reads take no shared locks and may see uncommitted
            // rows. The where clause is a one-element string array holding the whole condition,
            // with its AND parts in a single string.
            DefaultGlobalSQL = new GlobalSQLClass()
            {
                BaseTable = "Invoices",
                GlobalJoins = new List<GlobalJoins>()
                {
                    new GlobalJoins()
                    {
                        // Each join refers only to Invoices or to an alias introduced by an entry
                        // above it: ITX before TRANSACTIONS, FOLIOS before RESERVATIONADDRESS and
                        // Reservations, and FCX, CD, CCX, CB and CBCountries in chain order.
                        // Written out in list order they form a valid FROM clause, and moving an
                        // entry above the alias it uses would not. The INNER joins drop an invoice
                        // that lacks a matching transaction, folio, account, staff member, hotel
                        // customer or currency. The LEFT joins keep such rows with NULL columns,
                        // which is why several formulas below wrap values in ISNULL. Countries is
                        // reached through the customer row, and CountriesName through the
                        // reservation address's country.
                        Condition1_Value = "INNER JOIN InvoiceTransactionXTab ITX WITH (NOLOCK) ON ITX.FkInvoice = Invoices.PkInvoice"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "INNER JOIN TRANSACTIONS WITH (NOLOCK) ON TRANSACTIONS.TransactionNumber = ITX.FkTransaction"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "INNER JOIN FOLIOS WITH (NOLOCK) ON FOLIOS.FolioNumber = TRANSACTIONS.FolioNumber"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN RESERVATIONADDRESS WITH (NOLOCK) ON RESERVATIONADDRESS.AddressNumber = FOLIOS.ReservationAddressNumber"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN Reservations WITH (NOLOCK) ON Reservations.ReferenceNumber = FOLIOS.ReferenceNumber AND Reservations.GuestNumber = FOLIOS.GuestNumber"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN Customer WITH (NOLOCK) ON Customer.CustomerNumber = RESERVATIONADDRESS.Link"

                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN Countries WITH (NOLOCK) ON Customer.CurrencyNumber = Countries.CountryNumber"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN Countries as CountriesName WITH (NOLOCK) ON CountriesName.CountryNumber = RESERVATIONADDRESS.CountryNumber"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "INNER JOIN Accounts WITH (NOLOCK) ON Accounts.AccountNumber = Transactions.AccountNumber"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "INNER JOIN Personel WITH (NOLOCK) ON Personel.UserIDNumber = Invoices.FkStaff"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "INNER JOIN Customer HotelCustomer WITH (NOLOCK) ON HotelCustomer.CustomerNumber = Transactions.HotelCustomerNumber"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN FolioCardXTab FCX WITH (NOLOCK) ON Folios.FolioNumber = FCX.FolioNumber"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN Card CD WITH (NOLOCK) ON FCX.FK_Card = CD.PK_Card"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN CustomerCardXTab CCX WITH (NOLOCK) ON CD.PK_Card = CCX.FK_Card "
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN Customer CB WITH (NOLOCK) ON CCX.CustomerNumber = CB.CustomerNumber AND Transactions.warenumber = CB.BonusPaymentNumber"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN Countries CBCountries WITH (NOLOCK) ON CBCountries.CountryNumber = CB.CountryNumber",
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "INNER JOIN Currency WITH (NOLOCK) ON Transactions.CurrencyNumber = Currency.PK_Currency"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "LEFT JOIN MailAddresses WITH (NOLOCK) ON MailAddresses.CustomerNumber = Customer.CustomerNumber AND MailAddresses.MailAddressType = 0"
                    }
                },
                GlobalWhereClause = new string[] { "Invoices.CancelDate IS NULL and (Transactions.ShowOnBillFlag = 1) AND Transactions.Payment IN (1, 2, 14) AND (Transactions.MovedDeleted = 0)" }
            };


            // Defaults for the settings screen; UserValue starts equal to DefaultValue in every
            // entry. The check items store booleans as the strings Convert.ToString gives, so the
            // default is "False", and an item is on when the string is "True". The first four
            // checkboxes are the ones the voucher, payment-terms, alternative-number and
            // company-form fields below test by ID, and they leave ItemOwner unset. All the other
            // items set ItemOwner to System. Group only decides which heading an item appears
            // under. The last checkbox starts with Enabled set to false. Decimal delimiter is a
            // Char item whose default is the empty string.
            DefaultUserInterfaceItems = new List<UserInterfaceItemClass>()
            #region UserInterfaceItems
            {
                new UserInterfaceItemClass(){Name = "Export payment terms", ID = "94A23748-F1CF-4544-B35D-65E92841B011", Type = UserInterfaceItemType.Check, UserValue = Convert.ToString(false), DefaultValue = Convert.ToString(false), Group = "General", Enabled = true},
                new UserInterfaceItemClass(){Name = "Export voucher", ID = "AD10D9AC-66C8-445A-AE36-080C203D86AE", Type = UserInterfaceItemType.Check, UserValue = Convert.ToString(false), DefaultValue = Convert.ToString(false), Group = "General", Enabled = true},
                new UserInterfaceItemClass(){Name = "Export Alternativ Reservation Number", ID = "F32F4C14-C052-4EBB-B565-E596521FF738", Type = UserInterfaceItemType.Check, UserValue = Convert.ToString(false), DefaultValue = Convert.ToString(false), Group = "General", Enabled = true},
                new UserInterfaceItemClass(){Name = "Export companyform", ID = "602B356E-B917-4BD7-9711-0289C912B28D", Type = UserInterfaceItemType.Check, UserValue = Convert.ToString(false), DefaultValue = Convert.ToString(false), Group = "General", Enabled = true},
                new UserInterfaceItemClass(){Name = "Export path day", ID = "E42CE1B5-6B05-4854-81B5-F2060742C6E1", Type = UserInterfaceItemType.Path, UserValue = @"C:\Hotel\Day", DefaultValue = @"C:\Hotel\Day", Group = "File location", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Export path period", ID = "14C68163-DF08-42EB-ADB3-39D13DD38A9F", Type = UserInterfaceItemType.Path, UserValue = @"C:\Hotel\Period", DefaultValue = @"C:\Hotel\Period", Group = "File location", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Decimal delimiter", ID = "8B005219-D42B-4B14-A3EE-63E447F3FBFB", Type = UserInterfaceItemType.Char, UserValue = "", DefaultValue = "", Group = "General", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Split domino export files", ID = "5E800E9C-9C81-4695-8482-2D2DCFCA009E", Type = UserInterfaceItemType.Check, UserValue = Convert.ToString(false), DefaultValue = Convert.ToString(false), Group = "General", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Email Recipients", ID = "2FEC014E-7E66-4935-A72E-6A31806625B3", Type = UserInterfaceItemType.String, UserValue = "", DefaultValue = "", Group = "Error handling settings", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "SMPT Host", ID = "F3D33BD1-ACBE-4A12-8705-61D6853D778E", Type = UserInterfaceItemType.String, UserValue = "", DefaultValue = "", Group = "Error handling settings", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Email From", ID = "D8CAB8B6-2DE1-42C0-BF40-D8B81D69B261", Type = UserInterfaceItemType.String, UserValue = "", DefaultValue = "noreply@sender.example", Group = "Error handling settings", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "User (optional)", ID = "7AAEF533-1D7A-4ADA-AC70-2CA761E4A0C8", Type = UserInterfaceItemType.String, UserValue = "", DefaultValue = "", Group = "Error handling settings", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Password (optional)", ID = "36B15EAD-BA06-46DA-B211-FFE63323658E", Type = UserInterfaceItemType.Password, UserValue = "", DefaultValue = "", Group = "Error handling settings", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Ignore export file if empty", ID = "F23F9349-685D-4E13-8869-E874128C8301", Type = UserInterfaceItemType.Check, UserValue = Convert.ToString(false), DefaultValue = Convert.ToString(false), Group = "General", Enabled = false, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System}
            };
            #endregion


            // Each field either names one column in FieldName or gives a SQL expression in
            // FieldFormula with FieldName left empty. Only InvoiceAmount is marked Sum, and every
            // other field is GroupBy, so one output row stands for one distinct combination of the
            // grouped values. Up to CompanyForm with ID 04afb101 the entries are enabled except
            // Address3. After that every entry is disabled except HotelNumber1, which is enabled
            // but has FieldVisible false. The disabled entries act as a catalog the user can
            // switch on. Names such as CompanyForm, DEBTORACCOUNT, PaymentAfterMonth and LastName
            // each appear more than once with different sources, and their IDs keep them apart.
            DefaultFieldCollection = new List<FieldClass>()
            #region Fields
            {
                new FieldClass()
                {
                    // FilterFormula turns the invoice time stamp into text with convert style 112,
                    // which SQL Server renders as yyyymmdd with no separators. It then compares
                    // that text with the {DateEnum} placeholder, so whatever replaces the token
                    // must produce a value in the same eight-digit form. For example, a stamp at
                    // any time of day on the fifth of a month becomes a text such as 20xx0x05, and
                    // the time part plays no role in the match. Output goes through FieldFormat
                    // dd.MM.yyyy instead, so the filter format and the output format differ and
                    // must not be confused when either is changed.
                    FieldID = "BE2BB727-D903-40B1-8749-C7C507F039D7",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "DateStamp",
                    FieldName = "Invoices.DateTimeStamp",
                    FieldVisible = true,
                    FieldType = DbType.DateTime,
                    FieldFormat = "dd.MM.yyyy",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "DateStamp",
                    FieldFormula = "",
                    FilterFormula = "convert(varchar,Invoices.DateTimeStamp,112) = {DateEnum}"
                },
                new FieldClass()
                {
                    FieldID = "819991a8-cdef-4ff2-a4d4-eef997824cfd",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "DEBTORACCOUNT",
                    FieldName = "",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "DEBTORACCOUNT",
                    FieldFormula = "Case when ISNULL(Customer.DEBTORACCOUNT, '') <> '' then Customer.DEBTORACCOUNT else ReservationAddress.Link end",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "BFF7114B-6481-4DED-BD8F-9EF85AC8B985",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "BillNumber",
                    FieldName = "Invoices.BillNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Invoices BillNumber",
                    FieldFormula = "",
                    SortNumber = 0,
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "42626039-DC43-4A2A-9152-5C1C3BAEC9A6",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "InvoiceAmount",
                    FieldName = "",
                    FieldVisible = true,
                    FieldType = DbType.Double,
                    FieldFormat = "0.00",
                    FieldFunction = FieldFunction.Sum,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Transactions PriceOverwrite",
                    FieldFormula = "SUM(Case when Transactions.Debit = 0 then transactions.Priceoverwrite*-1 else transactions.Priceoverwrite end)",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "c4b4867d-b101-4a38-8cf9-e18cbd50419c",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "Credit note",
                    FieldName = "",
                    FieldVisible = true,
                    FieldType = DbType.Double,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Credit note can be 1 or 2",
                    FieldFormula = "Case when SUM(Case when Transactions.Debit = 0 then transactions.Priceoverwrite*-1 else transactions.Priceoverwrite end) > 0 then 1 else 2 end",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "b592093e-adfa-4f4f-b78e-7a2140cd5240",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "Creditor",
                    FieldName = "Transactions.Payment",
                    FieldVisible = true,
                    FieldType = DbType.Byte,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Creditor or debitor",
                    FieldFormula = "Case when Transactions.Payment = 14 then 'K' else 'D' end",
                    DiffAccountOutput = "",
                    FilterFormula = "",
                    Filter = new FilterPaymentTypeClass() {  Inc_Exc = FilterInc_Exc.Exclude, SelectionList = new string[] {Meldevio.TypeLibrary.EconomyTL.PaymentType.Cash.ToString(), Meldevio.TypeLibrary.EconomyTL.PaymentType.DirectMiscellaneousDebit.ToString()}}
                },
                new FieldClass()
                { 
                    FieldID = "8d3e07df-a749-4811-a232-11a80c0cceac",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "Fullname",
                    FieldName = "",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Concatenation of firstname and lastname from ReservationAddres table.",
                    FieldFormula = @"(ReservationAddress.FirstName + '  ' + ReservationAddress.LastName)",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "2D0B438A-8958-40B2-BE48-09CF5E7F77A6",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "Address1",
                    FieldName = "ReservationAddress.Address1",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress Address1",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "A4A683B9-8995-4DFE-942F-BE1799C19602",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "Address2",
                    FieldName = "ReservationAddress.Address2",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress Address2",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "C72A62CA-17AE-4E86-B80F-29F82D8C003B",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "Address3",
                    FieldName = "ReservationAddress.Address3",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress Address3",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "846E41D7-98B0-4E24-A434-541EB331242F",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "ZipCode",
                    FieldName = "ReservationAddress.ZipCode",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress ZipCode",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "5F3F2113-6980-4F68-9126-D5D315D60D41",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "City",
                    FieldName = "ReservationAddress.City",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress City",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "7144FE53-6C40-4BDC-891B-F8ED9F067972",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "CountryName",
                    FieldName = "Countries.CountryName",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Countries CountryName",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "28ef8389-8bfa-4438-bca4-d06b99aeef09",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "CountryCode",
                    FieldName = "ReservationAddress.CountryCode",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress CountryCode",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "4625140C-4A63-4DB5-BAC6-6954A3264253",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "Phone",
                    FieldName = "ReservationAddress.Phone",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress Phone",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "E186AF31-30A0-4AF1-91B9-DFB975B45445",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "Fax",
                    FieldName = "ReservationAddress.Fax",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress Fax",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "EC2B488A-C54A-4F82-BC34-4BE0B6EFD235",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "AttentionName",
                    FieldName = "ReservationAddress.AttentionName",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress AttentionName",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "5CFB99EE-CAD3-41A7-912B-3487357D1EC3",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "PaymentAfterMonth",
                    FieldName = "ReservationAddress.PaymentAfterMonth",
                    FieldVisible = true,
                    FieldType = DbType.Int16,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress PaymentAfterMonth",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = "",
                    ControlByCollection =
                    {
                        new ControlFieldByHSClass()
                        {
                            // Ties PaymentAfterMonth to the "Export payment terms" checkbox, whose
                            // ID is repeated here as Argument1_Value. The expected value "True"
                            // matches the string form of a checked box, while the item's stored
                            // default is "False". The item is found only through this ID string,
                            // so a typo or a changed GUID on either side breaks the link without
                            // any error. Compare_Value and the two Condition values are copied
                            // unchanged on every UserInterface-controlled field in this list, so
                            // new controlled fields should use the same set unless the evaluator's
                            // rules are known.
                            ControlFieldType_Value = ControlFieldType.UserInterface,
                            Argument1_Value = "94A23748-F1CF-4544-B35D-65E92841B011",
                            Compare_Value = 0,
                            Value_Value = "True",
                            Argument2_Value = 0,
                            Condition1_Value = 2,
                            Condition2_Value = 1
                        }
                    }
                },
                new FieldClass()
                {

                    FieldID = "45128449-82B4-4A31-9A40-5DF978B5B977",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "PaymentAfterDays",
                    FieldName = "ReservationAddress.PaymentAfterDays",
                    FieldVisible = true,
                    FieldType = DbType.Int16,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress PaymentAfterDays",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = "",
                    ControlByCollection =
                    {
                        new ControlFieldByHSClass()
                        {
                            // PaymentAfterDays is driven by the same "Export payment terms"
                            // checkbox as PaymentAfterMonth just above, through an identical
                            // control entry, so the two fields switch together. The DueToPayDays
                            // formula at the end of the list reads both ReservationAddress columns
                            // directly, not through these fields. It is therefore not tied to this
                            // checkbox and computes its date whatever the checkbox holds.
                            ControlFieldType_Value = ControlFieldType.UserInterface,
                            Argument1_Value = "94A23748-F1CF-4544-B35D-65E92841B011",
                            Compare_Value = 0,
                            Value_Value = "True",
                            Argument2_Value = 0,
                            Condition1_Value = 2,
                            Condition2_Value = 1
                        }
                    }
                },
                new FieldClass()
                {
                    FieldID = "6CEA9CF3-436B-4F32-B3E5-9A55F78A9FE0",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "Reservations Voucher",
                    FieldName = "Reservations.Voucher",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Reservations Voucher",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = "",
                    ControlByCollection =
                    {
                        new ControlFieldByHSClass()
                        {
                            // Reservations Voucher is linked here to the "Export voucher" checkbox
                            // by that item's ID. Reservations is a LEFT join that matches on both
                            // ReferenceNumber and GuestNumber from the folio. When a folio has no
                            // matching reservation, this column comes back NULL for that row
                            // rather than dropping the row from the export. Because the field is
                            // GroupBy, such NULL values group together as one value.
                            ControlFieldType_Value = ControlFieldType.UserInterface,
                            Argument1_Value = "AD10D9AC-66C8-445A-AE36-080C203D86AE",
                            Compare_Value = 0,
                            Value_Value = "True",
                            Argument2_Value = 0,
                            Condition1_Value = 2,
                            Condition2_Value = 1
                        }
                    }
                },
                new FieldClass()
                {
                    FieldID = "7DC82298-B859-4BAE-B283-1913D577877D",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "AltResNo",
                    FieldName = "Reservations.AltResNo",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Reservations AltResNo",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = "",
                    ControlByCollection =
                    {
                        new ControlFieldByHSClass()
                        {
                            // AltResNo is linked to the "Export Alternativ Reservation Number"
                            // checkbox by that item's ID. Like the voucher field, it reads from
                            // the LEFT-joined Reservations table, so it can be NULL when the folio
                            // has no matching reservation. The ID string here has to match the
                            // settings entry exactly, including letter case, since no other value
                            // connects the two.
                            ControlFieldType_Value = ControlFieldType.UserInterface,
                            Argument1_Value = "F32F4C14-C052-4EBB-B565-E596521FF738",
                            Compare_Value = 0,
                            Value_Value = "True",
                            Argument2_Value = 0,
                            Condition1_Value = 2,
                            Condition2_Value = 1
                        }
                    }
                },
                new FieldClass()
                {
                    FieldID = "04afb101-0e69-4b0a-b842-6584ff89ed7e", 
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "CompanyForm",
                    FieldName = "",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "EAN number",
                    FieldFormula = "Isnull(ReservationAddress.CompanyForm,Customer.CompanyForm)",
                    DiffAccountOutput = "",
                    FilterFormula = "",
                    ControlByCollection =
                    {
                        new ControlFieldByHSClass()
                        {
                            // Ties the enabled CompanyForm field to the "Export companyform"
                            // checkbox by that item's ID. Its formula takes
                            // ReservationAddress.CompanyForm and falls back to
                            // Customer.CompanyForm only when the first is NULL. An empty string is
                            // not NULL, so it would be kept as is and the fallback skipped. Two
                            // disabled entries further down read each of those columns alone under
                            // the same OutputName.
                            ControlFieldType_Value = ControlFieldType.UserInterface,
                            Argument1_Value = "602B356E-B917-4BD7-9711-0289C912B28D",
                            Compare_Value = 0,
                            Value_Value = "True",
                            Argument2_Value = 0,
                            Condition1_Value = 2,
                            Condition2_Value = 1
                        }
                    }
                },
                new FieldClass()
                { 
                    FieldID = "B5895D74-4A7F-495B-81CA-BB771A4B176D",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "FolioNumber",
                    FieldName = "Folios.FolioNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Folios Folio Number",
                    FieldFormula = "", 
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "BBDAA41A-BCFA-40BC-A436-39B86771EB97",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "Customer number",
                    FieldName = "ReservationAddress.Link",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction =  FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress Link is the customer number",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "4D526ED6-35D3-4558-925C-3CF9561911DC",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "ReferenceNumber",
                    FieldName = "Folios.ReferenceNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Folios ReferenceNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "1FA37E1D-3235-446F-B443-2053D53CBFC8",
                    DefaultField = true, 
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "VATValue",
                    FieldName = "Transactions.VATValue",
                    FieldVisible = true,
                    FieldType = DbType.Decimal,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Transactions VATValue",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "42E2086C-1A69-419E-AC72-D7476824A544", 
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "FK_DepartmentNumber",
                    FieldName = "Transactions.FK_DepartmentNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int16,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Transactions FK_DepartmentNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "9F4C4981-1DEF-4570-A343-709A9D2081A5",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "TransactionText",
                    FieldName = "Transactions.Textoverwrite",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Transactions Textoverwrite",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "7242A688-BFE9-4297-B7C7-201DB0D2396C",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "Pieces",
                    FieldName = "Transactions.Pieces",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Transactions Pieces",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "3C512A73-49C2-4ED2-9202-FDDCB13E310B",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "AccountNumber",
                    FieldName = "Transactions.AccountNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Transactions AccountNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "0EEC923C-BCD7-4086-815F-EB6692F2E7E7",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "FirstName",
                    FieldName = "ReservationAddress.FirstName",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress FirstName",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "F1DE1A89-D0C1-432E-9906-584D528C4D3B",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "LastName",
                    FieldName = "ReservationAddress.LastName",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress LastName",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "B9D70ACB-DADE-44A4-BD2D-F60A4EE175FD", 
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "GlobalTransactionNumber",
                    FieldName = "Transactions.GlobalTransactionNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Transactions GlobalTransactionNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "7848236A-CEEA-495B-941C-13BEDDA69E13",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "Payment",
                    FieldName = "Transactions.Payment",
                    FieldVisible = true,
                    FieldType = DbType.Byte,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Transactions Payment",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = "",
                    Filter = new FilterPaymentTypeClass() { Inc_Exc = FilterInc_Exc.Include }
                },
                new FieldClass()
                { 
                    FieldID = "CC0552B2-6C70-436E-A3BD-056B18120F2A",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "CurrencyNumber",
                    FieldName = "Transactions.CurrencyNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Transactions CurrencyNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "4E0C208B-A188-4C81-8AE7-303F1C04580E",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "EMail",
                    FieldName = "ReservationAddress.EMail",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress EMail",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "6E4A410E-42B9-4AA4-B081-3EECFE5464E2",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "CompanyForm",
                    FieldName = "ReservationAddress.CompanyForm",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress CompanyForm",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "AE82A52D-A7E4-44DB-B12A-040DA1558BBD",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "InvoiceNumber",
                    FieldName = "Invoices.InvoiceNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Invoices InvoiceNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "F04294E0-32AD-4475-95C2-25E4D1255CC4",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "CreditMax",
                    FieldName = "Customer.CreditMax",
                    FieldVisible = true,
                    FieldType = DbType.Decimal,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer CreditMax",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "2B8F0FFD-C5DE-4EC3-AECA-8A2F9CEDAB00", 
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "DEBTORACCOUNT",
                    FieldName = "Customer.DEBTORACCOUNT",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer DEBTORACCOUNT",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "363C5132-4F9F-4230-A9E0-301C167442D2",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "CurrencyCode",
                    FieldName = "Countries.CurrencyCode",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Countries CurrencyCode",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "4D36C6AC-E0AE-4CCD-9399-2D2EF729B3B7",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "CompanyNumber",
                    FieldName = "Customer.CompanyNumber",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer CompanyNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "69CEF4D1-563E-49F5-978D-7D9FAD2D8FB3",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "EstablishDate",
                    FieldName = "Customer.EstablishDate",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer EstablishDate",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "7241D0C9-1E0A-42F7-A6F4-8365E00C4B96", 
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "ArchiveDate",
                    FieldName = "Customer.ArchiveDate",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer ArchiveDate",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "1A030526-B0E4-498F-B5E8-610406EF3F2F",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "PhoneNumber",
                    FieldName = "Customer.PhoneNumber",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer PhoneNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "F52434BE-C581-47FA-8782-21869DAB77C3",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "ExternDebitorNumber",
                    FieldName = "Customer.ExternDebitorNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer ExternDebitorNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "76B3DEC0-0DCA-4EC2-8775-22A8EF89C6E9",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "CustomerTypeNumber", 
                    FieldName = "Customer.CustomerTypeNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int16,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer CustomerTypeNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "76DF30F3-58B0-48D7-BCAA-C4B25C0D9223",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "MemberCardNumber",
                    FieldName = "Customer.MemberCardNumber",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer MemberCardNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "E351CBC3-F0E3-4D36-A9F4-AD4E35E55522", 
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "CompanyNumber",
                    FieldName = "Customer.CompanyNumber",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer CompanyNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "87013751-2988-4944-8D14-F9C677D04433",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "PaymentAfterMonth",
                    FieldName = "Customer.PaymentAfterMonth",
                    FieldVisible = true,
                    FieldType = DbType.Int16,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer PaymentAfterMonth",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "1D9426C8-65F0-4AB2-867F-3F19FE6785D0",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "PaymentAfterDays",
                    FieldName = "Customer.PaymentAfterDays",
                    FieldVisible = true,
                    FieldType = DbType.Int16,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer PaymentAfterDays",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "B596D02A-7FE9-4B86-BBD2-68E4B013F97C",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "Email",
                    FieldName = "Customer.email",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer email",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "75D4DDA0-B59A-4C47-8900-5908710EDAC8",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "CompanyForm",
                    FieldName = "Customer.CompanyForm",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer CompanyForm",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "4749F73A-A194-498E-87DD-8A634B9B241C",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "FlagA",
                    FieldName = "Customer.FlagA",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer FlagA",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "ECAE0126-99BB-496E-ADC0-2EF4974090E8",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "FlagB",
                    FieldName = "Customer.FlagB",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer FlagB",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "780282EA-A3F3-40CE-BEC4-62FE7764DE22",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "FlagC",
                    FieldName = "Customer.FlagC",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer FlagC",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "BFFA809F-02E9-4CC6-98F7-03FC07D191A6",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "FlagD",
                    FieldName = "Customer.FlagD",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer FlagD",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "52917C01-3136-4A4B-A548-CE03BA5AEC01",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "CellPhoneNumber",
                    FieldName = "Customer.CellPhoneNumber",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer CellPhoneNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "880EAB8A-8581-40C5-A420-0E91F690774B",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "WWWAddress",
                    FieldName = "Customer.WWWAddress",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer WWWAddress",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "efd5eef9-e78e-4f78-a12e-7ef147aeeb1b",
                    DefaultField = true,
                    FieldEnabled = true,
                    GroupByEnabled = true,
                    OutputName = "HotelNumber1",
                    FieldName = "",
                    FieldVisible = false,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Hotelnumber resolved from customer table via Transactions.HotelCustomerNumber",
                    FieldFormula = "(select top 1 HotelNumber from Customer (nolock) where CustomerNumber = (Transactions.HotelCustomerNumber))",
                    DiffAccountOutput = "",
                    FilterFormula = "",
                    ControlByCollection =
                    {
                        new ControlFieldByHSClass()
                        {
                            // Unlike the checkbox entries, this one is keyed to a hotel setup
                            // value: Argument1_Value names the setup item CentralBookingType and
                            // Value_Value is "7". Since FieldVisible is false, HotelNumber1 is
                            // enabled but not shown. Its formula is a correlated subquery that
                            // takes the HotelNumber of the customer named by
                            // Transactions.HotelCustomerNumber. TOP 1 with no ORDER BY returns one
                            // arbitrary row if that customer number occurs more than once. If no
                            // row matches, the subquery gives NULL. The two StepNextCondition
                            // flags appear only on this entry.
                            ControlFieldType_Value = ControlFieldType.HotelSetup,
                            Argument1_Value = "CentralBookingType",
                            Compare_Value = 0,
                            Value_Value = "7",
                            Argument2_Value = 0,
                            Condition1_Value = 2,
                            Condition2_Value = 1,
                            StepNextCondition_Value1 = true,
                            StepNextCondition_Value2 = false
                        }
                    }
                },
                new FieldClass()
                {
                    FieldID = "2E8F3500-4C92-4593-B3C5-471999167E20", 
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "HotelNumber2",
                    FieldName = "T_LegacyMultiPurposeView.HotelNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "T_LegacyMultiPurposeView HotelNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = @"T_LegacyMultiPurposeView.HotelNumber in ({DominoHotelNumberListEnum})"
                },
                new FieldClass()
                {
                    FieldID = "762CE351-F977-4DE5-BB88-84A9E9C2BFDC", 
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "HotelCustomerNumber",
                    FieldName = "Transactions.HotelCustomerNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int32,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Transactions HotelCustomerNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "50410629-CEDB-47D2-AA4A-F02E3B62ACF4", 
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "ArrivalDate",
                    FieldName = "Reservations.ArrivalDate",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Reservations ArrivalDate",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "182FD2D6-61A6-4C5E-8430-3462A5063865", 
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "DepartureDate",
                    FieldName = "Reservations.DepartureDate",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Reservations DepartureDate",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "93A719DA-5402-4D02-94AD-9D886217E58B",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "LastName", 
                    FieldName = "T_LegacyMultiPurposeView.LastName",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "T_LegacyMultiPurposeView LastName",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "E0A0301F-A738-4561-A5D8-80070842A116",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "GuestNumber", 
                    FieldName = "Reservations.GuestNumber",
                    FieldVisible = true,
                    FieldType = DbType.Int16,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Reservations GuestNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "D2242228-C94E-49EE-A394-BA2833DB1D44",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "Title",
                    FieldName = "ReservationAddress.Title",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "ReservationAddress Title",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "9977FF14-24A9-401A-B1CC-DEDBCEE5CD90",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "PhoneNumber", 
                    FieldName = "Customer.PhoneNumber",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Customer PhoneNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                { 
                    FieldID = "9455588C-3795-417F-B11E-2CD667ECA192",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "Code", 
                    FieldName = "Accounts.Code",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Accounts Code",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "D538A57A-912F-4D49-BFCE-E5618C1A275A", 
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "SocialSecurityNumber",
                    FieldName = "Personel.SocialSecurityNumber",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Personel SocialSecurityNumber",
                    FieldFormula = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass() 
                {
                    FieldID = "6b8c6f1f-58b0-4235-87ca-9f2fb6658890",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "KID/OCR",
                    FieldName = "",
                    FieldVisible = true,
                    FieldType = DbType.String,
                    FieldFormat = "",
                    FieldFunction =FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Returns KID/OCR number calculated from other system fields.",
                    FieldFormula = @"convert(varchar,isnull((CASE WHEN CB.CustomerNumber is NULL THEN ReservationAddress.Link ELSE CB.CustomerNumber END), 0)) + ',' + isnull((CASE WHEN CB.CustomerNumber is NULL THEN Customer.PhoneNumber ELSE CB.PhoneNumber END), '') + ',' + convert(varchar,isnull(Folios.ReferenceNumber,0)) + ',' + convert(varchar,isnull(Reservations.GuestNumber,0)) + ',' + convert(varchar,isnull(Invoices.InvoiceNumber,0)) + ',' + convert(varchar,isnull(Invoices.BillNumber,0)) + ',' + convert(varchar,isnull(HotelCustomer.HotelNumber,0)) + ',' + convert(varchar,isnull(HotelCustomer.ExternDebitorNumber,0))",
                    PostFieldEditStatic = "{Kid_OCR(InvoicePaymentIdentification = Auto)}",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                },
                new FieldClass()
                {
                    FieldID = "d78ecf97-a4d5-43fe-a44c-80185982b7eb",
                    DefaultField = true,
                    FieldEnabled = false,
                    GroupByEnabled = true,
                    OutputName = "DueToPayDays",
                    FieldName = "",
                    FieldVisible = true,
                    FieldType = DbType.DateTime,
                    FieldFormat = "dd.MM.yyyy",
                    FieldFunction = FieldFunction.GroupBy,
                    FieldAuthor = FieldAuthor.User,
                    Description = "Calculates the due date.",
                    FieldFormula = "DATEADD(day, DATEDIFF(day, Invoices.DateTimeStamp ,DATEADD(month, ReservationAddress.PaymentAfterMonth, DATEADD(day, ReservationAddress.PaymentAfterDays, Invoices.DateTimeStamp))), Invoices.DateTimeStamp)",
                    PostFieldEditStatic = "",
                    DiffAccountOutput = "",
                    FilterFormula = ""
                }
            };
            #endregion
        }
    }
}
