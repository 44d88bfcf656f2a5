/*
 * Builds, once, the default query setup, settings and field list that a new bookkeeping template
 * starts from. The static constructor fills three public static fields. The first is the base SQL
 * over Transactions with its joins and filter. The second is ten user interface settings for file
 * paths, general options and error mail. The third is eleven field definitions that group the
 * day's transactions and sum their amounts. Nothing here runs SQL: the clauses and the
 * placeholders in braces are handed on as text to whatever composes and resolves the query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static Meldevio.TypeLibrary.EconomyExportTL;

namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// Defaults of a new bookkeeping template: the day's transactions summed per account (and
    /// department and hotel), with and without VAT. The field IDs are the ones the default
    /// output tree links to (TemplateOutClass.InitializeToDefault); a rounding difference goes
    /// to the diff account.
    /// </summary>
    public static class BookkeepingDefintion
    {
        /// <summary>
        /// Shared default query parts. Since this is a single static instance, changing it in place
        /// changes the default for every later user, so copy it before editing.
        /// </summary>
        public static GlobalSQLClass DefaultGlobalSQL;
        /// <summary>
        /// The default settings list, also one shared instance for the whole process.
        /// </summary>
        public static List<UserInterfaceItemClass> DefaultUserInterfaceItems;
        /// <summary>
        /// The default field list, shared like the two above. Every entry sets DefaultField to
        /// true, while a field read from a template without that key gets false. The last entry,
        /// AltResNo, starts disabled. Its two LEFT JOINs keep transactions that have no folio or
        /// reservation, so when it is switched on those rows still count, with a null AltResNo.
        /// </summary>
        public static List<FieldClass> DefaultFieldCollection;

        /// <summary>
        /// Runs once, before the first access to any of the three fields, so all of them are ready
        /// together. An exception here would leave the type unusable for the rest of the process,
        /// since every later access fails with a type initialization error.
        /// </summary>
        static BookkeepingDefintion()
        {
            // Transactions is the base table, and each row is joined to its account and to its
            // hotel customer, aliased HotelCustomer so that fields can name it. Both joins are
            // INNER, so a transaction whose account number or hotel customer number has no match
            // drops out of every sum. The where clause then keeps only rows whose MovedDeleted is
            // 0.
            DefaultGlobalSQL = new GlobalSQLClass()
            {
                BaseTable = "Transactions",
                GlobalJoins = new List<GlobalJoins>()
                {
                    new GlobalJoins()
                    {
                        // Each join is a complete SQL clause held as one string. The alias
                        // HotelCustomer set in the next join is what the Hotel Number field refers
                        // to, so renaming the alias there means changing that field as well.
                        Condition1_Value = "INNER JOIN Accounts WITH (NOLOCK) ON Accounts.AccountNumber = Transactions.AccountNumber"
                    },
                    new GlobalJoins()
                    {
                        Condition1_Value = "INNER JOIN Customer HotelCustomer WITH (NOLOCK) ON HotelCustomer.CustomerNumber = Transactions.HotelCustomerNumber"
                    }
                },
                GlobalWhereClause = new string[] { "Transactions.MovedDeleted = 0" }
            };


            // Ten settings in three groups: File location, General and Error handling settings.
            // Most items start with UserValue equal to DefaultValue; Email From is the exception,
            // with an empty user value. Check items hold their state as the text from
            // Convert.ToString(false), which is "False", so readers parse a string rather than
            // test a bool. Every item is enabled and owned by the system.
            DefaultUserInterfaceItems = new List<UserInterfaceItemClass>()
            #region UserInterfaceItems
            {
                new UserInterfaceItemClass(){Name = "Export path day", ID = "E42CE1B5-6B05-4854-81B5-F2060742C6E1", Type = UserInterfaceItemType.Path, UserValue = @"C:\Hotel\Day", DefaultValue = @"C:\Hotel\Day", Group = "File location", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Export path period", ID = "14C68163-DF08-42EB-ADB3-39D13DD38A9F", Type = UserInterfaceItemType.Path, UserValue = @"C:\Hotel\Period", DefaultValue = @"C:\Hotel\Period", Group = "File location", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Decimal delimiter", ID = "8B005219-D42B-4B14-A3EE-63E447F3FBFB", Type = UserInterfaceItemType.Char, UserValue = "", DefaultValue = "", Group = "General", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Split domino export files", ID = "5E800E9C-9C81-4695-8482-2D2DCFCA009E", Type = UserInterfaceItemType.Check, UserValue = Convert.ToString(false), DefaultValue = Convert.ToString(false), Group = "General", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Email Recipients", ID = "2FEC014E-7E66-4935-A72E-6A31806625B3", Type = UserInterfaceItemType.String, UserValue = "", DefaultValue = "", Group = "Error handling settings", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "SMPT Host", ID = "F3D33BD1-ACBE-4A12-8705-61D6853D778E", Type = UserInterfaceItemType.String, UserValue = "", DefaultValue = "", Group = "Error handling settings", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Email From", ID = "D8CAB8B6-2DE1-42C0-BF40-D8B81D69B261", Type = UserInterfaceItemType.String, UserValue = "", DefaultValue = "noreply@sender.example", Group = "Error handling settings", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "User (optional)", ID = "7AAEF533-1D7A-4ADA-AC70-2CA761E4A0C8", Type = UserInterfaceItemType.String, UserValue = "", DefaultValue = "", Group = "Error handling settings", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Password (optional)", ID = "36B15EAD-BA06-46DA-B211-FFE63323658E", Type = UserInterfaceItemType.Password, UserValue = "", DefaultValue = "", Group = "Error handling settings", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System},
                new UserInterfaceItemClass(){Name = "Ignore export file if empty", ID = "F23F9349-685D-4E13-8869-E874128C8301", Type = UserInterfaceItemType.Check, UserValue = Convert.ToString(false), DefaultValue = Convert.ToString(false), Group = "General", Enabled = true, ItemOwner = UserInterfaceItemClass.ItemOwnerType.System}
            };
            #endregion


            // GroupBy fields set what one output line is for: each distinct date, account number,
            // account text, account code, the two department numbers and the hotel number. Sum
            // fields carry their own SUM formula, in which a row with Debit = 0 counts negative. A
            // credit row with PriceOverwrite 125 and VATValue 25 adds -100 without VAT, -125 with
            // VAT and -25 VAT; a debit row adds +100, +125 and +25. So without VAT plus VAT equals
            // with VAT. A null VATValue counts as 0, which puts the whole price in the without-VAT
            // sum.
            DefaultFieldCollection = new List<FieldClass>()
            #region Fields
            {
                new FieldClass()
                {
                    // The day filter compares the date as SQL Server style 112 text, an
                    // eight-digit year, month and day string, so whatever {DateEnum} resolves to
                    // must have that form for rows to match. Normal lines print the date as
                    // dd.MM.yyyy, but the diff line prints it as yyyy-MM-dd through the DateFormat
                    // inside its placeholder. Only this field and the account number carry a
                    // SortNumber in the defaults.
                    FieldID = "BE2BB727-D903-40B1-8749-C7C507F039D7",
                    DefaultField = true,
                    OutputName = "DateStamp",
                    FieldName = "Transactions.DateStamp",
                    FieldType = DbType.DateTime,
                    FieldFormat = "dd.MM.yyyy",
                    FieldFunction = FieldFunction.GroupBy,
                    Description = "Transactions DateStamp, the day exported",
                    SortNumber = 0,
                    DiffAccountOutput = "{DateEnum(DateFormat = yyyy-MM-dd)}",
                    FilterFormula = "convert(varchar,Transactions.DateStamp,112) = {DateEnum}"
                },
                new FieldClass()
                {
                    FieldID = "D8F71C08-9C6A-41E5-B38A-F628664B46D9",
                    DefaultField = true,
                    OutputName = "Account Number",
                    FieldName = "Accounts.AccountNumber",
                    FieldType = DbType.Int32,
                    FieldFunction = FieldFunction.GroupBy,
                    Description = "Accounts AccountNumber",
                    SortNumber = 1,
                    DiffAccountOutput = "{DiffAccountNumber}"
                },
                new FieldClass()
                {
                    FieldID = "E1573BEF-5999-4690-A56C-8580654BA317",
                    DefaultField = true,
                    OutputName = "Account Text",
                    FieldName = "Accounts.AccountText",
                    FieldType = DbType.String,
                    FieldFunction = FieldFunction.GroupBy,
                    Description = "Accounts AccountText",
                    DiffAccountOutput = "{DiffAccountText}"
                },
                new FieldClass()
                {
                    FieldID = "2546131A-B60B-4E4F-8099-DAAEBC358370",
                    DefaultField = true,
                    OutputName = "PriceOverWrite Without Vat",
                    FieldType = DbType.Double,
                    FieldFormat = "0.00",
                    FieldFunction = FieldFunction.Sum,
                    Description = "Sum of the day's amounts without VAT, credit negative",
                    FieldFormula = "SUM(Case when Transactions.Debit = 0 then (Transactions.PriceOverwrite - ISNULL(Transactions.VATValue, 0))*-1 else Transactions.PriceOverwrite - ISNULL(Transactions.VATValue, 0) end)",
                    DiffAccountOutput = "{SumField_DiffOutput}"
                },
                new FieldClass()
                {
                    FieldID = "A543E2AF-17D7-4ED3-AD22-29DC0BB13BAF",
                    DefaultField = true,
                    OutputName = "PriceOverWrite With Vat",
                    FieldType = DbType.Double,
                    FieldFormat = "0.00",
                    FieldFunction = FieldFunction.Sum,
                    Description = "Sum of the day's amounts with VAT, credit negative",
                    FieldFormula = "SUM(Case when Transactions.Debit = 0 then Transactions.PriceOverwrite*-1 else Transactions.PriceOverwrite end)",
                    DiffAccountOutput = "{SumField_DiffOutput}"
                },
                new FieldClass()
                {
                    FieldID = "26e1cc06-97bb-4b4a-825d-c5535b022ad4",
                    DefaultField = true,
                    OutputName = "PriceOverWrite Vat",
                    FieldType = DbType.Double,
                    FieldFormat = "0.00",
                    FieldFunction = FieldFunction.Sum,
                    Description = "Sum of the day's VAT, credit negative",
                    FieldFormula = "SUM(Case when Transactions.Debit = 0 then convert(float, ISNULL(Transactions.VATValue, 0))*-1 else convert(float, ISNULL(Transactions.VATValue, 0)) end)",
                    DiffAccountOutput = "{SumField_DiffOutput}"
                },
                new FieldClass()
                {
                    FieldID = "C8C97274-D114-4458-A1D0-1761423E6002",
                    DefaultField = true,
                    OutputName = "Accounts Code",
                    FieldName = "Accounts.Code",
                    FieldType = DbType.String,
                    FieldFunction = FieldFunction.GroupBy,
                    Description = "Accounts Code",
                    DiffAccountOutput = "{DiffAccountCode}"
                },
                new FieldClass()
                {
                    FieldID = "BFDE5227-6E50-478D-BDC1-3042F31D1565",
                    DefaultField = true,
                    OutputName = "Department Number 1",
                    FieldName = "Transactions.FK_DepartmentNumber",
                    FieldType = DbType.Int16,
                    FieldFunction = FieldFunction.GroupBy,
                    Description = "Department of the transaction"
                },
                new FieldClass()
                {
                    FieldID = "EA1CF3AC-DD6A-4A71-B8E6-977EA8FBEF92",
                    DefaultField = true,
                    OutputName = "Department Number 2",
                    FieldName = "Accounts.ExportDepartmentNumber",
                    FieldType = DbType.Int32,
                    FieldFunction = FieldFunction.GroupBy,
                    Description = "Export department of the account"
                },
                new FieldClass()
                {
                    FieldID = "8A3F9697-C0C4-4A1F-90D3-94E59AAC373C",
                    DefaultField = true,
                    OutputName = "Hotel Number",
                    FieldName = "HotelCustomer.HotelNumber",
                    FieldType = DbType.Int32,
                    FieldFunction = FieldFunction.GroupBy,
                    Description = "Hotel number of the transaction's hotel customer"
                },
                new FieldClass()
                {
                    FieldID = "627F4900-A151-4B7C-863D-596B7DBA77B6",
                    DefaultField = true,
                    FieldEnabled = false,
                    OutputName = "AltResNo",
                    FieldName = "Reservations.AltResNo",
                    FieldType = DbType.String,
                    FieldFunction = FieldFunction.GroupBy,
                    Description = "Reservations AltResNo (splits the sums per reservation)",
                    Joins = new string[]
                    {
                        "LEFT JOIN FOLIOS WITH (NOLOCK) ON FOLIOS.FolioNumber = Transactions.FolioNumber",
                        "LEFT JOIN Reservations WITH (NOLOCK) ON Reservations.ReferenceNumber = FOLIOS.ReferenceNumber AND Reservations.GuestNumber = FOLIOS.GuestNumber"
                    }
                }
            };
            #endregion
        }
    }
}
