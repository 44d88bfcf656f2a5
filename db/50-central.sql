-- database: MeldevioDirect
-- The central MeldevioDirect database: the hotels' routing rows read by 005 (Program.cs, select * from
-- RoutingInfo) and mapped by 008 (RoutingInfo.cs, database-first: the non-nullable ints are NOT NULL).
-- The first line names the database (see db/01-hotel.sql for how db/ files are applied).
CREATE TABLE dbo.RoutingInfo (
    RoutingInfoID                            int NOT NULL PRIMARY KEY,
    BrandCode                                varchar(255),
    ChainCode                                varchar(255),
    HotelCode                                varchar(255),
    HotelName                                varchar(255),
    MeldevioIPAddress                        varchar(255),
    MeldevioTransportType                    varchar(255),
    MeldevioDBName                           varchar(255),
    MeldevioWCFAction                        varchar(255),
    MeldevioWCFSecurityMode                  varchar(255),
    MeldevioWCFTransportClientCredentialType varchar(255),
    DBServer                                 varchar(255),
    DBUser                                   varchar(255),
    DBPwd                                    varchar(255),
    HotelCodeAlt                             varchar(255),
    BWOtaPing                                smallint,
    BWRewardPing                             smallint,
    MeldevioOTA_DLL                          varchar(255),
    NumberOfRunningThreads                   int NOT NULL,
    HotelIsActive                            int NOT NULL,
    Resent                                   int NOT NULL
);
