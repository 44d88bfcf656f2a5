// Stand-in for the e-conomic API client library: the local store of one agreement that takes the place of
// the web service. One XML file (XmlSerializer), named by the environment variable ECONOMIC_API_STORE,
// default EconomicStore.xml in the program's folder; every change is written back at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Economic.Api.Data
{
    /// <summary>A cash-book row as the caller fills it in before CashBookEntry.CreateFromDataArray.</summary>
    public interface ICashBookEntryData
    {
        int VoucherNumber { get; set; }
        DateTime Date { get; set; }
        IAccount Account { get; set; }
        IAccount ContraAccount { get; set; }
        decimal? Amount { get; set; }
        ICurrency Currency { get; set; }
        string Text { get; set; }
        IVatAccount VatAccount { get; set; }
        IDepartment Department { get; set; }
        IDebtor Debtor { get; set; }
        int? DebtorInvoiceNumber { get; set; }
        DateTime? DueDate { get; set; }
    }

    [XmlRoot("EconomicStore")]
    public class EconomicStore
    {
        public int AgreementNumber;
        public string UserName;
        public string Password;
        /// <summary>The last voucher number given out; the next entry takes the one after it.</summary>
        public int LastVoucherNumber;
        public List<AccountRecord> Accounts = new List<AccountRecord>();
        public List<CashBookRecord> CashBooks = new List<CashBookRecord>();
        public List<DebtorGroupRecord> DebtorGroups = new List<DebtorGroupRecord>();
        public List<DebtorRecord> Debtors = new List<DebtorRecord>();
        public List<VatAccountRecord> VatAccounts = new List<VatAccountRecord>();
        public List<DepartmentRecord> Departments = new List<DepartmentRecord>();
        public List<CurrencyRecord> Currencies = new List<CurrencyRecord>();
        public List<TermOfPaymentRecord> TermsOfPayment = new List<TermOfPaymentRecord>();
        public List<CashBookEntryRecord> CashBookEntries = new List<CashBookEntryRecord>();

        string path;

        public static string StorePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("ECONOMIC_API_STORE") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EconomicStore.xml");
            }
        }

        public static EconomicStore Load()
        {
            EconomicStore store;
            using (var stream = File.OpenRead(StorePath))
                store = (EconomicStore)new XmlSerializer(typeof(EconomicStore)).Deserialize(stream);
            store.path = StorePath;
            foreach (var d in store.DebtorGroups) d.Attach(store);
            foreach (var d in store.Debtors) d.Attach(store);
            foreach (var e in store.CashBookEntries) e.Attach(store);
            return store;
        }

        internal void Save()
        {
            using (var stream = File.Create(path))
                new XmlSerializer(typeof(EconomicStore)).Serialize(stream, this);
        }

        internal void Add<T>(List<T> list, T record) where T : StoreRecord
        {
            list.Add(record);
            record.Attach(this);
            Save();
        }
    }

    /// <summary>A record that writes the store back when one of its values is set after it was stored.</summary>
    public abstract class StoreRecord
    {
        internal EconomicStore Store;
        bool stored;

        internal void Attach(EconomicStore store) { Store = store; stored = true; }

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            if (stored) Store.Save();
        }
    }

    [XmlType("Account")]
    public class AccountRecord : StoreRecord, IAccount
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public AccountType Type { get; set; }
    }

    [XmlType("CashBook")]
    public class CashBookRecord : StoreRecord, ICashBook
    {
        public int Number { get; set; }
        public string Name { get; set; }
    }

    [XmlType("DebtorGroup")]
    public class DebtorGroupRecord : StoreRecord, IDebtorGroup
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public IDebtor[] GetDebtors() { return Store.Debtors.FindAll(d => d.GroupNumber == Number).ToArray(); }
    }

    [XmlType("VatAccount")]
    public class VatAccountRecord : StoreRecord, IVatAccount
    {
        public string VatCode { get; set; }
        public int AccountNumber { get; set; }
    }

    [XmlType("Department")]
    public class DepartmentRecord : StoreRecord, IDepartment
    {
        public int Number { get; set; }
        public string Name { get; set; }
    }

    [XmlType("Currency")]
    public class CurrencyRecord : StoreRecord, ICurrency
    {
        public string Code { get; set; }
    }

    [XmlType("TermOfPayment")]
    public class TermOfPaymentRecord : StoreRecord, ITermOfPayment
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public TermOfPaymentType Type { get; set; }
        public int? Days { get; set; }
    }

    [XmlType("Debtor")]
    public class DebtorRecord : StoreRecord, IDebtor
    {
        string name, address, city, postalCode, phone, email;
        bool isAccessible;
        int? termOfPaymentId;

        public string Number { get; set; }
        public int GroupNumber { get; set; }
        public VatZone VatZone { get; set; }
        public bool IsAccessible { get { return isAccessible; } set { Set(ref isAccessible, value); } }
        public string Name { get { return name; } set { Set(ref name, value); } }
        public string Address { get { return address; } set { Set(ref address, value); } }
        public string City { get { return city; } set { Set(ref city, value); } }
        public string PostalCode { get { return postalCode; } set { Set(ref postalCode, value); } }
        public string TelephoneAndFaxNumber { get { return phone; } set { Set(ref phone, value); } }
        public string Email { get { return email; } set { Set(ref email, value); } }
        public int? TermOfPaymentId { get { return termOfPaymentId; } set { Set(ref termOfPaymentId, value); } }

        [XmlIgnore]
        public ITermOfPayment TermOfPayment
        {
            get { return Store.TermsOfPayment.Find(t => t.Id == TermOfPaymentId); }
            set { TermOfPaymentId = value == null ? (int?)null : value.Id; }
        }
    }

    /// <summary>
    /// A cash-book entry. References to accounts, debtor and so on are kept as their numbers or codes. A row
    /// made by CashBookEntryData.Create is only the caller's until it is stored.
    /// </summary>
    [XmlType("CashBookEntry")]
    public class CashBookEntryRecord : StoreRecord, ICashBookEntryData
    {
        int voucherNumber, cashBookNumber;
        CashBookEntryType type;
        DateTime date;
        DateTime? dueDate;
        int? accountNumber, contraAccountNumber, departmentNumber, debtorInvoiceNumber;
        decimal? amount;
        string currencyCode, text, vatCode, debtorNumber;

        internal static CashBookEntryRecord New(EconomicStore store, CashBookEntryType type, ICashBook cashBook, IDebtor debtor, IAccount account, IAccount contraAccount)
        {
            var entry = new CashBookEntryRecord { Store = store, Type = type, CashBookNumber = cashBook.Number, Date = DateTime.Today };
            entry.Debtor = debtor;
            entry.Account = account;
            entry.ContraAccount = contraAccount;
            return entry;
        }

        public CashBookEntryType Type { get { return type; } set { Set(ref type, value); } }
        public int CashBookNumber { get { return cashBookNumber; } set { Set(ref cashBookNumber, value); } }
        public int VoucherNumber { get { return voucherNumber; } set { Set(ref voucherNumber, value); } }
        public DateTime Date { get { return date; } set { Set(ref date, value); } }
        public DateTime? DueDate { get { return dueDate; } set { Set(ref dueDate, value); } }
        public int? AccountNumber { get { return accountNumber; } set { Set(ref accountNumber, value); } }
        public int? ContraAccountNumber { get { return contraAccountNumber; } set { Set(ref contraAccountNumber, value); } }
        public decimal? Amount { get { return amount; } set { Set(ref amount, value); } }
        public string CurrencyCode { get { return currencyCode; } set { Set(ref currencyCode, value); } }
        public string Text { get { return text; } set { Set(ref text, value); } }
        public string VatCode { get { return vatCode; } set { Set(ref vatCode, value); } }
        public int? DepartmentNumber { get { return departmentNumber; } set { Set(ref departmentNumber, value); } }
        public string DebtorNumber { get { return debtorNumber; } set { Set(ref debtorNumber, value); } }
        public int? DebtorInvoiceNumber { get { return debtorInvoiceNumber; } set { Set(ref debtorInvoiceNumber, value); } }

        [XmlIgnore]
        public IAccount Account
        {
            get { return Store.Accounts.Find(a => a.Number == AccountNumber); }
            set { AccountNumber = value == null ? (int?)null : value.Number; }
        }

        [XmlIgnore]
        public IAccount ContraAccount
        {
            get { return Store.Accounts.Find(a => a.Number == ContraAccountNumber); }
            set { ContraAccountNumber = value == null ? (int?)null : value.Number; }
        }

        [XmlIgnore]
        public ICurrency Currency
        {
            get { return Store.Currencies.Find(c => c.Code == CurrencyCode); }
            set { CurrencyCode = value == null ? null : value.Code; }
        }

        [XmlIgnore]
        public IVatAccount VatAccount
        {
            get { return Store.VatAccounts.Find(v => v.VatCode == VatCode); }
            set { VatCode = value == null ? null : value.VatCode; }
        }

        [XmlIgnore]
        public IDepartment Department
        {
            get { return Store.Departments.Find(d => d.Number == DepartmentNumber); }
            set { DepartmentNumber = value == null ? (int?)null : value.Number; }
        }

        [XmlIgnore]
        public IDebtor Debtor
        {
            get { return Store.Debtors.Find(d => d.Number == DebtorNumber); }
            set { DebtorNumber = value == null ? null : value.Number; }
        }

        /// <summary>Removes the stored entry; its voucher number, when it was the last given out and no other entry has it, is free again.</summary>
        public void Delete()
        {
            Store.CashBookEntries.Remove(this);
            if (VoucherNumber == Store.LastVoucherNumber && !Store.CashBookEntries.Exists(e => e.VoucherNumber == VoucherNumber)) Store.LastVoucherNumber--;
            Store.Save();
        }
    }
}
