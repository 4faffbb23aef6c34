-- tormeTro Host database at schema version 1: the tables the DB manager's upgrade scripts
-- (ScriptVersion02 to 16 of ScriptClasses) start from. Running those upgrades on a database made
-- from this script gives the tables the host's data access (Host.Business DataAccess, the host EF
-- context) reads and writes.
-- DbHostCreateManager runs it on SQL Server through master, batch by batch (split on GO), with
-- the database name put in for DB_Name. A SQL Server Compact file is one database already: for
-- it, the batches after USE are run on the open file.
CREATE DATABASE [DB_Name]
GO
USE [DB_Name]
GO
CREATE TABLE [Parameters] (
    [ParameterName] NVARCHAR(255) PRIMARY KEY NOT NULL,
    [ParameterValue] NVARCHAR(4000) NULL
)
GO
CREATE TABLE [SnmpEntries] (
    [SnmpEntryID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [SnmpEntryName] NVARCHAR(255) NOT NULL,
    [Version] INT NOT NULL,
    [CommunityReadV2] NVARCHAR(255) NULL,
    [CommunityWriteV2] NVARCHAR(255) NULL,
    [UserReadV3] NVARCHAR(255) NULL,
    [PassUserReadV3] NVARCHAR(255) NULL,
    [UserWriteV3] NVARCHAR(255) NULL,
    [PassUserWriteV3] NVARCHAR(255) NULL,
    [AuthenticationLevelV3] INT NOT NULL DEFAULT 0,
    [AuthenticationHashV3] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [HttpCredentials] (
    [HttpCredentialID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [HttpCredentialName] NVARCHAR(255) NOT NULL,
    [UserName] NVARCHAR(255) NULL,
    [Password] NVARCHAR(255) NULL
)
GO
CREATE TABLE [PrintersDevices] (
    [PrinterDeviceID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [AddressName] NVARCHAR(255) NULL,
    [Macaddress] NVARCHAR(50) NULL,
    [Manufacturer] NVARCHAR(255) NULL,
    [Model] NVARCHAR(255) NULL,
    [SerialNumber] NVARCHAR(255) NULL,
    [Tag] NVARCHAR(255) NULL,
    [Location] NVARCHAR(255) NULL,
    [Contact] NVARCHAR(255) NULL,
    [RegisteredDate] DATETIME NOT NULL,
    [LastComunication] DATETIME NULL,
    [LastSync] DATETIME NULL,
    [LastSupplyRead] DATETIME NULL,
    [LastCounterRead] DATETIME NULL,
    [SnmpEntryID] INT NOT NULL,
    [HttpCredentialID] INT NULL,
    [PrinterDeviceNamed] NVARCHAR(255) NULL,
    [IsColored] BIT NOT NULL DEFAULT 0,
    [IsDuplex] BIT NOT NULL DEFAULT 0,
    [IsFax] BIT NOT NULL DEFAULT 0,
    [IsCopier] BIT NOT NULL DEFAULT 0,
    [IsScan] BIT NOT NULL DEFAULT 0,
    [IsRemoved] BIT NOT NULL DEFAULT 0,
    [FirmwareVersion] NVARCHAR(255) NULL
)
GO
CREATE TABLE [Events] (
    [EventID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [PrinterDeviceID] INT NOT NULL,
    [DateRaised] DATETIME NOT NULL,
    [DateSolved] DATETIME NULL,
    [DescriptionCode] INT NOT NULL,
    [Description] NVARCHAR(255) NULL,
    [Location] INT NOT NULL DEFAULT 0,
    [Training] INT NOT NULL DEFAULT 0,
    [Unit] INT NOT NULL DEFAULT 0,
    [Severity] INT NOT NULL DEFAULT 0,
    [IsSolved] BIT NOT NULL DEFAULT 0,
    [IsSent] BIT NOT NULL DEFAULT 0,
    [IsClosed] BIT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [CountersGroupsReadings] (
    [CounterGroupReadingID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [PrinterDeviceID] INT NOT NULL,
    [DateTimeRead] DATETIME NULL
)
GO
CREATE TABLE [Counters] (
    [CounterID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [CounterGroupReadingID] INT NOT NULL,
    [CounterTypeID] INT NOT NULL,
    [CounterMono] INT NOT NULL DEFAULT 0,
    [CounterColor] INT NOT NULL DEFAULT 0,
    [CounterTotal] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [SuppliesReadings] (
    [ReadingID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [PrinterDeviceID] INT NOT NULL,
    [CounterTotal] INT NOT NULL DEFAULT 0,
    [CounterColor] INT NOT NULL DEFAULT 0,
    [DateTimeRead] DATETIME NOT NULL
)
GO
CREATE TABLE [SuppliesHistorics] (
    [SupplyHistoricID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [ReadingID] INT NOT NULL,
    [SupplyTYpeID] INT NOT NULL,
    [Description] NVARCHAR(255) NULL,
    [PartNumber] NVARCHAR(255) NULL,
    [SerialNumber] NVARCHAR(255) NULL,
    [Capacity] INT NOT NULL DEFAULT 0,
    [ColorValue] NVARCHAR(255) NULL,
    [StatusRemain] INT NOT NULL DEFAULT 0,
    [ClientControlID] NVARCHAR(255) NULL
)
GO
CREATE TABLE [IpsRanges] (
    [IpRangeID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [Mask] NVARCHAR(50) NULL,
    [InitialIP] NVARCHAR(50) NULL,
    [FinalIP] NVARCHAR(50) NULL
)
GO
CREATE TABLE [IpsBroadcast] (
    [IpBroadcastID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [IPAddress] NVARCHAR(50) NULL,
    [Mask] NVARCHAR(50) NULL
)
GO
INSERT INTO [Parameters] ([ParameterName], [ParameterValue]) VALUES ('DataBaseVersion', '1')
GO
