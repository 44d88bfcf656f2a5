-- database: Meldevio
-- A few MIS rows for the MIS Detail Viewer (README): hotel 904001 "Viewer Hotel", 1 to 3 March 2024,
-- system date 2 March 2024. Applying again puts the same rows back.
DELETE FROM dbo.AnalyticTransactionXTab WHERE FK_AnalyticNumber BETWEEN 904001 AND 904004;
DELETE FROM dbo.Analytic WHERE HotelCustomerNumber = 904001;
DELETE FROM dbo.Transactions WHERE HotelCustomerNumber = 904001;
DELETE FROM dbo.Wares WHERE WareNumber IN (904001, 904002);
DELETE FROM dbo.Accounts WHERE AccountNumber IN (904001, 904002);
DELETE FROM dbo.Customer WHERE CustomerNumber = 904001;
DELETE FROM dbo.System;

INSERT INTO dbo.System (SystemDate) VALUES ('20240302');
INSERT INTO dbo.Customer (CustomerNumber, LastName, CustomerTypeNumber, HotelNumber, MarkAsDeleted, LocalHotel, ProvisionPostOnGuest)
VALUES (904001, 'Viewer Hotel', 7, 4, 0, 1, 0);
INSERT INTO dbo.Accounts (AccountNumber, AccountText, TurnOverGroupNumber) VALUES (904001, 'Rooms', 11);
INSERT INTO dbo.Accounts (AccountNumber, AccountText, TurnOverGroupNumber) VALUES (904002, 'Breakfast', 12);
INSERT INTO dbo.Wares (WareNumber, WareGroupNumber) VALUES (904001, 1);
INSERT INTO dbo.Wares (WareNumber, WareGroupNumber) VALUES (904002, 2);

-- Transactions as posted (price incl. VAT, VATValue the VAT in it): a room and its breakfast package
-- part (one ProductWareLinkNumber), and a room of the next day that was moved to another folio.
INSERT INTO dbo.Transactions (TransactionNumber, DateStamp, UserIDNumber, FolioNumber, Pieces, PriceOverwrite, CurrencyNumber,
  ShowOnBillFlag, PAXadult, TextOverwrite, Debit, VATValue, MovedDeleted, MovedFolioNr, WareNumber, Payment, AccountNumber,
  GlobalTransactionNumber, ProductNumber, PackageNumber, RealDateTimeforTransaction, GuestNumber, ProductWareLinkNumber,
  FK_DepartmentNumber, HotelCustomerNumber, ChargedWithCard, OriginalGlobalTransactionNumber)
VALUES (904001, '20240301', 12, 7001, 1, 1250.0, 1, 1, 2, 'Double room', 1, 250.00, 0, NULL, 904001, 0, 904001,
  904001, 101, NULL, '20240301', 1, 81, 1, 904001, 0, 0);
INSERT INTO dbo.Transactions (TransactionNumber, DateStamp, UserIDNumber, FolioNumber, Pieces, PriceOverwrite, CurrencyNumber,
  ShowOnBillFlag, PAXadult, TextOverwrite, Debit, VATValue, MovedDeleted, MovedFolioNr, WareNumber, Payment, AccountNumber,
  GlobalTransactionNumber, ProductNumber, PackageNumber, RealDateTimeforTransaction, GuestNumber, ProductWareLinkNumber,
  FK_DepartmentNumber, HotelCustomerNumber, ChargedWithCard, OriginalGlobalTransactionNumber)
VALUES (904002, '20240301', 12, 7001, 2, 56.0, 1, 1, 2, 'Breakfast', 1, 12.00, 0, NULL, 904002, 0, 904002,
  904002, 102, 1, '20240301', 1, 81, 2, 904001, 0, 0);
INSERT INTO dbo.Transactions (TransactionNumber, DateStamp, UserIDNumber, FolioNumber, Pieces, PriceOverwrite, CurrencyNumber,
  ShowOnBillFlag, PAXadult, TextOverwrite, Debit, VATValue, MovedDeleted, MovedFolioNr, WareNumber, Payment, AccountNumber,
  GlobalTransactionNumber, ProductNumber, PackageNumber, RealDateTimeforTransaction, GuestNumber, ProductWareLinkNumber,
  FK_DepartmentNumber, HotelCustomerNumber, ChargedWithCard, OriginalGlobalTransactionNumber)
VALUES (904003, '20240302', 12, 7001, 1, 1250.0, 1, 1, 2, 'Double room', 1, 250.00, 1, 7002, 904001, 0, 904001,
  904003, 101, NULL, '20240302', 1, 82, 1, 904001, 0, 0);

-- The MIS rows as booked (amounts excl. VAT; the first is out of date against its transaction), and a
-- booking for 3 March with no transaction yet.
INSERT INTO dbo.Analytic (AnalyticNumber, DateForValue, CustomerNumber, SegmentNumber, ReservationStatus, ReferenceNumber, GuestNumber,
  FolioNumber, RoomsNumberOfCXL, RoomsNumberOfNoShow, NumberOfRooms, NumberOfPax, NumberOfStays, Turnover, TurnoverVatOf, Package,
  PackageVatOf, Addon, AddonVatOf, HotelCustomerNumber, PointOfSaleNumber, RoomTypeNumber, ValueType, AccountNumber, DepartmentNumber,
  Destination, Source, CampaignCode, ProjectCode, StaffID)
VALUES (904001, '20240301', 5001, 3, 5, 8001, 1, 7001, 0, 0, 1, 2, 1, 960.00, 240.00, 0, 0, 0, 0, 904001, 1, 2, 1, 904001, 1, 0, 0, 0, 0, 12);
INSERT INTO dbo.Analytic (AnalyticNumber, DateForValue, CustomerNumber, SegmentNumber, ReservationStatus, ReferenceNumber, GuestNumber,
  FolioNumber, RoomsNumberOfCXL, RoomsNumberOfNoShow, NumberOfRooms, NumberOfPax, NumberOfStays, Turnover, TurnoverVatOf, Package,
  PackageVatOf, Addon, AddonVatOf, HotelCustomerNumber, PointOfSaleNumber, RoomTypeNumber, ValueType, AccountNumber, DepartmentNumber,
  Destination, Source, CampaignCode, ProjectCode, StaffID)
VALUES (904002, '20240301', 5001, 3, 5, 8001, 1, 7001, 0, 0, 2, 2, 1, 0, 0, 100.00, 12.00, 0, 0, 904001, 1, 2, 2, 904002, 2, 0, 0, 0, 0, 12);
INSERT INTO dbo.Analytic (AnalyticNumber, DateForValue, CustomerNumber, SegmentNumber, ReservationStatus, ReferenceNumber, GuestNumber,
  FolioNumber, RoomsNumberOfCXL, RoomsNumberOfNoShow, NumberOfRooms, NumberOfPax, NumberOfStays, Turnover, TurnoverVatOf, Package,
  PackageVatOf, Addon, AddonVatOf, HotelCustomerNumber, PointOfSaleNumber, RoomTypeNumber, ValueType, AccountNumber, DepartmentNumber,
  Destination, Source, CampaignCode, ProjectCode, StaffID)
VALUES (904003, '20240302', 5001, 3, 5, 8001, 1, 7001, 0, 0, 1, 2, 1, 1000.00, 250.00, 0, 0, 0, 0, 904001, 1, 2, 1, 904001, 1, 0, 0, 0, 0, 12);
INSERT INTO dbo.Analytic (AnalyticNumber, DateForValue, CustomerNumber, SegmentNumber, ReservationStatus, ReferenceNumber, GuestNumber,
  FolioNumber, RoomsNumberOfCXL, RoomsNumberOfNoShow, NumberOfRooms, NumberOfPax, NumberOfStays, Turnover, TurnoverVatOf, Package,
  PackageVatOf, Addon, AddonVatOf, HotelCustomerNumber, PointOfSaleNumber, RoomTypeNumber, ValueType, AccountNumber, DepartmentNumber,
  Destination, Source, CampaignCode, ProjectCode, StaffID)
VALUES (904004, '20240303', 5002, 3, 1, 8002, 1, NULL, 0, 0, 1, 1, 1, 900.00, 225.00, 0, 0, 0, 0, 904001, 1, 2, 1, 904001, 1, 0, 0, 0, 0, 12);

INSERT INTO dbo.AnalyticTransactionXTab (FK_AnalyticNumber, FK_TransactionNumber) VALUES (904001, 904001);
INSERT INTO dbo.AnalyticTransactionXTab (FK_AnalyticNumber, FK_TransactionNumber) VALUES (904002, 904002);
INSERT INTO dbo.AnalyticTransactionXTab (FK_AnalyticNumber, FK_TransactionNumber) VALUES (904003, 904003);
