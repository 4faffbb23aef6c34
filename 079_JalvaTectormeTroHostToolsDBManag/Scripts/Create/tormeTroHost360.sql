-- tormeTro Host 360 database at schema version 1: the tables the DB manager's upgrade scripts
-- (ScriptHost360Version02 to 08) start from. Running those upgrades on a database made from this
-- script gives the tables of the Host360 EF context (Host360Context and its configurations).
-- DbHost360CreateManager runs it on SQL Server through master, batch by batch (split on GO), with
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
CREATE TABLE [Printers] (
    [PrinterID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [PrimaryKeyDC] INT NOT NULL,
    [SerialNumber] NVARCHAR(512) NULL,
    [PrinterName] NVARCHAR(1024) NULL,
    [MacAddress] NVARCHAR(512) NULL,
    [AddressName] NVARCHAR(512) NULL,
    [Manufacturer] NVARCHAR(512) NULL,
    [ModelName] NVARCHAR(512) NULL,
    [AddressPort] NVARCHAR(512) NULL,
    [IsUsb] BIT NOT NULL,
    [Enabled] BIT NOT NULL,
    [IsLocal] BIT NOT NULL,
    [MainPrinterID] INT NULL,
    [PrinterType] NVARCHAR(128) NOT NULL
)
GO
ALTER TABLE [Printers] ADD CONSTRAINT [FK_dbo.Printers_dbo.Printers_MainPrinterID] FOREIGN KEY ([MainPrinterID]) REFERENCES [Printers] ([PrinterID])
GO
CREATE TABLE [PrinterSharedNames] (
    [PrinterSharedNameID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [SharedName] NVARCHAR(1024) NULL,
    [PrinterID] INT NULL
)
GO
ALTER TABLE [PrinterSharedNames] ADD CONSTRAINT [FK_dbo.PrinterSharedNames_dbo.Printers_PrinterID] FOREIGN KEY ([PrinterID]) REFERENCES [Printers] ([PrinterID]) ON DELETE CASCADE
GO
CREATE TABLE [Quotas] (
    [QuotaID] INT PRIMARY KEY NOT NULL,
    [Unlimited] BIT NOT NULL,
    [PrinterID] INT NULL,
    [QuotaType] NVARCHAR(128) NOT NULL
)
GO
ALTER TABLE [Quotas] ADD CONSTRAINT [FK_dbo.Quotas_dbo.Printers_PrinterID] FOREIGN KEY ([PrinterID]) REFERENCES [Printers] ([PrinterID]) ON DELETE CASCADE
GO
CREATE TABLE [QuotaBalances] (
    [QuotaID] INT PRIMARY KEY NOT NULL,
    [TotalPagesBalance] INT NULL,
    [ColorPages] INT NULL,
    [MonoPages] INT NULL,
    [CurrencyBalance] NUMERIC(18,2) NULL,
    [QuotaBalanceUnitType] NVARCHAR(128) NOT NULL
)
GO
ALTER TABLE [QuotaBalances] ADD CONSTRAINT [FK_dbo.QuotaBalances_dbo.Quotas_QuotaID] FOREIGN KEY ([QuotaID]) REFERENCES [Quotas] ([QuotaID]) ON DELETE CASCADE
GO
CREATE TABLE [Debits] (
    [DebitID] BIGINT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [PrinterID] INT NOT NULL,
    [ColorPages] INT NOT NULL,
    [MonoPages] INT NOT NULL,
    [TotalPages] INT NOT NULL,
    [CurrencyValue] NUMERIC(18,2) NOT NULL,
    [DebitDate] DATETIME NOT NULL,
    [UserLogon] NVARCHAR(512) NULL,
    [DomainName] NVARCHAR(512) NULL
)
GO
ALTER TABLE [Debits] ADD CONSTRAINT [FK_dbo.Debits_dbo.Printers_PrinterID] FOREIGN KEY ([PrinterID]) REFERENCES [Printers] ([PrinterID]) ON DELETE CASCADE
GO
INSERT INTO [Parameters] ([ParameterName], [ParameterValue]) VALUES ('DataBaseVersion', '1')
GO
