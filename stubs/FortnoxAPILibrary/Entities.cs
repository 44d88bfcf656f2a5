// Stand-in for FortnoxAPILibrary: the entities the Fortnox App (003) fills in, the credentials it sets, and
// the local store of the company's data that takes the place of the web service. One XML file
// (XmlSerializer), named by the environment variable FORTNOX_STORE, default FortnoxStore.xml in the
// program's folder; it must exist (seed at least its AccessToken and ClientSecret).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using FortnoxAPILibrary.Connectors;

namespace FortnoxAPILibrary
{
    /// <summary>Sent with every call; the store accepts them when they equal its own (or it has none).</summary>
    public static class ConnectionCredentials
    {
        public static string AccessToken { get; set; }
        public static string ClientSecret { get; set; }
    }

    public class ErrorInformation
    {
        public string Message { get; set; }
    }

    public class CostCenter
    {
        public string Active { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class Customer
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string CostCenter { get; set; }
        public string Country { get; set; }
        public string Currency { get; set; }
        public string CustomerNumber { get; set; }
        public string Name { get; set; }
        public string DeliveryAddress1 { get; set; }
        public string DeliveryAddress2 { get; set; }
        public string DeliveryCity { get; set; }
        public string DeliveryCountry { get; set; }
        public string DeliveryName { get; set; }
        public string DeliveryZipCode { get; set; }
        public string OurReference { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string PriceList { get; set; }
        public string Project { get; set; }
        public string TermsOfDelivery { get; set; }
        public string TermsOfPayment { get; set; }
        public string WayOfDelivery { get; set; }
        public string YourReference { get; set; }
        public string ZipCode { get; set; }
    }

    public class Account
    {
        public string Active { get; set; }
        public string CostCenter { get; set; }
        public string Description { get; set; }
        public string Number { get; set; }
    }

    public class Article
    {
        public string ArticleNumber { get; set; }
        public string Description { get; set; }
        public string Note { get; set; }
    }

    public class EDIInformation
    {
        public string EDIGlobalLocationNumber { get; set; }
        public string EDIGlobalLocationNumberDelivery { get; set; }
        public string EDIInvoiceExtra1 { get; set; }
        public string EDIInvoiceExtra2 { get; set; }
        public string EDIOurElectronicReference { get; set; }
        public string EDIYourElectronicReference { get; set; }
    }

    public class InvoiceRow
    {
        public string AccountNumber { get; set; }
        public string ArticleNumber { get; set; }
        public string CostCenter { get; set; }
        public string Description { get; set; }
        public string Discount { get; set; }
        public string DeliveredQuantity { get; set; }
        public string HouseWork { get; set; }
        public string Price { get; set; }
        public string Project { get; set; }
        public string Unit { get; set; }
        public string VAT { get; set; }
    }

    /// <summary>A new invoice has its EDI information and an empty row list ready; unset values stay null.</summary>
    public class Invoice
    {
        public Invoice()
        {
            EDIInformation = new EDIInformation();
            InvoiceRows = new List<InvoiceRow>();
        }

        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string AdministrationFee { get; set; }
        public string AdministrationFeeVAT { get; set; }
        public string Balance { get; set; }
        public string BasisTaxReduction { get; set; }
        public string Booked { get; set; }
        public string Cancelled { get; set; }
        public string City { get; set; }
        public string Comments { get; set; }
        public string ContributionPercent { get; set; }
        public string ContributionValue { get; set; }
        public string CostCenter { get; set; }
        public string Credit { get; set; }
        public string CreditInvoiceReference { get; set; }
        public string Currency { get; set; }
        public string CurrencyRate { get; set; }
        public string CurrencyUnit { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNumber { get; set; }
        public string DeliveryAddress1 { get; set; }
        public string DeliveryAddress2 { get; set; }
        public string DeliveryCity { get; set; }
        public string DeliveryCountry { get; set; }
        public string DeliveryDate { get; set; }
        public string DeliveryName { get; set; }
        public string DeliveryZipCode { get; set; }
        public string DocumentNumber { get; set; }
        public string DueDate { get; set; }
        public EDIInformation EDIInformation { get; set; }
        public string Freight { get; set; }
        public string InvoiceDate { get; set; }
        public List<InvoiceRow> InvoiceRows { get; set; }
        public InvoiceConnector.InvoiceType? InvoiceType { get; set; }
        public string NotCompleted { get; set; }
        public string OCR { get; set; }
        public string OfferReference { get; set; }
        public string OrderReference { get; set; }
        public string OurReference { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string PriceList { get; set; }
        public string PrintTemplate { get; set; }
        public string Project { get; set; }
        public string Remarks { get; set; }
        public string Reminders { get; set; }
        public string RoundOff { get; set; }
        public string TaxReduction { get; set; }
        public string TermsOfDelivery { get; set; }
        public string TermsOfPayment { get; set; }
        public string VATIncluded { get; set; }
        public string VoucherNumber { get; set; }
        public string VoucherSeries { get; set; }
        public string VoucherYear { get; set; }
        public string WayOfDelivery { get; set; }
        public string YourOrderNumber { get; set; }
        public string YourReference { get; set; }
        public string ZipCode { get; set; }
    }

    public class VoucherRow
    {
        public string Account { get; set; }
        public string CostCenter { get; set; }
        public string Description { get; set; }
        public string TransactionInformation { get; set; }
        public string Debit { get; set; }
        public string Credit { get; set; }
    }

    /// <summary>VoucherNumber is given out by the store, in order within the series.</summary>
    public class Voucher
    {
        public Voucher() { VoucherRows = new List<VoucherRow>(); }

        public string Comments { get; set; }
        public string Description { get; set; }
        public string TransactionDate { get; set; }
        public string VoucherSeries { get; set; }
        public string VoucherNumber { get; set; }
        public List<VoucherRow> VoucherRows { get; set; }
    }

    [XmlRoot("FortnoxStore")]
    public class FortnoxStore
    {
        public string AccessToken;
        public string ClientSecret;
        public List<CostCenter> CostCenters = new List<CostCenter>();
        public List<Customer> Customers = new List<Customer>();
        public List<Account> Accounts = new List<Account>();
        public List<Article> Articles = new List<Article>();
        public List<Invoice> Invoices = new List<Invoice>();
        public List<Voucher> Vouchers = new List<Voucher>();

        public static string StorePath
        {
            get { return Environment.GetEnvironmentVariable("FORTNOX_STORE") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FortnoxStore.xml"); }
        }

        public static FortnoxStore Load()
        {
            if (!File.Exists(StorePath)) throw new Exception(string.Format("No company data at '{0}'.", StorePath));
            using (var stream = File.OpenRead(StorePath))
                return (FortnoxStore)new XmlSerializer(typeof(FortnoxStore)).Deserialize(stream);
        }

        public void Save()
        {
            using (var stream = File.Create(StorePath))
                new XmlSerializer(typeof(FortnoxStore)).Serialize(stream, this);
        }
    }
}
