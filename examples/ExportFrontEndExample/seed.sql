-- A small hotel day for the export example (psql on the SQL Server stand-in's database Meldevio, see the
-- README): one hotel, the accounts Room, Cash and Rounding (the diff account), the business date 13 Feb
-- 2019 with the transactions of 12 Feb, and the template 'Day bookkeeping' from the file given as :tpl.
-- The numbers are those the export tests (tests/ExportRunTests.cs) seed and remove, so a test run removes these
-- rows too and the database never holds two diff accounts (account type 7).
DELETE FROM dbo.transactions WHERE hotelcustomernumber = 920079;
DELETE FROM dbo.customer WHERE customernumber = 920079;
DELETE FROM dbo.accounts WHERE accountnumber IN (92010, 92020, 92099);
DELETE FROM dbo.templates WHERE name = 'Day bookkeeping';
DELETE FROM dbo.system;

INSERT INTO dbo.system (systemdate) VALUES ('20190213');
INSERT INTO dbo.customer (customernumber, lastname, hotelnumber, customertypenumber, localhotel, provisionpostonguest)
VALUES (920079, 'Example hotel', 1, 7, true, false);
INSERT INTO dbo.accounts (accountnumber, accounttext, code, accounttype, markasdeleted)
VALUES (92010, 'Room', 'R', 1, '0'), (92020, 'Cash', 'C', 2, '0'), (92099, 'Rounding', 'D', 7, '0');
-- A room of 1000.00 (200.00 VAT) paid with 999.95 in cash.
INSERT INTO dbo.transactions (datestamp, useridnumber, folionumber, pieces, priceoverwrite, currencynumber, showonbillflag,
  textoverwrite, debit, vatvalue, moveddeleted, warenumber, payment, accountnumber, globaltransactionnumber,
  realdatetimefortransaction, fk_departmentnumber, hotelcustomernumber, chargedwithcard, originalglobaltransactionnumber)
VALUES ('2019-02-12 10:00', 1, 1, 1, 1000.00, 1, true, 'Room', true, 200.00, false, 1, 1, 92010, 1, '2019-02-12 10:00', 1, 920079, false, 1),
       ('2019-02-12 11:00', 1, 1, 1, 999.95, 1, true, 'Cash', false, 0, false, 1, 3, 92020, 2, '2019-02-12 11:00', 1, 920079, false, 2);
INSERT INTO dbo.templates (templategroup, name, blob, usercreated, templatetype, hotelnumber)
VALUES (8, 'Day bookkeeping', convert_to(:'tpl', 'UTF8'), 2, 1, 0);
