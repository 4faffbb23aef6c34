-- tormeTro Host cache database: the tables the cache's data access (Cache.Business ADO
-- repositories) reads and writes, at schema version 1, the version the DB manager's cache
-- upgrade scripts (ScriptVersionCache02 to 08) start from: LastQuotaId keyed by an int (06),
-- QuotaInfo without QuotaObjectType (07) and QuotaDebits with its foreign key to PrintersDevices
-- (08). Steps 02 to 05 change SQL Server databases only, each change in a try that passes over a
-- column or table already there, and only stamp the version of a SQL Server Compact file: so the
-- tables here already have what they add (Domains' LDAP port, certificate, SSL and OpenLDAP
-- columns, PrintApplicationProperties.RuleType, UserSearch's base DN and login filter, and
-- ReleaserPrinters).
-- DbHostCacheCreateManager runs it on SQL Server through master, batch by batch (split on GO),
-- with the database name put in for DB_Name. A SQL Server Compact file is one database already:
-- for it, the batches after USE are run on the open file.
CREATE DATABASE [DB_Name]
GO
USE [DB_Name]
GO
CREATE TABLE [Parameters] (
    [ParameterId] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [Name] NVARCHAR(255) NOT NULL,
    [Value] NVARCHAR(4000) NULL
)
GO
INSERT INTO [Parameters] ([Name], [Value]) VALUES ('DataBaseVersion', '1')
GO
CREATE TABLE [ControlUpdate] (
    [ControlUpdateId] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [ControlIdName] NVARCHAR(100) NOT NULL,
    [ControlIDValue] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [Domains] (
    [LocalDomainID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [DomainID] INT NOT NULL,
    [Name] NVARCHAR(255) NOT NULL,
    [IsLocal] BIT NOT NULL DEFAULT 0,
    [UseLDAP] BIT NOT NULL DEFAULT 0,
    [UseWinNT] BIT NOT NULL DEFAULT 0,
    [AddressName] NVARCHAR(255) NULL,
    [LdapPort] INT NOT NULL DEFAULT 389,
    [LdapCheckCertificate] BIT NOT NULL DEFAULT 0,
    [LdapUseSSL] BIT NOT NULL DEFAULT 0,
    [UseOpenLDAP] BIT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [UserSearch] (
    [UserSearchID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [LocalDomainID] INT NOT NULL,
    [UserSearchLogon] NVARCHAR(255) NULL,
    [UserSearchPassWord] NVARCHAR(500) NULL,
    [UserSearchBaseDN] VARCHAR(150) NULL,
    [UserSearchLoginFilter] VARCHAR(150) NULL
)
GO
CREATE TABLE [DomainsGroups] (
    [DomainGroupID] INT PRIMARY KEY NOT NULL,
    [Name] NVARCHAR(255) NOT NULL,
    [DomainID] INT NOT NULL
)
GO
CREATE TABLE [Accounts] (
    [AccountID] INT PRIMARY KEY NOT NULL,
    [Name] NVARCHAR(255) NULL,
    [Code] NVARCHAR(255) NULL
)
GO
CREATE TABLE [Users] (
    [UserID] INT PRIMARY KEY NOT NULL,
    [DomainID] INT NOT NULL,
    [LogonName] NVARCHAR(255) NOT NULL,
    [AccountID] INT NULL,
    [HasAliases] BIT NOT NULL DEFAULT 0,
    [FullName] NVARCHAR(255) NULL,
    [PinID] NVARCHAR(100) NULL,
    [Email] NVARCHAR(255) NULL,
    [UnlimitedQuota] BIT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [UsersAliases] (
    [UserID] INT PRIMARY KEY NOT NULL,
    [UserMainID] INT NOT NULL
)
GO
CREATE TABLE [UsersDomainsGroups] (
    [UserDomainGroupID] INT NOT NULL,
    [UserID] INT NOT NULL
)
GO
CREATE TABLE [UsersLocalPass] (
    [UserID] INT PRIMARY KEY NOT NULL,
    [UserPassword] NVARCHAR(500) NULL
)
GO
CREATE TABLE [UsersPhysicalAccess] (
    [UserPhysicalAccessID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [RawDataCode] NVARCHAR(255) NOT NULL,
    [UserID] INT NOT NULL,
    [ReaderTypeID] INT NOT NULL DEFAULT 0,
    [UnSyncCard] BIT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [UsersSecurePin] (
    [UserID] INT PRIMARY KEY NOT NULL,
    [PinSecure] NVARCHAR(255) NULL
)
GO
CREATE TABLE [UsersPermissionAccounts] (
    [UsersPermissionAccountsID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [AccountID] INT NOT NULL,
    [UserID] INT NOT NULL,
    [DomainID] INT NOT NULL
)
GO
CREATE TABLE [ReleaseStorageQuota] (
    [ReleaserStorageQuotaID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [QuotaAllowed] BIGINT NOT NULL DEFAULT 0,
    [Enable] BIT NOT NULL DEFAULT 0,
    [UserID] INT NOT NULL
)
GO
CREATE TABLE [PrintersDevicesGroups] (
    [PrinterDeviceGroupID] INT PRIMARY KEY NOT NULL,
    [PrinterDeviceGroupName] NVARCHAR(255) NULL,
    [IsDefault] BIT NOT NULL DEFAULT 0,
    [CostScan] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [CostSentFax] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [CostColorLevelID] INT NOT NULL DEFAULT 0,
    [CostLevel1] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [CostLevel2] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [CostLevel3] DECIMAL(18,4) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [Costs] (
    [CostID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [PrinterDeviceGroupID] INT NOT NULL,
    [PaperSizeID] INT NOT NULL,
    [CostMono] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [CostColor] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [CostDuplexMono] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [CostDuplexColor] DECIMAL(18,4) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [PrintersDevices] (
    [PrinterDeviceID] INT PRIMARY KEY NOT NULL,
    [Name] NVARCHAR(255) NULL,
    [SerialNumber] NVARCHAR(255) NULL,
    [MacAddress] NVARCHAR(50) NULL,
    [AddressName] NVARCHAR(255) NULL,
    [AddressPort] NVARCHAR(50) NULL,
    [IsLocal] BIT NOT NULL DEFAULT 0,
    [IsUSBPort] BIT NOT NULL DEFAULT 0,
    [AccountID] INT NOT NULL DEFAULT 0,
    [Disabled] BIT NOT NULL DEFAULT 0,
    [ForceColor] INT NOT NULL DEFAULT 0,
    [IsConsolidated] BIT NOT NULL DEFAULT 0,
    [PrinterDeviceGroupID] INT NOT NULL
)
GO
CREATE TABLE [PrintersDevicesBillingRules] (
    [BillingRuleID] INT PRIMARY KEY NOT NULL,
    [BillingRule] NVARCHAR(255) NULL,
    [BillingRuleTypeID] INT NOT NULL
)
GO
CREATE TABLE [PrintersDevicesConsolidation] (
    [PrinterDeviceConsolidatedID] INT PRIMARY KEY NOT NULL,
    [PrinterDeviceMainID] INT NOT NULL
)
GO
CREATE TABLE [Machines] (
    [MachineID] INT PRIMARY KEY NOT NULL,
    [StrongName] NVARCHAR(512) NULL,
    [MachineName] NVARCHAR(255) NULL,
    [IPAddress01] NVARCHAR(50) NULL,
    [IPAddress02] NVARCHAR(50) NULL
)
GO
CREATE TABLE [PrintersQueues] (
    [PrinterQueueID] INT PRIMARY KEY NOT NULL,
    [PrinterDeviceID] INT NOT NULL,
    [MachineID] INT NOT NULL,
    [TypeID] INT NOT NULL DEFAULT 0,
    [Name] NVARCHAR(255) NULL,
    [Driver] NVARCHAR(255) NULL,
    [Port] NVARCHAR(255) NULL,
    [ShareName] NVARCHAR(255) NULL,
    [KeyIdentication] NVARCHAR(512) NULL,
    [Removed] BIT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [PrintApplications] (
    [PrintApplicationID] INT PRIMARY KEY NOT NULL,
    [PrintApplicationName] NVARCHAR(255) NULL
)
GO
CREATE TABLE [PrintApplicationProperties] (
    [PrintApplicationPropertiesID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [PrintApplicationID] INT NOT NULL,
    [FindString] NVARCHAR(255) NULL,
    [BeginNameFind] BIT NOT NULL DEFAULT 0,
    [EndNameFind] BIT NOT NULL DEFAULT 0,
    [RuleType] INT NULL
)
GO
CREATE TABLE [PrintQualities] (
    [PrintQualityID] INT PRIMARY KEY NOT NULL,
    [PrintQualityname] NVARCHAR(255) NULL
)
GO
CREATE TABLE [DriversQualities] (
    [DriverID] INT PRIMARY KEY NOT NULL,
    [DriverName] NVARCHAR(255) NULL,
    [DraftQuality] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [PoliciesMessages] (
    [PolicyMessageID] INT PRIMARY KEY NOT NULL,
    [MessageText] NVARCHAR(4000) NULL
)
GO
CREATE TABLE [Policies] (
    [PolicyID] INT PRIMARY KEY NOT NULL,
    [PolicyName] NVARCHAR(255) NULL,
    [JobTypeID] INT NOT NULL DEFAULT 1,
    [PolicyType] INT NOT NULL DEFAULT 0,
    [PolicyMessageID] INT NOT NULL,
    [Enabled] BIT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [PoliciesBehaviorsParameters] (
    [PolicyBehaviorParameterID] INT PRIMARY KEY NOT NULL,
    [PolicyBehaviorID] INT NOT NULL,
    [PolicyBehaviorValue] INT NOT NULL DEFAULT 0,
    [PolicyID] INT NOT NULL
)
GO
CREATE TABLE [PoliciesFeaturesParameters] (
    [PolicyFeatureParameterID] INT PRIMARY KEY NOT NULL,
    [PolicyID] INT NOT NULL,
    [PolicyFeatureID] INT NOT NULL,
    [PolicyCompareTypeID] INT NOT NULL,
    [Value] NVARCHAR(4000) NULL,
    [OperatorType] INT NOT NULL DEFAULT 0,
    [Order] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [PoliciesMember] (
    [PolicyMemberID] INT PRIMARY KEY NOT NULL,
    [PolicyID] INT NOT NULL,
    [ObjectID] INT NOT NULL,
    [PrinterDeviceID] INT NULL,
    [PolicyMemberType] INT NOT NULL
)
GO
CREATE TABLE [PoliciesParameters] (
    [PolicyParameterID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [PolicyParameterName] NVARCHAR(255) NOT NULL,
    [PolicyParameterValue] NVARCHAR(4000) NULL
)
GO
CREATE TABLE [QuotaInfo] (
    [QuotaInfoID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [QuotaState] INT NOT NULL DEFAULT 0,
    [QuotasType] INT NOT NULL DEFAULT 1,
    [SharedQuotas] BIT NOT NULL DEFAULT 0,
    [WarningMessage] NVARCHAR(4000) NULL,
    [WarningValue] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [BlockMessage] NVARCHAR(4000) NULL,
    [WarnMessage] NVARCHAR(4000) NULL,
    [DefaultCorporativeQuota] NVARCHAR(100) NULL,
    [DefaultPersonalQuota] NVARCHAR(100) NULL,
    [AllowAddPrepaidCard] BIT NOT NULL DEFAULT 0,
    [ColorWarningValue] DECIMAL(18,4) NOT NULL DEFAULT 0,
    [WarningEnabled] BIT NOT NULL DEFAULT 0,
    [IsCorporativePrepaidCard] BIT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [SyncBalancesValues] (
    [SyncBalancesValuesID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [UserID] INT NOT NULL,
    [IsCorporative] BIT NOT NULL DEFAULT 0,
    [PagesMono] INT NOT NULL DEFAULT 0,
    [PagesColor] INT NOT NULL DEFAULT 0,
    [Value] DECIMAL(18,4) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [UnsyncBalancesValues] (
    [UnsyncBalancesValuesID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [Domain] NVARCHAR(255) NOT NULL,
    [LogonName] NVARCHAR(255) NOT NULL,
    [IsCorporative] BIT NOT NULL DEFAULT 0,
    [PagesMono] INT NOT NULL DEFAULT 0,
    [PagesColor] INT NOT NULL DEFAULT 0,
    [Value] DECIMAL(18,4) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [QuotaDebits] (
    [DebitID] BIGINT PRIMARY KEY NOT NULL,
    [QuotaType] INT NOT NULL,
    [IsSyncQuotaDebit] BIT NOT NULL DEFAULT 0,
    [PagesColor] INT NOT NULL DEFAULT 0,
    [PagesMono] INT NOT NULL DEFAULT 0,
    [ObjectID] INT NOT NULL,
    [PrintDeviceId] INT NULL,
    [DebitDate] DATETIME NOT NULL,
    [Value] DECIMAL(18,4) NOT NULL DEFAULT 0,
    CONSTRAINT [FK_QuotaDebits_PrintersDevices] FOREIGN KEY ([PrintDeviceId]) REFERENCES [PrintersDevices] ([PrinterDeviceID])
)
GO
CREATE TABLE [ReleaserPrinters] (
    [ReleaserPrintersID] INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
    [StrongName] NVARCHAR(512) NOT NULL,
    [HostName] NVARCHAR(512) NOT NULL,
    [PrintersCount] INT NOT NULL,
    [IpAddress] NVARCHAR(255) NOT NULL,
    [LastDateSynced] DATETIME NOT NULL
)
GO
CREATE TABLE [LastQuotaId] (
    [SequencialID] INT IDENTITY(1,1) NOT NULL,
    [Enable] BIT NOT NULL DEFAULT 1,
    CONSTRAINT [PK_LastQuotaId] PRIMARY KEY ([SequencialID])
)
GO
