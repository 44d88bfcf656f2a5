-- database: Meldevio
-- The service's night-audit state (009 DataClassMeldevioDataContext.TerminalDB): the hotel's workstations;
-- the one running the night audit has NightAuditRunning = 1 until the audit ends, and the service holds
-- its scheduled jobs back meanwhile.
CREATE TABLE dbo.Terminal (
    TerminalNumber    int NOT NULL PRIMARY KEY,
    TerminalName      varchar(50),
    NightAuditRunning bit NOT NULL
);
