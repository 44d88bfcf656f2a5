-- database: Meldevio
-- A few rows for 007's look-ups and MIS budget reads (see examples/LibrariesExample): inserted only where
-- missing, so applying again keeps the rows. Room type DBL has no sort number;
-- the MIS budget template (group 10, tgAnalyticMISBudget) has two budget rows.
INSERT INTO dbo.CampaignCodes (PK_CampaignCode, Text, Period) SELECT 1, 'Summer', 0 WHERE NOT EXISTS (SELECT 1 FROM dbo.CampaignCodes WHERE PK_CampaignCode = 1);
INSERT INTO dbo.CampaignCodes (PK_CampaignCode, Text, Period) SELECT 2, 'Winter', 0 WHERE NOT EXISTS (SELECT 1 FROM dbo.CampaignCodes WHERE PK_CampaignCode = 2);
INSERT INTO dbo.CONFERENCEROOMTYPES (ConferenceRoomTypeNumber, Type, Text) SELECT 1, 'BRD', 'Boardroom' WHERE NOT EXISTS (SELECT 1 FROM dbo.CONFERENCEROOMTYPES WHERE ConferenceRoomTypeNumber = 1);
INSERT INTO dbo.CONFERENCEROOMTYPES (ConferenceRoomTypeNumber, Type, Text) SELECT 2, 'HALL', 'Hall' WHERE NOT EXISTS (SELECT 1 FROM dbo.CONFERENCEROOMTYPES WHERE ConferenceRoomTypeNumber = 2);
INSERT INTO dbo.PERSONEL (UserIDNumber, UserIDCode, FirstName, LastName, PASSWD, PasswordExpireAfter, DateOfPassword, UserTypeNumber) SELECT 1, 'ANNA', 'Anna', 'Berg', 'x', 0, '2024-01-01', 1 WHERE NOT EXISTS (SELECT 1 FROM dbo.PERSONEL WHERE UserIDNumber = 1);
INSERT INTO dbo.POINTOFSALES (NUMBER) SELECT 1 WHERE NOT EXISTS (SELECT 1 FROM dbo.POINTOFSALES WHERE NUMBER = 1);
INSERT INTO dbo.POINTOFSALES (NUMBER) SELECT 2 WHERE NOT EXISTS (SELECT 1 FROM dbo.POINTOFSALES WHERE NUMBER = 2);
INSERT INTO dbo.Products (ProductNumber, MarkAsDeleted, ProductName, DayProduct, FixedPrice, PriceOverWrite, ArrivalMonday, ArrivalTuesDay, ArrivalWednesDay, ArrivalThursday, ArrivalFriday, ArrivalSaturday, ArrivalSunday)
SELECT 1, 0, 'Bed and breakfast', 0, 0, 0, 1, 1, 1, 1, 1, 1, 1 WHERE NOT EXISTS (SELECT 1 FROM dbo.Products WHERE ProductNumber = 1);
INSERT INTO dbo.ProjectCodes (PK_ProjectCode, Name, Number, Color, Period) SELECT 1, 'Renovation', 'P-1', 0, 0 WHERE NOT EXISTS (SELECT 1 FROM dbo.ProjectCodes WHERE PK_ProjectCode = 1);
INSERT INTO dbo.ROOMTYPES (Type, Text, SortNumber) SELECT 'SGL', 'Single', 1 WHERE NOT EXISTS (SELECT 1 FROM dbo.ROOMTYPES WHERE Type = 'SGL');
INSERT INTO dbo.ROOMTYPES (Type, Text, SortNumber) SELECT 'DBL', 'Double', NULL WHERE NOT EXISTS (SELECT 1 FROM dbo.ROOMTYPES WHERE Type = 'DBL');
INSERT INTO dbo.ROOMTYPES (Type, Text, SortNumber) SELECT 'SUI', 'Suite', 2 WHERE NOT EXISTS (SELECT 1 FROM dbo.ROOMTYPES WHERE Type = 'SUI');
INSERT INTO dbo.SEGMENTS (NUMBER) SELECT 1 WHERE NOT EXISTS (SELECT 1 FROM dbo.SEGMENTS WHERE NUMBER = 1);
INSERT INTO dbo.SEGMENTS (NUMBER) SELECT 3 WHERE NOT EXISTS (SELECT 1 FROM dbo.SEGMENTS WHERE NUMBER = 3);
INSERT INTO dbo.Templates (TemplateGroup, Name, UserCreated, TemplateType, HotelNumber) SELECT 10, 'MIS budget 2024', 2, 1, 0 WHERE NOT EXISTS (SELECT 1 FROM dbo.Templates WHERE Name = 'MIS budget 2024');
INSERT INTO dbo.AnalyticMISBudget (TemplateNumber)
SELECT t.TemplateNumber FROM dbo.Templates t WHERE t.Name = 'MIS budget 2024' AND NOT EXISTS (SELECT 1 FROM dbo.AnalyticMISBudget b WHERE b.TemplateNumber = t.TemplateNumber)
UNION ALL SELECT t.TemplateNumber FROM dbo.Templates t WHERE t.Name = 'MIS budget 2024' AND NOT EXISTS (SELECT 1 FROM dbo.AnalyticMISBudget b WHERE b.TemplateNumber = t.TemplateNumber);
