-- BELTARIA Agent repository: the tables the OR mapping of BELTARIA.Agent.Common reads and writes.
-- Run it in the repository database (the "Database" of Config/BELTARIA.Agent.Common.System.config), e.g.
--   CREATE DATABASE [BELTARIA]
-- then this script in [BELTARIA]. Booleans are int columns (the mapping reads them as Int32),
-- enums are int, lists are ';'-separated text.

CREATE TABLE [Task] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(255) NULL,
    [GUID] nvarchar(64) NULL,
    [ReferredTaskID] nvarchar(64) NULL,
    [Notes] nvarchar(max) NULL,
    [Category] int NOT NULL DEFAULT 0,
    [TechType] int NOT NULL DEFAULT 0,
    [Exclusive] int NOT NULL DEFAULT 0,
    [ExecutionMode] int NOT NULL DEFAULT 0,
    [Description] nvarchar(max) NULL,
    [Workflow] nvarchar(max) NULL,
    [Document] nvarchar(max) NULL,
    [Version] nvarchar(32) NULL,
    [PublishDate] datetime NULL,
    [Status] int NOT NULL DEFAULT 0,
    [Priority] int NOT NULL DEFAULT 0,
    [Invisible] int NOT NULL DEFAULT 0,
    [Checksum] nvarchar(255) NULL
)
GO

CREATE TABLE [Step] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskID] int NOT NULL,
    [Name] nvarchar(255) NULL,
    [Group] nvarchar(255) NULL,
    [Type] int NOT NULL DEFAULT 0,
    [TechType] nvarchar(64) NULL,
    [Url] nvarchar(1024) NULL,
    [Content] nvarchar(max) NULL,
    [Interactive] int NOT NULL DEFAULT 0,
    [InteractMessage] nvarchar(max) NULL
)
GO

CREATE TABLE [StepParameter] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StepID] int NOT NULL,
    [Reference] nvarchar(255) NULL,
    [DirectionType] int NOT NULL DEFAULT 0
)
GO

CREATE TABLE [Parameter] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskID] int NOT NULL,
    [Type] int NOT NULL DEFAULT 0,
    [Name] nvarchar(255) NULL,
    [Value] nvarchar(max) NULL,
    [Visibility] int NOT NULL DEFAULT 0,
    [UserInterposal] int NOT NULL DEFAULT 0
)
GO

CREATE TABLE [Channel] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskID] int NOT NULL,
    [Type] int NOT NULL DEFAULT 0,
    [Enabled] int NOT NULL DEFAULT 0,
    [Level] int NOT NULL DEFAULT 0,
    [Destinations] nvarchar(max) NULL
)
GO

CREATE TABLE [Schedule] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskID] int NOT NULL,
    [RecurrenceType] int NOT NULL DEFAULT 0,
    [RangeStart] datetime NULL,
    [RangeEnd] datetime NULL,
    [RecurrenceUnit] int NOT NULL DEFAULT 0,
    [Days] nvarchar(255) NULL,
    [StartTime] datetime NULL
)
GO

CREATE TABLE [Validity] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskID] int NOT NULL,
    [B1VersionFrom] nvarchar(32) NULL,
    [B1VersionTo] nvarchar(32) NULL,
    [DbTypeList] nvarchar(1024) NULL,
    [CompanyVersionFrom] nvarchar(32) NULL,
    [CompanyVersionTo] nvarchar(32) NULL,
    [EWAVersionFrom] nvarchar(32) NULL,
    [EWAVersionTo] nvarchar(32) NULL,
    [OperatingSystemList] nvarchar(1024) NULL,
    [LocalizationList] nvarchar(1024) NULL
)
GO

CREATE TABLE [Company] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Enabled] int NOT NULL DEFAULT 0,
    [CompanyName] nvarchar(255) NULL,
    [DbName] nvarchar(128) NULL,
    [Version] nvarchar(32) NULL,
    [BackupPath] nvarchar(1024) NULL,
    [DifferentialBackupCount] int NOT NULL DEFAULT 0
)
GO

CREATE TABLE [CorruptionFlag] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CompanyID] int NOT NULL,
    [HealingTaskGUID] nvarchar(64) NULL,
    [IssueDateTime] datetime NULL,
    [FixingFailedFlag] int NOT NULL DEFAULT 0,
    [LastFixingDateTime] datetime NULL
)
GO

CREATE TABLE [Result] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskID] int NOT NULL,
    [Name] nvarchar(255) NULL,
    [DbName] nvarchar(128) NULL,
    [CreateTime] datetime NULL,
    [Status] int NOT NULL DEFAULT 0,
    [Description] nvarchar(max) NULL,
    [XmlContent] nvarchar(max) NULL
)
GO

CREATE TABLE [AuditLog] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AuditType] int NOT NULL DEFAULT 0,
    [UserID] nvarchar(128) NULL,
    [Memo] nvarchar(max) NULL,
    [StartTime] datetime NULL,
    [EndTime] datetime NULL,
    [Action] nvarchar(255) NULL,
    [Source] nvarchar(255) NULL,
    [SourceType] int NOT NULL DEFAULT 0,
    [ResultID] int NULL
)
GO
