-- database: Meldevio
-- The service's schedule tables in the hotel database (MeldevioService/src/MeldevioService/Recurring*.cs).
-- The first line names the database (see db/01-hotel.sql for how db/ files are applied).

-- RecurringPattern has no entity in the code; the other tables refer to it by Id only.
CREATE TABLE dbo.RecurringPattern (
    Id int IDENTITY NOT NULL PRIMARY KEY
);

CREATE TABLE dbo.RecurringPatternSpecified (
    Id                    int IDENTITY NOT NULL PRIMARY KEY,
    FK_RecurringPatternId int NOT NULL,
    StartDateTime         datetime,
    EndDateTime           datetime,
    Deleted               bit
);

CREATE TABLE dbo.RecurringPatternWareXTab (
    FK_WareNumber         int NOT NULL,
    FK_RecurringPatternId int NOT NULL,
    PRIMARY KEY ([FK_WareNumber], [FK_RecurringPatternId])
);

CREATE TABLE dbo.RecurringRule (
    Id                    int IDENTITY NOT NULL PRIMARY KEY,
    FK_RecurringPatternId int NOT NULL,
    RuleType              int NOT NULL,
    RuleValue             varchar(50),
    RuleCompareType       int
);

CREATE TABLE dbo.RecurringRuleRecurringRuleXTab (
    FK_RecurringRuleId1 int NOT NULL,
    FK_RecurringRuleId2 int NOT NULL,
    PRIMARY KEY ([FK_RecurringRuleId1], [FK_RecurringRuleId2])
);
