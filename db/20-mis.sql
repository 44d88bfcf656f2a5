-- database: Meldevio
-- MIS detail (004 MisDetailViewer): the tables its query needs beyond 01-hotel.sql. Neither is named in
-- the code; their names follow the database's own (…XTab link tables, the ware numbers of Transactions).

-- Links each MIS row (dbo.Analytic) to the transaction it was made from.
CREATE TABLE dbo.AnalyticTransactionXTab (
    FK_AnalyticNumber    int NOT NULL PRIMARY KEY,
    FK_TransactionNumber int NOT NULL
);

-- The ware group of each ware a transaction is posted on.
CREATE TABLE dbo.Wares (
    WareNumber      int NOT NULL PRIMARY KEY,
    WareGroupNumber int
);
