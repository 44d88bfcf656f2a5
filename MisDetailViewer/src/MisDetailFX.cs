using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MisDetailViewer
{
    /// <summary>
    /// Reads MIS detail rows: each dbo.Analytic row with the transaction it was made from (through
    /// dbo.AnalyticTransactionXTab), that transaction's product and ware group, and its account's
    /// turnover group. Recalculation books the MIS rows again from their transactions.
    /// </summary>
    public static class MisDetailFX
    {
        /// <summary>
        /// {0} takes the hotel parameter names and {1} the optional extra conditions; values always
        /// go in as parameters. The left joins keep MIS rows without a transaction, whose
        /// transaction columns come back as DBNull. A row linked to several transactions comes back
        /// once per link.
        /// </summary>
        private const string SelectMisDetail =
            "SELECT a.AnalyticNumber, a.DateForValue, a.ValueType, a.ReservationStatus, a.ReferenceNumber, a.GuestNumber, " +
            "a.FolioNumber, a.SegmentNumber, a.PointOfSaleNumber, a.RoomTypeNumber, a.AccountNumber, a.DepartmentNumber, " +
            "a.CustomerNumber, a.ContactpersonCustomerNumber, a.HotelCustomerNumber, a.CampaignCode, a.ProjectCode, a.StaffID, " +
            "a.Turnover, a.TurnoverVatOf, a.Package, a.PackageVatOf, a.Addon, a.NumberOfPax, a.NumberOfRooms, " +
            "acc.TurnOverGroupNumber, t.TransactionNumber, t.ProductNumber, t.ProductWareLinkNumber, t.PackageNumber, " +
            "t.MovedDeleted, t.MovedFolioNr, t.Pieces, t.PriceOverwrite, t.VATValue, t.PAXadult, t.PAXchild1, t.PAXchild2, " +
            "w.WareGroupNumber, p.IsOwnerProduct " +
            "FROM dbo.Analytic a " +
            "LEFT JOIN dbo.Accounts acc ON acc.AccountNumber = a.AccountNumber " +
            "LEFT JOIN dbo.AnalyticTransactionXTab x ON x.FK_AnalyticNumber = a.AnalyticNumber " +
            "LEFT JOIN dbo.Transactions t ON t.TransactionNumber = x.FK_TransactionNumber " +
            "LEFT JOIN dbo.Wares w ON w.WareNumber = t.WareNumber " +
            "LEFT JOIN dbo.Products p ON p.ProductNumber = t.ProductNumber " +
            "WHERE a.DateForValue >= @FromDate AND a.HotelCustomerNumber IN ({0}){1} " +
            "ORDER BY a.DateForValue, a.AnalyticNumber";

        private const string UpdateAnalytic =
            "UPDATE dbo.Analytic SET Turnover = @Turnover, TurnoverVatOf = @TurnoverVatOf, Package = @Package, " +
            "PackageVatOf = @PackageVatOf, NumberOfPax = @NumberOfPax, NumberOfRooms = @NumberOfRooms " +
            "WHERE AnalyticNumber = @AnalyticNumber";

        /// <summary>
        /// The rows dated fromDate up to toDate (whole days; no end when toDate is null) of the given
        /// hotel customers, only those of one reservation when referenceNumber is given.
        /// </summary>
        public static List<MisDetail> GetMisDetails(IDbConnection conn, DateTime fromDate, DateTime? toDate, object[] hotelCustomers, int? referenceNumber)
        {
            List<MisDetail> misDetails = new List<MisDetail>();
            // An empty list would produce "IN ()", which is invalid SQL, so it returns no rows
            // instead.
            if (hotelCustomers == null || hotelCustomers.Length == 0)
                return misDetails;

            using (IDbCommand command = conn.CreateCommand())
            {
                // The time of day is dropped, so the whole first day counts.
                AddParameter(command, "@FromDate", fromDate.Date);
                // One parameter per hotel; three hotels give "@Hotel0, @Hotel1, @Hotel2".
                // String.Join enumerates at once, so the parameters exist before CommandText is
                // set.
                string hotels = String.Join(", ", hotelCustomers.Select((hotel, i) => AddParameter(command, "@Hotel" + i, hotel)));
                string conditions = "";
                if (toDate.HasValue)
                    conditions += " AND a.DateForValue < " + AddParameter(command, "@ToDate", toDate.Value.Date.AddDays(1));
                if (referenceNumber.HasValue)
                    conditions += " AND a.ReferenceNumber = " + AddParameter(command, "@ReferenceNumber", referenceNumber.Value);
                command.CommandText = String.Format(SelectMisDetail, hotels, conditions);

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        misDetails.Add(ReadMisDetail(reader));
                }
            }
            return misDetails;
        }

        /// <summary>
        /// Books every MIS row of the hotels from fromDate on again from the transaction it was made
        /// from: its turnover or package amount, their VAT, pax and pieces become the transaction's.
        /// Rows without a transaction are left as they are. Returns the number of rows booked.
        /// </summary>
        public static int RecalcMisFromDate(IDbConnection conn, DateTime fromDate, object[] hotelCustomers)
        {
            int count = 0;
            // All rows are read into the list and the reader is closed before any update runs on
            // the same connection.
            foreach (MisDetail misDetail in GetMisDetails(conn, fromDate, null, hotelCustomers, null).Where(md => md.TransactionNumber.HasValue))
            {
                using (IDbCommand command = conn.CreateCommand())
                {
                    command.CommandText = UpdateAnalytic;
                    AddParameter(command, "@Turnover", misDetail.ActualPriceExPack);
                    AddParameter(command, "@TurnoverVatOf", misDetail.ActualPriceExPackVat);
                    AddParameter(command, "@Package", misDetail.ActualPackage);
                    AddParameter(command, "@PackageVatOf", misDetail.ActualPackageVat);
                    AddParameter(command, "@NumberOfPax", misDetail.ActualPax);
                    AddParameter(command, "@NumberOfRooms", misDetail.ActualNumberOfRooms);
                    AddParameter(command, "@AnalyticNumber", misDetail.AnalyticNumber);
                    // Counts rows the database reports as updated. A row read once per linked
                    // transaction is updated once per link, and the last write stays.
                    count += command.ExecuteNonQuery();
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the name so callers can splice it into the SQL text.
        /// </summary>
        private static string AddParameter(IDbCommand command, string name, object value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
            return name;
        }

        private static MisDetail ReadMisDetail(IDataReader r)
        {
            MisDetail md = new MisDetail();
            // Convert throws on DBNull, so it is used only for columns that must hold a value;
            // ToInt handles the rest.
            md.AnalyticNumber = Convert.ToInt32(r["AnalyticNumber"]);
            md.DateStamp = Convert.ToDateTime(r["DateForValue"]);
            md.Month = md.DateStamp.Month;
            md.ValueType = Convert.ToByte(r["ValueType"]);
            md.ReservationStatus = Convert.ToInt16(r["ReservationStatus"]);
            md.ReferenceNumber = ToInt(r["ReferenceNumber"]);
            md.GuestNumber = r["GuestNumber"] is DBNull ? (short?)null : Convert.ToInt16(r["GuestNumber"]);
            // A missing folio becomes 0 and a missing ware link becomes -1.
            md.FolioNumber = ToInt(r["FolioNumber"]) ?? 0;
            md.SegmentNumber = Convert.ToInt32(r["SegmentNumber"]);
            md.PointOfSaleNumber = Convert.ToInt16(r["PointOfSaleNumber"]);
            md.RoomTypeNumber = Convert.ToInt32(r["RoomTypeNumber"]);
            md.ResultAccountNumber = ToInt(r["AccountNumber"]);
            md.DepartmentNumber = ToInt(r["DepartmentNumber"]);
            md.CustomerNumber = ToInt(r["CustomerNumber"]);
            md.ContactPersonCustomerNumber = ToInt(r["ContactpersonCustomerNumber"]);
            md.HotelCustomerNumber = Convert.ToInt32(r["HotelCustomerNumber"]);
            md.CampaignCode = Convert.ToInt16(r["CampaignCode"]);
            md.ProjectCode = Convert.ToInt16(r["ProjectCode"]);
            md.StaffID = Convert.ToInt32(r["StaffID"]);
            md.TurnOverGroupNumber = ToInt(r["TurnOverGroupNumber"]);
            md.WareGroupNumber = ToInt(r["WareGroupNumber"]);
            md.ProductNumber = ToInt(r["ProductNumber"]);
            // Without a product the row counts as not owner.
            md.OwnerReservation = !(r["IsOwnerProduct"] is DBNull) && Convert.ToBoolean(r["IsOwnerProduct"]);
            md.ProductWareLinkNumber = ToInt(r["ProductWareLinkNumber"]) ?? -1;

            // Booked: the MIS row's own amounts, which exclude VAT.
            decimal turnover = ToDecimal(r["Turnover"]), package = ToDecimal(r["Package"]);
            md.BookedPriceExPack = turnover;
            md.BookedPriceExPackVat = ToDecimal(r["TurnoverVatOf"]);
            md.BookedPackage = package;
            md.BookedPackageVat = ToDecimal(r["PackageVatOf"]);
            md.BookedMisExclPack = turnover;
            // Example: turnover 100, package 50, add-on 10 gives 160.
            md.BookedBudgetSpec = turnover + package + ToDecimal(r["Addon"]);
            md.BookedPax = Convert.ToInt32(r["NumberOfPax"]);
            md.BookedNumberOfRooms = Convert.ToInt32(r["NumberOfRooms"]);

            // Actual: the transaction as posted. Its price times pieces includes VAT, VATValue
            // is the VAT in it; a transaction with a package number is a package part.
            md.TransactionNumber = ToInt(r["TransactionNumber"]);
            if (md.TransactionNumber.HasValue)
            {
                // Rounds half to even: a price of 99.995 times 3 pieces is 299.985, which becomes
                // 299.98. A null price, pieces or MovedDeleted throws.
                decimal amount = Math.Round(Convert.ToDecimal(r["PriceOverwrite"]) * Convert.ToInt32(r["Pieces"]), 2);
                decimal vat = ToDecimal(r["VATValue"]);
                bool movedDeleted = Convert.ToBoolean(r["MovedDeleted"]);
                md.IsPackage = !(r["PackageNumber"] is DBNull);
                // Example: amount 125 with VAT 25. A plain transaction books 100 turnover and 25
                // VAT with no package. A package part books 100 package and 25 VAT with no
                // turnover.
                md.ActualPriceExPack = md.IsPackage ? decimal.Zero : amount - vat;
                md.ActualPriceExPackVat = md.IsPackage ? decimal.Zero : vat;
                md.ActualPackage = md.IsPackage ? amount - vat : decimal.Zero;
                md.ActualPackageVat = md.IsPackage ? vat : decimal.Zero;
                md.ActualMisExclPack = md.ActualPriceExPack;
                md.ActualAccountSpec = amount - vat;
                md.ActualPax = (ToInt(r["PAXadult"]) ?? 0) + (ToInt(r["PAXchild1"]) ?? 0) + (ToInt(r["PAXchild2"]) ?? 0);
                md.ActualNumberOfRooms = Convert.ToInt32(r["Pieces"]);
                // Moved means MovedDeleted with a target folio, deleted means without one; both
                // are false when the flag is off.
                md.CorrectionMoved = movedDeleted && !(r["MovedFolioNr"] is DBNull);
                md.CorrectionDeleted = movedDeleted && r["MovedFolioNr"] is DBNull;
            }
            return md;
        }

        private static int? ToInt(object value)
        {
            return value is DBNull ? (int?)null : Convert.ToInt32(value);
        }

        /// <summary>Money to two decimals (money columns come with four).</summary>
        private static decimal ToDecimal(object value)
        {
            // Null counts as zero; rounding is half to even, so 0.125 becomes 0.12.
            return value is DBNull ? decimal.Zero : Math.Round(Convert.ToDecimal(value), 2);
        }
    }
}
