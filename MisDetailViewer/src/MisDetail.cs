using System;

namespace MisDetailViewer
{
    /// <summary>
    /// One MIS detail row: a dbo.Analytic row (the MIS as booked) beside the transaction it was made
    /// from (the actual posting). The grid binds the properties by the Designer's FieldNames.
    /// Amounts are kept excluding VAT, each price and package amount with its VAT beside it; the
    /// form shows them under the VAT choice.
    /// </summary>
    public class MisDetail
    {
        public int AnalyticNumber { get; set; }
        /// <summary>The transaction behind the MIS row; null when the row has none (yet).</summary>
        public int? TransactionNumber { get; set; }

        public int Month { get; set; }
        public DateTime DateStamp { get; set; }
        public byte ValueType { get; set; }
        public short ReservationStatus { get; set; }
        public int? ReferenceNumber { get; set; }
        public short? GuestNumber { get; set; }
        public int FolioNumber { get; set; }
        public int SegmentNumber { get; set; }
        public short PointOfSaleNumber { get; set; }
        public int RoomTypeNumber { get; set; }
        public int? ResultAccountNumber { get; set; }
        public int? DepartmentNumber { get; set; }
        public int? ProductNumber { get; set; }
        public int? TurnOverGroupNumber { get; set; }
        public int? WareGroupNumber { get; set; }
        public bool OwnerReservation { get; set; }
        public int? CustomerNumber { get; set; }
        public int? ContactPersonCustomerNumber { get; set; }
        public int HotelCustomerNumber { get; set; }
        public short CampaignCode { get; set; }
        public short ProjectCode { get; set; }
        public int StaffID { get; set; }
        /// <summary>Links a package's rows; -1 when the row has no link.</summary>
        public int? ProductWareLinkNumber { get; set; }

        /// <summary>The transaction was moved to another folio.</summary>
        public bool CorrectionMoved { get; set; }
        /// <summary>The transaction was deleted.</summary>
        public bool CorrectionDeleted { get; set; }
        /// <summary>The transaction is part of a package.</summary>
        public bool IsPackage { get; set; }

        // Actual: the transaction as posted.
        public decimal ActualPriceExPack { get; set; }
        public decimal ActualPriceExPackVat { get; set; }
        public decimal ActualPackage { get; set; }
        public decimal ActualPackageVat { get; set; }
        public decimal ActualMisExclPack { get; set; }
        public decimal ActualAccountSpec { get; set; }
        public int ActualPax { get; set; }
        public int ActualNumberOfRooms { get; set; }

        // Booked: the MIS row as stored.
        public decimal BookedPriceExPack { get; set; }
        public decimal BookedPriceExPackVat { get; set; }
        public decimal BookedPackage { get; set; }
        public decimal BookedPackageVat { get; set; }
        public decimal BookedMisExclPack { get; set; }
        public decimal BookedBudgetSpec { get; set; }
        public int BookedPax { get; set; }
        public int BookedNumberOfRooms { get; set; }

        /// <summary>The price of a row whose price includes a package part; zero for a row without one.</summary>
        public decimal ActualPriceInclPackage
        {
            get { return ActualPackage != decimal.Zero ? ActualPriceExPack + ActualPackage : decimal.Zero; }
        }

        /// <summary>The package amount of a row that is package only; zero otherwise.</summary>
        public decimal ActualOnlyPackage
        {
            get { return ActualPriceExPack == decimal.Zero ? ActualPackage : decimal.Zero; }
        }

        public decimal BookedPriceInclPackage
        {
            get { return BookedPackage != decimal.Zero ? BookedPriceExPack + BookedPackage : decimal.Zero; }
        }

        public decimal BookedOnlyPackage
        {
            get { return BookedPriceExPack == decimal.Zero ? BookedPackage : decimal.Zero; }
        }
    }
}
