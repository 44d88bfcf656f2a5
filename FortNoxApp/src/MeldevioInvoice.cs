/*
 * Holds one exported invoice as XmlSerializer reads it, for instance through
 * XmlHelper.Xml_Serializer.FromXElement, which needs the element to be named Invoice to match the
 * root set here. Each public property maps by name to a child element. Every value apart from the
 * rows is kept as raw text, so any code that uses amounts, dates or flags must parse them itself.
 */
namespace FortNoxApp
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// One exported invoice. The properties are XML elements read from a node whose root is Invoice; the
    /// rows sit under Rows, one Row element each.
    /// </summary>
    [XmlRootAttribute("Invoice")]
    public class MeldevioInvoice
    {
        #region XML Attributes

        /// <summary>
        /// A child element missing from the XML leaves its property null rather than empty, because
        /// the serializer sets only the properties it finds.
        /// </summary>
        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string AdministrationFee { get; set; }

        public string AdministrationFeeVat { get; set; }

        /// <summary>
        /// Amounts such as this one stay text, so the decimal separator and sign are whatever the
        /// XML holds; nothing in this class converts them.
        /// </summary>
        public string Balance { get; set; }

        public string BasisTaxReduction { get; set; }

        /// <summary>
        /// Flags like Booked and Cancelled are text as well, so a caller that tests them compares
        /// strings, not booleans.
        /// </summary>
        public string Booked { get; set; }

        public string Cancelled { get; set; }

        public string City { get; set; }

        public string Comments { get; set; }

        public string ContributionPercent { get; set; }

        public string ContributionValue { get; set; }

        public string CostCenter { get; set; }

        public string CostCenterName { get; set; }

        public string Country { get; set; }

        public string Credit { get; set; }

        public string CreditInvoiceReference { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// CurrencyRate is kept as text beside Currency and CurrencyUnit; any conversion between
        /// them is left to the caller.
        /// </summary>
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

        public string EDIGlobalLocationNumber { get; set; }

        public string EDIGlobalLocationNumberDelivery { get; set; }

        public string EDIInvoiceExtra1 { get; set; }

        public string EDIInvoiceExtra2 { get; set; }

        public string EDIOurElectronicReference { get; set; }

        public string EDIYourElectronicReference { get; set; }

        public string Freight { get; set; }

        public string InvoiceDate { get; set; }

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

        public string TermsOfDeliveryCode { get; set; }

        public string TermsOfPaymentCode { get; set; }

        public string VatIncluded { get; set; }

        public string VoucherNumber { get; set; }

        public string VoucherSeries { get; set; }

        public string VoucherYear { get; set; }

        public string WayOfDeliveryCode { get; set; }

        public string YourOrderNumber { get; set; }

        public string YourReference { get; set; }

        public string ZipCode { get; set; }

        /// <summary>
        /// The serializer creates this list only when it meets a Rows element, so an invoice
        /// without one leaves Rows null; code that walks the rows should expect that.
        /// </summary>
        public List<Row> Rows { get; set; }

        #endregion
    }
}
