/*
 * Holds two plain data shapes for XML serialization: a bookkeeping record and a row of article,
 * price, quantity and VAT fields. Neither type has behavior or shared state; XmlSerializer reads
 * and writes them through their public properties.
 */
namespace FortNoxApp
{
    using System.Xml.Serialization;

    /// <summary>
    /// With this root name and no per-property attributes, XmlSerializer writes each property as a
    /// child element of the same name under a Bookeeping root.
    /// </summary>
    [XmlRootAttribute("Bookeeping")]
    public class MeldevioBookeeping
    {
        #region XML Attributes

        public string DateStamp { get; set; }

        public string AccountsCode { get; set; }

        public string AccountNumber { get; set; }

        public string AccountText { get; set; }

        public string PriceOverWrite { get; set; }

        public string PriceOverWriteVat { get; set; }

        public string DepartmentNumber { get; set; }

        public string HotelNumber { get; set; }

        public string CostcenterName { get; set; }

        public string CostCenter { get; set; }

        public string AltResNo { get; set; }

        public string BookVoucherSeries { get; set; }

        #endregion
    }

    /// <summary>
    /// Without a root attribute, serializing a Row on its own uses the class name as the element
    /// name.
    /// </summary>
    public class Row
    {

        #region XML Attributes

        public string AccountNumber { get; set; }

        public string ArticleNumber { get; set; }

        public string ArticleName { get; set; }

        public string CostCenter { get; set; }

        public string Description { get; set; }

        public string Discount { get; set; }

        public string DiscountType { get; set; }

        public string HouseWork { get; set; }

        /// <summary>
        /// Prices, quantities and VAT are kept as text, so deserializing checks no number format
        /// and callers must parse these values themselves.
        /// </summary>
        public string Price { get; set; }

        public string Project { get; set; }

        public string Quantity { get; set; }

        public string Unit { get; set; }

        public string VatValue { get; set; }

        public string VatProcent { get; set; }

        #endregion

    }

}
