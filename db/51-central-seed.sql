-- database: MeldevioDirect
-- Two hotels of the hotel database Meldevio on 127.0.0.1 (005's UserID.sys), whose web service is the
-- MeldevioDirect stand-in (stubs/MeldevioDirectService); CPH01 is due an OTA ping, AAR01 a reward ping.
-- Inserted only where missing, so applying again keeps the rows.
INSERT INTO dbo.RoutingInfo (RoutingInfoID, BrandCode, ChainCode, HotelCode, HotelName, MeldevioIPAddress, MeldevioDBName, DBServer, HotelCodeAlt, BWOtaPing, BWRewardPing, MeldevioOTA_DLL, NumberOfRunningThreads, HotelIsActive, Resent)
SELECT 1, 'MD', 'MDC', 'CPH01', 'Hotel Copenhagen', 'http://127.0.0.1:8090/MeldevioDirect', 'Meldevio', '127.0.0.1', 'CPH', 1, 0, 'MeldevioOTA.dll', 2, 1, 0
WHERE NOT EXISTS (SELECT 1 FROM dbo.RoutingInfo WHERE RoutingInfoID = 1);
INSERT INTO dbo.RoutingInfo (RoutingInfoID, BrandCode, ChainCode, HotelCode, HotelName, MeldevioIPAddress, MeldevioDBName, DBServer, HotelCodeAlt, BWOtaPing, BWRewardPing, MeldevioOTA_DLL, NumberOfRunningThreads, HotelIsActive, Resent)
SELECT 2, 'MD', 'MDC', 'AAR01', 'Hotel Aarhus', 'http://127.0.0.1:8090/MeldevioDirect', 'Meldevio', '127.0.0.1', 'AAR', 0, 1, 'MeldevioOTA2.dll', 1, 1, 0
WHERE NOT EXISTS (SELECT 1 FROM dbo.RoutingInfo WHERE RoutingInfoID = 2);
