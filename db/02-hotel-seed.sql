-- database: Meldevio
-- The hotel's business date: a hotel database always holds one dbo.System row (the engine reads it when it
-- starts). Inserted only where missing, so applying again keeps the date a run has set.
INSERT INTO dbo.System (SystemDate)
SELECT '20240305'
WHERE NOT EXISTS (SELECT 1 FROM dbo.System);
