-- database: Meldevio
-- The tables and columns the export SQL of the invoice defaults reads (010 InvoiceDefintion.cs: base table,
-- joins, field formulas), beside those of 01-hotel.sql. Types follow the fields' types in the defaults.

CREATE TABLE dbo.Invoices (
    PkInvoice     int NOT NULL PRIMARY KEY,
    InvoiceNumber int,
    BillNumber    int,
    DateTimeStamp datetime,
    CancelDate    datetime,
    FkStaff       int
);

CREATE TABLE dbo.InvoiceTransactionXTab (
    FkInvoice     int NOT NULL,
    FkTransaction int NOT NULL
);

CREATE TABLE dbo.RESERVATIONADDRESS (
    AddressNumber     int NOT NULL PRIMARY KEY,
    Link              int,
    CountryNumber     int,
    Title             varchar(50),
    FirstName         varchar(50),
    LastName          varchar(50),
    AttentionName     varchar(100),
    Address1          varchar(50),
    Address2          varchar(50),
    Address3          varchar(50),
    ZipCode           varchar(10),
    City              varchar(50),
    CountryCode       varchar(10),
    Phone             varchar(30),
    Fax               varchar(30),
    EMail             varchar(255),
    CompanyForm       varchar(15),
    PaymentAfterDays  smallint,
    PaymentAfterMonth smallint
);

CREATE TABLE dbo.Reservations (
    ReferenceNumber int NOT NULL,
    GuestNumber     smallint NOT NULL,
    AltResNo        varchar(50),
    ArrivalDate     varchar(8),
    DepartureDate   varchar(8),
    Voucher         varchar(50)
);

CREATE TABLE dbo.Countries (
    CountryNumber int NOT NULL PRIMARY KEY,
    CountryName   varchar(50),
    CurrencyCode  varchar(10)
);

CREATE TABLE dbo.Currency (
    PK_Currency int NOT NULL PRIMARY KEY
);

CREATE TABLE dbo.Card (
    PK_Card int NOT NULL PRIMARY KEY
);

CREATE TABLE dbo.FolioCardXTab (
    FolioNumber int NOT NULL,
    FK_Card     int NOT NULL
);

CREATE TABLE dbo.CustomerCardXTab (
    FK_Card        int NOT NULL,
    CustomerNumber int NOT NULL
);

CREATE TABLE dbo.MailAddresses (
    CustomerNumber  int NOT NULL,
    MailAddressType smallint NOT NULL
);

CREATE TABLE dbo.T_LegacyMultiPurposeView (
    HotelNumber int,
    LastName    varchar(50)
);

-- Read by the invoice defaults but mapped by no entity (DEBTORACCOUNT is 01-hotel.sql's DebtorAccount).
ALTER TABLE dbo.Customer ADD email varchar(255);
