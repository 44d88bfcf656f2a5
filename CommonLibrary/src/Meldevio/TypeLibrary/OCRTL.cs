namespace Meldevio.TypeLibrary.OCRTL
{
    #region PaymentIdentificationType enum
    /// <summary>
    /// Which number the KID/OCR payment reference is built from. Auto (0) takes the hotel setup
    /// value InvoicePaymentIdentification; the int is passed to GetKidPaymentInfo.
    /// </summary>
    public enum PaymentIdentificationType
    {
        Auto = 0,
        InvoiceNumber = 1,
        BillNumber = 2,
        ReferenceNumber = 3,
        CustomerNumber = 4,
        PhoneNumber = 5,
    }
    #endregion PaymentIdentificationType enum
}
