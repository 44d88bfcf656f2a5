// Stand-in for FortnoxAPILibrary: the connectors the Fortnox App (003) calls, working on the local company
// store (Entities.cs) instead of the web service. Failures are reported through HasError and Error, not
// thrown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FortnoxAPILibrary.Connectors
{
    /// <summary>
    /// Each call loads the store, checks ConnectionCredentials against it and writes it back after a change.
    /// A failed call returns null with HasError set and Error.Message telling why.
    /// </summary>
    public abstract class BaseConnector
    {
        public bool HasError { get; private set; }
        public ErrorInformation Error { get; private set; }

        protected T Run<T>(Func<FortnoxStore, T> call, bool change) where T : class
        {
            HasError = false;
            Error = null;
            try
            {
                var store = FortnoxStore.Load();
                if ((!string.IsNullOrEmpty(store.AccessToken) && store.AccessToken != ConnectionCredentials.AccessToken)
                    || (!string.IsNullOrEmpty(store.ClientSecret) && store.ClientSecret != ConnectionCredentials.ClientSecret))
                    throw new Exception("Invalid access token or client secret.");
                T result = call(store);
                if (change) store.Save();
                return result;
            }
            catch (Exception ex)
            {
                HasError = true;
                Error = new ErrorInformation { Message = ex.Message };
                return null;
            }
        }
    }

    /// <summary>Get and Create for one kind of entity kept under a key.</summary>
    public abstract class EntityConnector<T> : BaseConnector where T : class
    {
        protected abstract string Kind { get; }
        protected abstract List<T> Entities(FortnoxStore store);
        protected abstract string Key(T entity);

        /// <summary>Checks an entity against the rest of the store before it is written.</summary>
        protected virtual void Check(FortnoxStore store, T entity) { }

        /// <summary>Gives a new entity its key when it has none; by default a key is required.</summary>
        protected virtual void Number(FortnoxStore store, T entity)
        {
            throw new Exception(string.Format("{0}: a number is required.", Kind));
        }

        protected T Find(FortnoxStore store, string key)
        {
            var entity = Entities(store).Find(e => Key(e) == key);
            if (entity == null) throw new Exception(string.Format("{0} '{1}' not found.", Kind, key));
            return entity;
        }

        public T Get(string key)
        {
            return Run(store => Find(store, key), false);
        }

        public T Create(T entity)
        {
            return Run(store =>
            {
                if (string.IsNullOrWhiteSpace(Key(entity))) Number(store, entity);
                if (Entities(store).Exists(e => Key(e) == Key(entity))) throw new Exception(string.Format("{0} '{1}' already exists.", Kind, Key(entity)));
                Check(store, entity);
                Entities(store).Add(entity);
                return entity;
            }, true);
        }
    }

    public class CostCenterConnector : EntityConnector<CostCenter>
    {
        protected override string Kind { get { return "Cost center"; } }
        protected override List<CostCenter> Entities(FortnoxStore store) { return store.CostCenters; }
        protected override string Key(CostCenter entity) { return entity.Code; }
    }

    public class CustomerConnector : EntityConnector<Customer>
    {
        /// <summary>The customer the caller is working on.</summary>
        public string CustomerNumber { get; set; }

        protected override string Kind { get { return "Customer"; } }
        protected override List<Customer> Entities(FortnoxStore store) { return store.Customers; }
        protected override string Key(Customer entity) { return entity.CustomerNumber; }
    }

    public class AccountConnector : EntityConnector<Account>
    {
        protected override string Kind { get { return "Account"; } }
        protected override List<Account> Entities(FortnoxStore store) { return store.Accounts; }
        protected override string Key(Account entity) { return entity.Number; }
    }

    public class ArticleConnector : EntityConnector<Article>
    {
        protected override string Kind { get { return "Article"; } }
        protected override List<Article> Entities(FortnoxStore store) { return store.Articles; }
        protected override string Key(Article entity) { return entity.ArticleNumber; }
    }

    public class InvoiceConnector : EntityConnector<Invoice>
    {
        public enum InvoiceType { INVOICE }

        protected override string Kind { get { return "Invoice"; } }
        protected override List<Invoice> Entities(FortnoxStore store) { return store.Invoices; }
        protected override string Key(Invoice entity) { return entity.DocumentNumber; }

        /// <summary>An invoice without a document number takes the next one.</summary>
        protected override void Number(FortnoxStore store, Invoice entity)
        {
            int n;
            entity.DocumentNumber = (store.Invoices.Select(i => int.TryParse(i.DocumentNumber, out n) ? n : 0).DefaultIfEmpty().Max() + 1).ToString();
        }

        /// <summary>The customer, and the accounts and articles its rows name, must be stored.</summary>
        protected override void Check(FortnoxStore store, Invoice entity)
        {
            if (!store.Customers.Exists(c => c.CustomerNumber == entity.CustomerNumber))
                throw new Exception(string.Format("Customer '{0}' not found.", entity.CustomerNumber));
            foreach (var row in entity.InvoiceRows)
            {
                if (!string.IsNullOrEmpty(row.AccountNumber) && !store.Accounts.Exists(a => a.Number == row.AccountNumber))
                    throw new Exception(string.Format("Account '{0}' not found.", row.AccountNumber));
                if (!string.IsNullOrEmpty(row.ArticleNumber) && !store.Articles.Exists(a => a.ArticleNumber == row.ArticleNumber))
                    throw new Exception(string.Format("Article '{0}' not found.", row.ArticleNumber));
            }
        }

        /// <summary>Changes the stored invoice of the same document number: only the values set are sent, and rows replace the stored rows when any are given.</summary>
        public Invoice Update(Invoice invoice)
        {
            return Run(store =>
            {
                var stored = Find(store, invoice.DocumentNumber);
                Copy(invoice, stored);
                Copy(invoice.EDIInformation, stored.EDIInformation);
                if (invoice.InvoiceRows.Count > 0) stored.InvoiceRows = invoice.InvoiceRows;
                Check(store, stored);
                return stored;
            }, true);
        }

        static void Copy(object from, object to)
        {
            foreach (var p in from.GetType().GetProperties())
                if ((p.PropertyType == typeof(string) || p.PropertyType == typeof(InvoiceType?)) && p.GetValue(from) != null)
                    p.SetValue(to, p.GetValue(from));
        }
    }

    public class VoucherConnector : BaseConnector
    {
        /// <summary>Stores the voucher with the next number of its series; every row's account must be stored.</summary>
        public Voucher Create(Voucher voucher)
        {
            return Run(store =>
            {
                foreach (var row in voucher.VoucherRows)
                    if (!store.Accounts.Exists(a => a.Number == row.Account))
                        throw new Exception(string.Format("Account '{0}' not found.", row.Account));
                voucher.VoucherNumber = (store.Vouchers.Count(v => v.VoucherSeries == voucher.VoucherSeries) + 1).ToString();
                store.Vouchers.Add(voucher);
                return voucher;
            }, true);
        }
    }

    public class AuthorizationConnector : BaseConnector
    {
        /// <summary>
        /// No token service is reached: the token is derived from the inputs in the plainest way, the
        /// authorization code and the client secret joined by ':'. It is not a real token.
        /// </summary>
        public string GetAccessToken(string authorizationCode, string clientSecret)
        {
            return authorizationCode + ":" + clientSecret;
        }
    }
}
