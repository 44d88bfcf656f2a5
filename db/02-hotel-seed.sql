-- database: Meldevio
-- The hotel's business date: a hotel database always holds one dbo.System row (the engine reads it when it
-- starts). Inserted only where missing, so applying again keeps the date a run has set.
INSERT INTO dbo.System (SystemDate)
SELECT '20240305'
WHERE NOT EXISTS (SELECT 1 FROM dbo.System);

-- The setup defaults a hotel database holds for the keys HOTELSETUP lacks: CentralBookingType, read by the
-- invoice defaults' hotel number rule (7 = central booking; this hotel is none).
INSERT INTO dbo.HotelSetup_DefaultValues (Number, SearchKey, DefaultValue)
SELECT 1, 'CentralBookingType', '0'
WHERE NOT EXISTS (SELECT 1 FROM dbo.HotelSetup_DefaultValues WHERE SearchKey = 'CentralBookingType');
