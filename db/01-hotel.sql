-- database: Meldevio
-- The hotel database (SQL Server database Meldevio), in its plainest form: the tables and columns that
-- 007's LINQ to SQL entities (CommonLibrary/src/Database) map and the code queries, in T-SQL types.
-- The first line names the database this file goes to; stubs/SqlServer/start.sh applies every db/*.sql in
-- name order through the stand-in's T-SQL rewrite. CREATE TABLE creates a table only where it is missing,
-- so applying again keeps the rows; a later change adds a new db/NN-topic.sql (ALTER TABLE ... ADD ...).

-- The hotel's business date (yyyyMMdd), read as the first row (007 SystemMX, 010 SystemDateClass).
CREATE TABLE dbo.System (
    SystemDate varchar(8)
);

-- Read and written by the export engine (010) through 007's mapping.
CREATE TABLE dbo.HOTELSETUP (
    HotelSetUpNumber int IDENTITY NOT NULL PRIMARY KEY,
    SEARCHKEY        varchar(60) NOT NULL,
    LabelName        varchar(100),
    UserGroup        smallint,
    KeyValue         varchar(2000),
    TextValue        varchar(2000)
);

CREATE TABLE dbo.HotelSetup_DefaultValues (
    Number       smallint NOT NULL PRIMARY KEY,
    SearchKey    varchar(60) NOT NULL,
    DefaultValue varchar(2000)
);

CREATE TABLE dbo.Templates (
    TemplateNumber int IDENTITY NOT NULL PRIMARY KEY,
    TemplateGroup  smallint,
    Name           varchar(50),
    Blob           image,
    UserCreated    int,
    CountryNumber  int,
    TemplateType   smallint,
    HotelNumber    int NOT NULL
);

CREATE TABLE dbo.AnalyticMISBudget (
    AnalyticMISBudgetNumber int IDENTITY NOT NULL PRIMARY KEY,
    TemplateNumber          int NOT NULL
);

CREATE TABLE dbo.Accounts (
    AccountNumber           int NOT NULL PRIMARY KEY,
    AccountText             varchar(50),
    AccountGroupNumber      int,
    Code                    varchar(10),
    TurnOverGroupNumber     int,
    DFRB                    bit,
    VATValueNumber          int,
    AccountType             smallint,
    Balance                 smallint,
    VAT                     smallint,
    VatAccountNumber        int,
    AccountArt              int,
    MarkAsDeleted           varchar(10),
    ExportAccountNumber     varchar(20),
    ExportDepartmentNumber  int,
    ExportProjectCodeNumber int,
    ExportAccountSummarized bit
);

CREATE TABLE dbo.Customer (
    CustomerNumber        int NOT NULL PRIMARY KEY,
    FirstName             varchar(50),
    LastName              varchar(50),
    Address1              varchar(50),
    Address2              varchar(50),
    Address3              varchar(50),
    ZipCodeOverwrite      varchar(10),
    PhoneNumber           varchar(30),
    TelexNumber           varchar(30),
    FaxNumber             varchar(30),
    CompanyForm           varchar(15),
    CompanyNumber         varchar(30),
    CreditMax             money,
    SplitBillNumber       int,
    Restaurant            money,
    EstablishDate         varchar(8),
    SegmentNumber         smallint,
    PointOfSaleNumber     smallint,
    GuestTypeNumber       smallint,
    PurposeCodeNumber     int,
    ArchiveDate           varchar(8),
    IATANumber            varchar(30),
    MarkAsDeleted         smallint,
    CellPhoneNumber       varchar(30),
    Title                 varchar(100),
    WWWAddress            varchar(100),
    SalesMan              varchar(100),
    FlagA                 varchar(300),
    FlagB                 varchar(300),
    FlagC                 varchar(300),
    FlagD                 varchar(300),
    ROWNER                varchar(100),
    ROWNERTITLE           varchar(30),
    NBDATECARD            int,
    MemberCardNumber      varchar(128),
    ProvisionAccount      money,
    NetCash               smallint,
    NBDATE                varchar(8),
    GenderTitle           varchar(50),
    CountryNumber         int,
    CurrencyNumber        int,
    CityOverWrite         varchar(50),
    DeletedDate           varchar(8),
    ProvisionBill         money,
    FollowUpDate          varchar(8),
    CompanyLinkNumber     int,
    AgencyLinkNumber      int,
    AgentLinkNumber       int,
    WhoMadeCustomer       smallint,
    SalesManNumber        int,
    HotelNumber           int,
    PaymentAfterMonth     smallint,
    PaymentAfterDays      smallint,
    PaymentTypeWareNumber int,
    LocalHotel            bit,
    ExternDebitorNumber   int,
    BillTypeNumber        int,
    InvoiceFee            int,
    CustomerStatus        int,
    CustomerTypeNumber    smallint NOT NULL,
    DeviceType            smallint,
    MappedCustomerNumber  int,
    PassPortNumber        varchar(25),
    IsSmoker              tinyint,
    BonusCardCode         varchar(255),
    LedgerWareNumber      int,
    NoNews                bit,
    EmailAsked            bit,
    BonusPaymentNumber    int,
    OnlineRates           smallint,
    OnlineAvailability    smallint,
    ProvisionPostOnGuest  bit NOT NULL,
    ColourSetting         int,
    DebtorAccount         varchar(200)
);

CREATE TABLE dbo.SEGMENTS (
    NUMBER smallint NOT NULL PRIMARY KEY
);

CREATE TABLE dbo.POINTOFSALES (
    NUMBER smallint NOT NULL PRIMARY KEY
);

CREATE TABLE dbo.Transactions (
    TransactionNumber               int IDENTITY NOT NULL PRIMARY KEY,
    DateStamp                       datetime NOT NULL,
    UserIDNumber                    int NOT NULL,
    FolioNumber                     int NOT NULL,
    Pieces                          int NOT NULL,
    PriceOverwrite                  float NOT NULL,
    CurrencyNumber                  int NOT NULL,
    ShowOnBillFlag                  bit NOT NULL,
    PAXadult                        smallint,
    PAXchild1                       smallint,
    PAXchild2                       smallint,
    TextOverwrite                   varchar(100) NOT NULL,
    ExchangeRateOverwrite           float,
    Debit                           bit NOT NULL,
    VATValue                        money,
    MovedDeleted                    bit NOT NULL,
    MovedFolioNr                    int,
    WareNumber                      int NOT NULL,
    Payment                         tinyint NOT NULL,
    InvoiceBillNumber               int,
    AccountNumber                   int NOT NULL,
    GlobalTransactionNumber         int NOT NULL,
    ProductNumber                   int,
    PackageNumber                   int,
    RealDateTimeforTransaction      datetime NOT NULL,
    GuestNumber                     smallint,
    OriginalDate                    datetime,
    ProductWareLinkNumber           int,
    DepositfollowupNumber           int,
    AutoReceivedPayment             bit,
    FK_DepartmentNumber             smallint NOT NULL,
    HotelCustomerNumber             int NOT NULL,
    ChargedWithCard                 bit NOT NULL,
    OriginalGlobalTransactionNumber int NOT NULL,
    Note                            varchar(50)
);

CREATE TABLE dbo.FOLIOS (
    FolioNumber              int NOT NULL PRIMARY KEY,
    ReferenceNumber          int,
    GuestNumber              smallint,
    ReservationAddressNumber int,
    OpenFolio                bit,
    BillTypeNumber           int,
    Note                     text,
    HotelCustomerNumber      int NOT NULL
);

-- Look-ups and the other mapped tables of 007.
CREATE TABLE dbo.Analytic (
    AnalyticNumber              int IDENTITY NOT NULL PRIMARY KEY,
    DateForValue                datetime NOT NULL,
    CustomerNumber              int,
    ContactpersonCustomerNumber int,
    SegmentNumber               int NOT NULL,
    ReservationStatus           smallint NOT NULL,
    ReferenceNumber             int,
    GuestNumber                 smallint,
    FolioNumber                 int,
    InvoiceNumber               int,
    RoomsNumberOfCXL            int NOT NULL,
    RoomsNumberOfNoShow         int NOT NULL,
    NumberOfRooms               int NOT NULL,
    NumberOfPax                 int NOT NULL,
    NumberOfStays               int NOT NULL,
    Turnover                    money NOT NULL,
    TurnoverVatOf               money NOT NULL,
    Package                     money NOT NULL,
    PackageVatOf                money NOT NULL,
    Addon                       money NOT NULL,
    AddonVatOf                  money NOT NULL,
    HotelCustomerNumber         int NOT NULL,
    WarePayment                 smallint,
    WareType                    int,
    Correction                  bit,
    PointOfSaleNumber           smallint NOT NULL,
    RoomTypeNumber              int NOT NULL,
    ValueType                   tinyint NOT NULL,
    ReadOnly                    char(1),
    AccountNumber               int,
    DepartmentNumber            int,
    Destination                 smallint NOT NULL,
    Source                      tinyint NOT NULL,
    CampaignCode                smallint NOT NULL,
    ProjectCode                 smallint NOT NULL,
    StaffID                     int NOT NULL
);

CREATE TABLE dbo.AnalyticBudget (
    TurnoverGroupNumber int NOT NULL,
    Type                tinyint NOT NULL,
    Year                smallint NOT NULL,
    Month               smallint NOT NULL,
    Amount              money NOT NULL,
    PRIMARY KEY ([TurnoverGroupNumber], [Type], [Year], [Month])
);

CREATE TABLE dbo.CONFERENCEROOMTYPES (
    ConferenceRoomTypeNumber int NOT NULL PRIMARY KEY,
    Type                     varchar(4) NOT NULL,
    Text                     varchar(50),
    MaxPax                   int,
    HotelNumber              int,
    DefaultPax               int,
    ResourceType             tinyint,
    FK_ChargeDepartment      smallint,
    CollectGroup             smallint
);

CREATE TABLE dbo.CampaignCodes (
    PK_CampaignCode smallint NOT NULL PRIMARY KEY,
    Text            varchar(50) NOT NULL,
    Period          int NOT NULL,
    FromDate        datetime,
    ToDate          datetime
);

CREATE TABLE dbo.RESERVATIONMAIN (
    REFERENCENUMBER    int NOT NULL PRIMARY KEY,
    HOTELNUMBER        int,
    ReservationType    tinyint,
    AllotmentNumber    int,
    CancellationNumber int,
    OriginType         tinyint,
    StaffID            int
);

CREATE TABLE dbo.PERSONEL (
    UserIDNumber           int NOT NULL PRIMARY KEY,
    UserIDCode             varchar(20) NOT NULL,
    FirstName              varchar(50) NOT NULL,
    LastName               varchar(50) NOT NULL,
    SocialSecurityNumber   varchar(16),
    PASSWD                 varchar(10) NOT NULL,
    DateOfBirth            varchar(8),
    Address1               varchar(50),
    Address2               varchar(50),
    Address3               varchar(50),
    ZipCodeNumber          int,
    EmploymentDate         varchar(8),
    LinkUserIDNumber       int,
    BankAccountNumber      varchar(50),
    BankName               varchar(30),
    EMailHotel             varchar(255),
    EMailPrivate           varchar(255),
    MobilePhoneNumber      varchar(50),
    HomepageURL            varchar(255),
    FaxNumberHotel         varchar(30),
    FaxNumberPrivate       varchar(30),
    PhonePrivate           varchar(30),
    PhoneHotel             varchar(30),
    ActivePerson           smallint,
    MarkAsDeleted          tinyint,
    UserGroup              smallint,
    Hotels                 int,
    PasswordExpireAfter    int NOT NULL,
    DateOfPassword         smalldatetime NOT NULL,
    EnableTimeRegistration bit,
    WorkDayStart           varchar(5),
    WorkDayEnd             varchar(5),
    CardCode               varchar(1000),
    PlanID                 smallint,
    InPlannerSystem        bit,
    UserTypeNumber         smallint NOT NULL,
    LastWareGroupNumber    smallint,
    LanguageIDPrefered     smallint,
    FK_HallNumber          int
);

CREATE TABLE dbo.Products (
    ProductNumber                 int NOT NULL PRIMARY KEY,
    MarkAsDeleted                 bit NOT NULL,
    ProductName                   varchar(50),
    Description                   varchar(128),
    ProductDate                   char(8),
    ProductEndDate                char(8),
    DayProduct                    bit NOT NULL,
    FixedPrice                    bit NOT NULL,
    PriceOverWrite                bit NOT NULL,
    PensionTypeNumber             int,
    BillTypeNumber                int,
    ChangeOfBedSheets             smallint,
    ProductTypeNumber             smallint,
    ProductSubtypeNumber          int,
    CancellationFee               real,
    EnvironmentFee                money,
    EnvironmentFeeType            tinyint,
    CurrencyNumber                int,
    MiniMumDays                   smallint,
    MaximumDays                   smallint,
    ArrivalMonday                 bit NOT NULL,
    ArrivalTuesDay                bit NOT NULL,
    ArrivalWednesDay              bit NOT NULL,
    ArrivalThursday               bit NOT NULL,
    ArrivalFriday                 bit NOT NULL,
    ArrivalSaturday               bit NOT NULL,
    ArrivalSunday                 bit NOT NULL,
    BillTextProduct               varchar(50),
    BillTextArrival               varchar(50),
    BillTextStay                  varchar(50),
    BillTextDeparture             varchar(50),
    ExcludeVAT                    bit,
    AddonType                     tinyint,
    NameListSetting               tinyint,
    AllowFilterAvailability       bit,
    AllowFilterMeldevioOnline     bit,
    AllowFilterCustomerNumber     bit,
    AllowFilterCustomerGroup      bit,
    AllowFilterOtherBookSystem    bit,
    UseMinMaxDaysOnlyOnline       bit,
    MatchDayColor                 int,
    OwnerSettlement               bit,
    PricePerType                  bit,
    CustomerRate                  bit,
    AllowFilterMeldevioOnlineHall bit,
    StartTime                     datetime,
    EndTime                       datetime,
    MinimumTime                   datetime,
    MaximumTime                   datetime,
    OnlyOnlineValidArrivalDays    bit,
    OnlinelowAvailability         int,
    TextDescription               text,
    FK_ProductsOwnerProduct       int,
    IsOwnerProduct                bit,
    CheckColorOnline              bit,
    CheckColorMeldevio            bit,
    MaxPax                        int,
    MaxRooms                      int,
    UseMaxPax                     bit,
    UseMaxRooms                   bit,
    RoomTypeNumber                int,
    DefaultPax                    int,
    DefaultStartWeek              int,
    DefaultNumberOfDays           int,
    StartWeekDay                  int
);

CREATE TABLE dbo.ProjectCodes (
    PK_ProjectCode smallint NOT NULL PRIMARY KEY,
    Name           varchar(50) NOT NULL,
    Number         varchar(50) NOT NULL,
    Color          int NOT NULL,
    Period         int NOT NULL,
    FromDate       datetime,
    ToDate         datetime
);

CREATE TABLE dbo.ROOMTYPES (
    RoomTypeNumber           int IDENTITY NOT NULL PRIMARY KEY,
    Type                     varchar(10),
    Text                     varchar(50),
    MaxPax                   tinyint,
    DefaultPax               tinyint,
    UpgradeTypeNumber        int,
    SortNumber               tinyint,
    OnlineRoomTypeNumber     int,
    OnlinePriority           tinyint,
    HotelNumber              int,
    ChainRoomTypeNumber      int,
    ExtraBedNoteLimit        tinyint,
    ExtraBedNote             varchar(100),
    ResourceTypeNumber       tinyint,
    FK_Owner_WareGroupNumber int,
    FK_Owner_WareNumber      int
);
