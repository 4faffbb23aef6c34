-- tormeTro Host LDAP sync cache database at schema version 1: the tables the DB manager's upgrade
-- script (ScriptVersionLdapSyncCache02) starts from. Running it on a database made from this script
-- gives the tables of the LDAP sync cache EF context (LdapSyncCacheContext and its configurations).
-- DbHostLdapSyncCreateManager runs it on SQL Server through master, batch by batch (split on GO),
-- with the database name put in for DB_Name. A SQL Server Compact file is one database already: for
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
CREATE TABLE [Domains] (
    [DomainID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [Name] NVARCHAR(512) NULL
)
GO
CREATE TABLE [Accounts] (
    [AccountID] INT PRIMARY KEY NOT NULL,
    [Code] NVARCHAR(512) NULL,
    [Name] NVARCHAR(512) NULL,
    [DistinguishedName] NVARCHAR(4000) NULL,
    [ParentAccountID] INT NULL,
    [DomainID] INT NULL
)
GO
CREATE TABLE [Groups] (
    [GroupID] INT PRIMARY KEY NOT NULL,
    [Name] NVARCHAR(512) NULL,
    [DomainID] INT NULL
)
GO
CREATE TABLE [Users] (
    [UserID] INT PRIMARY KEY NOT NULL,
    [Logon] NVARCHAR(512) NULL,
    [FullName] NVARCHAR(512) NULL,
    [Email] NVARCHAR(512) NULL,
    [Pin] NVARCHAR(512) NULL,
    [SecurePin] NVARCHAR(512) NULL,
    [PhysicalIdentifier] NVARCHAR(512) NULL,
    [DomainID] INT NULL,
    [AccountID] INT NULL
)
GO
CREATE TABLE [GroupUserMemberships] (
    [GroupUserMembershipID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [UserID] INT NOT NULL,
    [GroupID] INT NOT NULL
)
GO
CREATE TABLE [SyncFileBatches] (
    [SyncFileBatchID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [BatchServerID] UNIQUEIDENTIFIER NOT NULL,
    [LastChangeDate] DATETIME NOT NULL,
    [SyncResultFileName] NVARCHAR(4000) NULL,
    [TotalNsuCount] INT NOT NULL,
    [DomainName] NVARCHAR(4000) NULL,
    [Status] INT NOT NULL,
    [FailureDescription] NVARCHAR(4000) NOT NULL
)
GO
INSERT INTO [Parameters] ([ParameterName], [ParameterValue]) VALUES ('DataBaseVersion', '1')
GO
INSERT INTO [Parameters] ([ParameterName], [ParameterValue]) VALUES ('IN_SqlOperationBatchSize', '5000')
GO
INSERT INTO [Parameters] ([ParameterName], [ParameterValue]) VALUES ('AccountsLastID', '0')
GO
INSERT INTO [Parameters] ([ParameterName], [ParameterValue]) VALUES ('GroupsLastID', '0')
GO
INSERT INTO [Parameters] ([ParameterName], [ParameterValue]) VALUES ('UsersLastID', '0')
GO
