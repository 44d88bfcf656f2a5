// Stand-in for the e-conomic API client library (Economic.Api): only the types and members the e-conomic
// App (001) calls, written from those calls. Instead of the web service it works on a local store of one
// agreement (Data/EconomicStore.cs): ECONOMIC_API_STORE names the file, default EconomicStore.xml in
// the program's folder.
using System;
using System.Linq;
using Economic.Api.Data;

namespace Economic.Api
{
    public enum AccountType { Enterable, Heading }

    public enum CashBookEntryType { Deposit, Invoice }

    public enum VatZone { Abroad }

    public enum TermOfPaymentType { CurrentMonth }

    public interface IAccount { int Number { get; } string Name { get; } AccountType Type { get; } }

    public interface ICashBook { int Number { get; } string Name { get; } }

    public interface IDebtorGroup { int Number { get; } string Name { get; } IDebtor[] GetDebtors(); }

    public interface IVatAccount { string VatCode { get; } }

    public interface IDepartment { int Number { get; } string Name { get; } }

    public interface ICurrency { string Code { get; } }

    public interface ITermOfPayment { int Id { get; } string Name { get; } TermOfPaymentType Type { get; } int? Days { get; } }

    /// <summary>A debtor kept in the store; every setter is stored at once.</summary>
    public interface IDebtor
    {
        string Number { get; }
        bool IsAccessible { get; set; }
        string Name { get; set; }
        string Address { get; set; }
        string City { get; set; }
        string PostalCode { get; set; }
        string TelephoneAndFaxNumber { get; set; }
        string Email { get; set; }
        ITermOfPayment TermOfPayment { get; set; }
    }

    /// <summary>
    /// One connection to an agreement. Connect checks agreement number, user and password against the store;
    /// every other member needs a connected session.
    /// </summary>
    public class EconomicSession
    {
        readonly string appId;
        EconomicStore store;

        public EconomicSession(string appId) { this.appId = appId; }

        internal EconomicStore Store
        {
            get
            {
                if (store == null) throw new InvalidOperationException("The session is not connected.");
                return store;
            }
        }

        /// <summary>Returns the new session's id; throws when the store has no such agreement or login.</summary>
        public string Connect(int agreementNumber, string userName, string password)
        {
            var s = EconomicStore.Load();
            if (s.AgreementNumber != agreementNumber || s.UserName != userName || s.Password != password)
                throw new Exception(string.Format("Access to agreement {0} denied for user '{1}': unknown agreement, user or password.", agreementNumber, userName));
            store = s;
            return Guid.NewGuid().ToString("N");
        }

        public void Disconnect() { store = null; }

        public AccountHandler Account { get { return new AccountHandler(this); } }
        public CashBookHandler CashBook { get { return new CashBookHandler(this); } }
        public CashBookEntryHandler CashBookEntry { get { return new CashBookEntryHandler(this); } }
        public CashBookEntryDataHandler CashBookEntryData { get { return new CashBookEntryDataHandler(this); } }
        public DebtorGroupHandler DebtorGroup { get { return new DebtorGroupHandler(this); } }
        public DebtorHandler Debtor { get { return new DebtorHandler(this); } }
        public VatAccountHandler VatAccount { get { return new VatAccountHandler(this); } }
        public DepartmentHandler Department { get { return new DepartmentHandler(this); } }
        public CurrencyHandler Currency { get { return new CurrencyHandler(this); } }
        public TermOfPaymentHandler TermOfPayment { get { return new TermOfPaymentHandler(this); } }
    }

    public abstract class Handler
    {
        readonly EconomicSession session;
        internal Handler(EconomicSession session) { this.session = session; }
        internal EconomicStore Store { get { return session.Store; } }
    }

    public class AccountHandler : Handler
    {
        internal AccountHandler(EconomicSession s) : base(s) { }
        public IAccount[] GetAll() { return Store.Accounts.ToArray(); }
        public IAccount FindByNumber(int number) { return Store.Accounts.Find(a => a.Number == number); }
    }

    public class CashBookHandler : Handler
    {
        internal CashBookHandler(EconomicSession s) : base(s) { }
        public ICashBook FindByName(string name) { return Store.CashBooks.Find(c => c.Name == name); }
    }

    public class DebtorGroupHandler : Handler
    {
        internal DebtorGroupHandler(EconomicSession s) : base(s) { }
        public IDebtorGroup[] GetAll() { return Store.DebtorGroups.ToArray(); }
    }

    public class DebtorHandler : Handler
    {
        internal DebtorHandler(EconomicSession s) : base(s) { }

        public IDebtor FindByNumber(string number) { return Store.Debtors.Find(d => d.Number == number); }

        public IDebtor Create(string number, IDebtorGroup group, string name, VatZone vatZone)
        {
            if (Store.Debtors.Exists(d => d.Number == number)) throw new Exception(string.Format("Debtor '{0}' already exists.", number));
            var debtor = new DebtorRecord { Number = number, GroupNumber = group.Number, Name = name, VatZone = vatZone };
            Store.Add(Store.Debtors, debtor);
            return debtor;
        }
    }

    public class VatAccountHandler : Handler
    {
        internal VatAccountHandler(EconomicSession s) : base(s) { }
        public IVatAccount FindByVatCode(string vatCode) { return Store.VatAccounts.Find(v => v.VatCode == vatCode); }
    }

    public class DepartmentHandler : Handler
    {
        internal DepartmentHandler(EconomicSession s) : base(s) { }
        public IDepartment FindByNumber(int number) { return Store.Departments.Find(d => d.Number == number); }
    }

    public class CurrencyHandler : Handler
    {
        internal CurrencyHandler(EconomicSession s) : base(s) { }
        public ICurrency FindByCode(string code) { return Store.Currencies.Find(c => c.Code == code); }
    }

    public class TermOfPaymentHandler : Handler
    {
        internal TermOfPaymentHandler(EconomicSession s) : base(s) { }

        public ITermOfPayment[] FindByName(string name) { return Store.TermsOfPayment.FindAll(t => t.Name == name).ToArray(); }

        /// <summary>Ids are given out in order.</summary>
        public ITermOfPayment Create(string name, TermOfPaymentType type, int? days)
        {
            // In this stub, the id is the highest stored id plus one, which starts at 1 on an
            // empty store. The real library gets its ids from the e-conomic web service.
            var term = new TermOfPaymentRecord { Id = Store.TermsOfPayment.Select(t => t.Id).DefaultIfEmpty().Max() + 1, Name = name, Type = type, Days = days };
            Store.Add(Store.TermsOfPayment, term);
            return term;
        }
    }

    /// <summary>Entries stored at once; each takes the agreement's next voucher number.</summary>
    public class CashBookEntryHandler : Handler
    {
        internal CashBookEntryHandler(EconomicSession s) : base(s) { }

        /// <summary>The fourth argument stands for a second party besides the debtor; the store keeps none.</summary>
        public CashBookEntryRecord Create(CashBookEntryType type, ICashBook cashBook, IDebtor debtor, object party, IAccount account, IAccount contraAccount)
        {
            Postable(account);
            Postable(contraAccount);
            var entry = CashBookEntryRecord.New(Store, type, cashBook, debtor, account, contraAccount);
            entry.VoucherNumber = ++Store.LastVoucherNumber;
            Store.Add(Store.CashBookEntries, entry);
            return entry;
        }

        public CashBookEntryRecord CreateManualDebtorInvoice(ICashBook cashBook, IDebtor debtor, IAccount contraAccount)
        {
            return Create(CashBookEntryType.Invoice, cashBook, debtor, null, null, contraAccount);
        }

        /// <summary>
        /// Stores rows made by CashBookEntryData.Create, all or none; a row without a voucher number takes the next one.
        /// </summary>
        public void CreateFromDataArray(ICashBookEntryData[] data)
        {
            foreach (var entry in data)
            {
                Postable(entry.Account);
                Postable(entry.ContraAccount);
            }
            foreach (CashBookEntryRecord entry in data)
            {
                if (entry.VoucherNumber == 0) entry.VoucherNumber = Store.LastVoucherNumber + 1;
                Store.LastVoucherNumber = Math.Max(Store.LastVoucherNumber, entry.VoucherNumber);
                Store.Add(Store.CashBookEntries, entry);
            }
        }

        /// <summary>Lines go only on accounts that can be posted to (Enterable), not on headings.</summary>
        static void Postable(IAccount account)
        {
            if (account != null && account.Type != AccountType.Enterable) throw new Exception(string.Format("Account {0} cannot be posted to.", account.Number));
        }
    }

    /// <summary>Rows held by the caller until CashBookEntry.CreateFromDataArray stores them.</summary>
    public class CashBookEntryDataHandler : Handler
    {
        internal CashBookEntryDataHandler(EconomicSession s) : base(s) { }

        public ICashBookEntryData Create(CashBookEntryType type, ICashBook cashBook, IDebtor debtor, object party, IAccount account, IAccount contraAccount)
        {
            return CashBookEntryRecord.New(Store, type, cashBook, debtor, account, contraAccount);
        }
    }
}
