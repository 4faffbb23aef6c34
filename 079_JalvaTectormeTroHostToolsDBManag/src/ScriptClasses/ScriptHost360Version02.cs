/*
 * Upgrades an existing SQL Server database schema to version 2 by sending a fixed sequence of DDL
 * and DML statements through one shared provider. Execute calls the step methods in an order that
 * matters: each table is created before any foreign key that points at it, and the existing
 * Parameters and Printers tables are altered in place. Every step passes plain command text to
 * DataBaseHelper.ExecuteNonQuery, and no step first checks whether its table or constraint already
 * exists, so the script expects a database that holds none of them yet.
 */
using System.Data;
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    /// <summary>
    /// Holds no state besides the provider; running Execute a second time against the same database
    /// sends CREATE TABLE for tables that already exist, which SQL Server rejects.
    /// </summary>
    public class ScriptHost360Version02 : IScriptBehavior
    {
        #region Attributes

        /// <summary>
        /// Resolved once in the constructor and shared by every step, so all statements go to the
        /// same database.
        /// </summary>
        private readonly DataBaseProvider _provider;
        /// <summary>
        /// Kept as a string because it is spliced between single quotes into the INSERT and UPDATE
        /// text, producing the literal '2' in ParameterValue.
        /// </summary>
        private const string HOST360_DATABASE_VERSION = "2";

        #endregion

        #region Constructors

        public ScriptHost360Version02()
        {
            // The provider reference is taken here at construction; a different provider obtained
            // from DataManagerHost360 afterwards is not picked up by this instance.
            _provider = DataManagerHost360.Instance().GetDataBaseProvider();
        }

        #endregion

        #region Methods

        public void Execute()
        {
            // Creation order follows the foreign keys: UserDomains and Accounts come before Users,
            // Users before every table that references it, PrinterCostGroups before
            // UpdatePrintersTable and PolicyMembers, and the policy chain runs rules, filters,
            // policies, then members. Moving a call above a table it references makes that step's
            // ALTER TABLE ... FOREIGN KEY fail.
            AlterParametersTable();
            CreateUserDomainsTable();
            CreateAccountsTable();
            CreateUsersTable();
            CreatePhysicalIdentifiersTable();
            CreateUserGroupsTable();
            CreateGroupMembershipsTable();
            CreatePrinterCostGroupsTable();
            CreatePrintApplicationsTable();
            CreateUserSelectableAccountsTable();
            CreateDisablePrinterAccountingRulesTable();
            // Has to stay after CreatePrinterCostGroupsTable, because the new
            // Printers.PrinterCostGroupID key references that table.
            UpdatePrintersTable();
            CreatePolicyFilterRulesTable();
            CreatePolicyFiltersTable();
            CreatePoliciesTable();
            // PolicyMembers references Policies, PrinterCostGroups, Printers, UserGroups and
            // Users, so this call must come after all of them.
            CreatePolicyMembersTable();
            CreateMergedUsersTable();
            CreateServerParametersTable();
            CreateSyncExecutionInfoTable();
            // The version is recorded last, so a failed step leaves the database below version 2.
            UpdateDataBaseVersionParameter();
        }

        /// <summary>
        /// Rules link into chains: each row can name the next rule through NextFilterRuleID.
        /// </summary>
        private void CreatePolicyFilterRulesTable()
        {
            string commandText = @"CREATE TABLE [PolicyFilterRules] (
	                                                            PolicyFilterRuleID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
	                                                            Operator INT NOT NULL,
	                                                            ComparisonValue NVARCHAR (4000) NULL,
	                                                            NextFilterRuleID INT NULL,
	                                                            NextFilterRuleOperator INT NOT NULL,
	                                                            PolicyFilterRuleType NVARCHAR (128) NOT NULL)";

            // The self-reference is added in a separate ALTER after CREATE TABLE. NextFilterRuleID
            // is nullable, so the last rule in a chain holds NULL. With no ON DELETE action, a
            // rule that another rule still names as its next one cannot be deleted.
            string referenceCommandText = "ALTER TABLE [PolicyFilterRules] ADD CONSTRAINT [FK_dbo.PolicyFilterRules_dbo.PolicyFilterRules_NextFilterRuleID] FOREIGN KEY ([NextFilterRuleID]) REFERENCES PolicyFilterRules ([PolicyFilterRuleID])";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, referenceCommandText);
        }

        private void CreatePolicyFiltersTable()
        {
            // PolicyFilterRuleID is nullable, so a filter may point at no rule at all; when set,
            // it names the first rule of a chain.
            string commandText = @"CREATE TABLE [PolicyFilters] (
	                                                            PolicyFilterID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
	                                                            ApplyToAllJobs BIT NOT NULL,
	                                                            PolicyFilterRuleID INT NULL)";

            // Needs PolicyFilterRules to exist already. With no cascade, a rule still referenced
            // by a filter cannot be deleted.
            string referenceCommandText = "ALTER TABLE [PolicyFilters] ADD CONSTRAINT [FK_dbo.PolicyFilters_dbo.PolicyFilterRules_PolicyFilterRuleID] FOREIGN KEY ([PolicyFilterRuleID]) REFERENCES PolicyFilterRules ([PolicyFilterRuleID])";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, referenceCommandText);
        }

        private void CreatePoliciesTable()
        {
            // Most columns are NOT NULL and have no default, so every insert must supply them,
            // PolicyType included.
            string commandText = @"CREATE TABLE [Policies] (
	                                                            PolicyID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
	                                                            PrimaryKeyDC INT NOT NULL,
	                                                            Name NVARCHAR (4000) NULL,
	                                                            Message NVARCHAR (4000) NULL,
	                                                            Enabled BIT NOT NULL,
	                                                            TargetJobType INT NOT NULL,
	                                                            JobFilterID INT NOT NULL,
	                                                            ApplicableToAllUsers BIT NOT NULL,
	                                                            BillingTarget INT NOT NULL,
	                                                            ConversionType INT NULL,
	                                                            ConversionAction INT NULL,
	                                                            Notify BIT NULL,
	                                                            PermissionPolicyType INT NULL,
	                                                            PrintStampLogon BIT NULL,
	                                                            PolicyType NVARCHAR (128) NOT NULL)";

            // JobFilterID is required and references PolicyFilters without cascade. A filter row
            // must therefore exist before its policy is inserted, and a filter still used by a
            // policy cannot be deleted.
            string referenceCommandText = "ALTER TABLE [Policies] ADD CONSTRAINT [FK_dbo.Policies_dbo.PolicyFilters_JobFilterID] FOREIGN KEY ([JobFilterID]) REFERENCES PolicyFilters ([PolicyFilterID])";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, referenceCommandText);
        }

        private void CreatePolicyMembersTable()
        {
            // The member row names its policy plus several nullable targets. No CHECK constraint
            // is declared, so the schema does not require exactly one target to be set.
            string commandText = @"CREATE TABLE [PolicyMembers] (
	                                                            PolicyMemberID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
	                                                            PolicyID INT NOT NULL,
	                                                            PrimaryKeyDC INT NOT NULL,
	                                                            PrinterCostGroupID INT NULL,
	                                                            PrinterID INT NULL,
	                                                            UserGroupID INT NULL,
	                                                            UserOnPrinter_UserID INT NULL,
	                                                            UserOnPrinter_PrinterID INT NULL,
	                                                            UserID INT NULL,
                                                                PolicyMemberType NVARCHAR (128) NOT NULL)";

            // Deleting a policy removes its member rows through the cascade.
            string tableReferenceCommandText = "ALTER TABLE [PolicyMembers] ADD CONSTRAINT [FK_dbo.PolicyMembers_dbo.Policies_PolicyID] FOREIGN KEY ([PolicyID]) REFERENCES Policies ([PolicyID]) ON DELETE CASCADE";

            string printerCostGroupReferenceCommandText = "ALTER TABLE [PolicyMembers] ADD CONSTRAINT [FK_dbo.PolicyMembers_dbo.PrinterCostGroups_PrinterCostGroupID] FOREIGN KEY ([PrinterCostGroupID]) REFERENCES PrinterCostGroups ([PrinterCostGroupID]) ON DELETE CASCADE";

            string printerReferenceCommandText = "ALTER TABLE [PolicyMembers] ADD CONSTRAINT [FK_dbo.PolicyMembers_dbo.Printers_PrinterID] FOREIGN KEY ([PrinterID]) REFERENCES Printers ([PrinterID]) ON DELETE CASCADE";

            // Unlike PrinterID, the UserOnPrinter columns get plain foreign keys with no cascade,
            // so deleting a printer or user still referenced through them is refused. SQL Server
            // also rejects two cascading paths from the same parent table into one child table.
            string userOnPrinterPrinterReferenceCommandText = "ALTER TABLE [PolicyMembers] ADD CONSTRAINT [FK_dbo.PolicyMembers_dbo.Printers_UserOnPrinter_PrinterID] FOREIGN KEY ([UserOnPrinter_PrinterID]) REFERENCES Printers ([PrinterID])";

            string userGroupReferenceCommandText = "ALTER TABLE [PolicyMembers] ADD CONSTRAINT [FK_dbo.PolicyMembers_dbo.UserGroups_UserGroupID] FOREIGN KEY ([UserGroupID]) REFERENCES UserGroups ([UserGroupID]) ON DELETE CASCADE";

            string userReferenceCommandText = "ALTER TABLE [PolicyMembers] ADD CONSTRAINT [FK_dbo.PolicyMembers_dbo.Users_UserID] FOREIGN KEY ([UserID]) REFERENCES Users ([UserID]) ON DELETE CASCADE";

            string userOnPrinterUserReferenceCommandText = "ALTER TABLE [PolicyMembers] ADD CONSTRAINT [FK_dbo.PolicyMembers_dbo.Users_UserOnPrinter_UserID] FOREIGN KEY ([UserOnPrinter_UserID]) REFERENCES Users ([UserID])";
            
            // Each constraint is sent as its own statement after CREATE TABLE, and every table it
            // references must already exist by this point.
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, tableReferenceCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, printerCostGroupReferenceCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, printerReferenceCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, userOnPrinterPrinterReferenceCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, userGroupReferenceCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, userReferenceCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, userOnPrinterUserReferenceCommandText);
        }

        /// <summary>
        /// Replaces Printers.Enabled with AccountingEnabled, removes IsLocal, and adds
        /// ForceColorConfiguration and a link to a cost group. The steps are order-dependent.
        /// </summary>
        private void UpdatePrintersTable()
        {
            // DEFAULT 0 together with NOT NULL makes SQL Server fill every existing row with 0,
            // which lets a NOT NULL column be added to a populated table.
            string addCommandText = "ALTER TABLE Printers ADD AccountingEnabled BIT DEFAULT 0 NOT NULL";

            // Copies each printer's old flag: a row with Enabled = 1 ends with AccountingEnabled =
            // 1, and a row with 0 keeps 0. This has to run after the ADD and before the drop.
            // Sending each as its own command lets the UPDATE compile once the new column exists.
            string updateCommandText = "UPDATE Printers SET AccountingEnabled = Enabled";

            // Once dropped, the old values are gone, and any statement that still reads
            // Printers.Enabled or Printers.IsLocal fails from here on.
            string dropEnabledColumnCommandText = "ALTER TABLE Printers DROP COLUMN Enabled";

            string dropIsLocalColumnCommandText = "ALTER TABLE Printers DROP COLUMN IsLocal";

            // Existing printers receive ForceColorConfiguration 0 through the default.
            string forceColorConfigurationColumnCommandText = "ALTER TABLE Printers ADD ForceColorConfiguration INT DEFAULT 0 NOT NULL";

            // Nullable, so existing printers start with no cost group.
            string newColumnCommandText = "ALTER TABLE Printers ADD PrinterCostGroupID INT NULL";

            // Has no cascade, so a cost group still assigned to a printer cannot be deleted.
            string referenceCommandText = "ALTER TABLE [Printers] ADD CONSTRAINT [FK_dbo.Printers_dbo.PrinterCostGroups_PrinterCostGroupID] FOREIGN KEY ([PrinterCostGroupID]) REFERENCES PrinterCostGroups ([PrinterCostGroupID])";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, addCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, updateCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, dropEnabledColumnCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, dropIsLocalColumnCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, forceColorConfigurationColumnCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, newColumnCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, referenceCommandText);
        }

        private void AlterParametersTable()
        {
            // Changes the column type to ntext. The Parameters table must already exist, and
            // UpdateDataBaseVersionParameter later writes into this column.
            string commandText = "ALTER TABLE [Parameters] ALTER COLUMN [ParameterValue] ntext";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
        }

        private void CreateUserDomainsTable()
        {
            // Users and UserGroups both reference UserDomainID, so this table is created before
            // them in Execute.
            string commandText = @"CREATE TABLE [UserDomains] (
                                                            	UserDomainID INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
                                                            	PrimaryKeyDC INT NOT NULL,
                                                            	Name NVARCHAR(4000),
                                                            	IsSystemDomain BIT NOT NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
        }

        private void CreateAccountsTable()
        {
            // Name is required, while Code may be NULL. Users and UserSelectableAccounts reference
            // AccountID without cascade, so an account still linked from either one cannot be
            // deleted.
            string commandText = @"CREATE TABLE [Accounts] (
                                                            	AccountID INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
                                                            	PrimaryKeyDC INT NOT NULL,
                                                            	Name NVARCHAR(1024) NOT NULL,
                                                            	Code NVARCHAR(512) NULL,
                                                                SelectionType INT NOT NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
        }

        private void CreateUsersTable()
        {
            // DomainID is required while AccountID is optional: every user row needs a domain, but
            // its account link may stay NULL.
            string commandText = @"CREATE TABLE [Users] (
                                                                UserID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
                                                                PrimaryKeyDC INT NOT NULL,
                                                                LogonName NVARCHAR (4000) NULL,
                                                                Email NVARCHAR (4000) NULL,
                                                                FullName NVARCHAR (4000) NULL,
                                                                DomainID INT NOT NULL,
                                                                AccountID INT NULL,
                                                                Password NVARCHAR (4000) NULL,
                                                                PinCode NVARCHAR (4000) NULL,
                                                                SecurePinCode NVARCHAR (4000) NULL,
                                                                ReleaserStorageQuotaEnabled BIT NULL,
                                                                ReleaserStorageQuotaValue BIGINT NULL)";

            // Deleting a domain cascades to its users, and from there to rows that cascade on
            // UserID: PhysicalIdentifiers, UserGroupMemberships, UserSelectableAccounts,
            // PolicyMembers.UserID and MergedUsers.MainUserID. The whole delete is still refused
            // if a non-cascading reference, such as UserGroups.DomainID or
            // MergedUsers.BoundUserID, points at a row it would remove.
            string tableReferenceCommandText = "ALTER TABLE [Users] ADD CONSTRAINT [FK_dbo.Users_dbo.UserDomains_DomainID] FOREIGN KEY ([DomainID]) REFERENCES UserDomains ([UserDomainID]) ON DELETE CASCADE";

            string accountsReferenceCommandText = "ALTER TABLE [Users] ADD CONSTRAINT [FK_dbo.Users_dbo.Accounts_AccountID] FOREIGN KEY ([AccountID]) REFERENCES Accounts ([AccountID])";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, tableReferenceCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, accountsReferenceCommandText);
        }

        private void CreatePhysicalIdentifiersTable()
        {
            // Unsynced and OwnerID are NOT NULL with no default, so each insert must supply both.
            string commandText = @"CREATE TABLE [PhysicalIdentifiers] (
                                                                PhysicalIdentifierID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
                                                                Code NVARCHAR (4000) NULL,
                                                                Unsynced BIT NOT NULL,
                                                                OwnerID INT NOT NULL)";

            // A user's identifiers are deleted together with that user through the cascade.
            string referenceCommandText = "ALTER TABLE PhysicalIdentifiers ADD CONSTRAINT [FK_dbo.PhysicalIdentifiers_dbo.Users_OwnerID] FOREIGN KEY ([OwnerID]) REFERENCES Users ([UserID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, referenceCommandText);
        }

        private void CreateUserGroupsTable()
        {
            string commandText = @"CREATE TABLE [UserGroups] (
                                                                UserGroupID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
                                                                PrimaryKeyDC INT NOT NULL,
                                                                DomainID INT NOT NULL,
                                                                Name NVARCHAR (4000) NULL)";

            // Unlike Users.DomainID, this link has no cascade, so a domain that still owns groups
            // cannot be deleted.
            string referenceCommandText = "ALTER TABLE [UserGroups] ADD CONSTRAINT [FK_dbo.UserGroups_dbo.UserDomains_DomainID] FOREIGN KEY ([DomainID]) REFERENCES UserDomains ([UserDomainID])";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, referenceCommandText);
        }

        private void CreateGroupMembershipsTable()
        {
            // No unique constraint covers the UserGroupID and UserID pair, so the schema lets the
            // same user be added to a group more than once.
            string commandText = @"CREATE TABLE [UserGroupMemberships] (
                                                                UserGroupMembershipID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
                                                                UserGroupID INT NOT NULL,
                                                                UserID INT NOT NULL)";

            // Removing a group that still has memberships is refused, while removing a user drops
            // that user's memberships through the cascade on UserID.
            string groupsReferenceCommandText = "ALTER TABLE [UserGroupMemberships] ADD CONSTRAINT [FK_dbo.UserGroupMemberships_dbo.UserGroups_UserGroupID] FOREIGN KEY ([UserGroupID]) REFERENCES UserGroups ([UserGroupID])";

            string usersReferenceCommandText = "ALTER TABLE [UserGroupMemberships] ADD CONSTRAINT [FK_dbo.UserGroupMemberships_dbo.Users_UserID] FOREIGN KEY ([UserID]) REFERENCES Users ([UserID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, groupsReferenceCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, usersReferenceCommandText);
        }

        private void CreatePrinterCostGroupsTable()
        {
            // DECIMAL(32, 6) keeps six places after the point and up to 26 before it, so a cost of
            // 0.05 is stored as 0.050000 and a seventh decimal place is rounded away.
            string commandText = @"CREATE TABLE [PrinterCostGroups](
	                                                        PrinterCostGroupID INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
	                                                        PrimaryKeyDC INT NOT NULL,
                                                            Name NVARCHAR (2048) NULL,
                                                            DefaultScanCost DECIMAL (32, 6) NOT NULL,
                                                            DefaultSentFaxCost DECIMAL (32, 6) NOT NULL,
                                                            DefaultSimplexMonoCost DECIMAL (32, 6) NOT NULL,
                                                            DefaultSimplexColorCost DECIMAL (32, 6) NOT NULL,
                                                            DefaultDuplexMonoCost DECIMAL (32, 6) NOT NULL,
                                                            DefaultDuplexColorCost DECIMAL (32, 6) NOT NULL,
                                                            IsDefault BIT NOT NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            // Called straight after the parent table exists, because the PaperSizeCosts foreign
            // key needs PrinterCostGroups.
            CreatePaperSizeCostsTable();
        }

        private void CreatePaperSizeCostsTable()
        {
            // PaperSizeTypeID is a bare INT with no foreign key, so nothing in the schema checks
            // its value.
            string commandText = @"CREATE TABLE [PaperSizeCosts] (
                                                            PaperSizeCostID INT IDENTITY (1, 1) PRIMARY KEY NOT NULL,
                                                            PaperSizeTypeID INT NOT NULL,
                                                            SimplexMonoCost DECIMAL (32, 6) NOT NULL,
                                                            SimplexColorCost DECIMAL (32, 6) NOT NULL,
                                                            DuplexMonoCost DECIMAL (32, 6) NOT NULL,
                                                            DuplexColorCost DECIMAL (32, 6) NOT NULL,
                                                            PrinterCostGroupID INT NOT NULL)";

            // Deleting a cost group also deletes its paper-size cost rows.
            string referenceCommandText = @"ALTER TABLE [PaperSizeCosts] ADD CONSTRAINT [FK_dbo.PaperSizeCosts_dbo.PrinterCostGroups_PrinterCostGroupID]
                                                                            FOREIGN KEY ([PrinterCostGroupID]) REFERENCES PrinterCostGroups ([PrinterCostGroupID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, referenceCommandText);
        }

        private void CreatePrintApplicationsTable()
        {
            string commandText = @"CREATE TABLE [PrintApplications] (
                                                            PrintApplicationID INT IDENTITY (1, 1) PRIMARY KEY NOT NULL,
                                                            PrimaryKeyDC INT NOT NULL,
                                                            Name NVARCHAR (4000) NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            // Runs after PrintApplications is created, because the criteria table's key references
            // it.
            CreatePrintApplicationIdentificationCriteriasTable();
        }

        private void CreatePrintApplicationIdentificationCriteriasTable()
        {
            string commandText = @"CREATE TABLE [PrintApplicationIdentificationCriterias] (
                                                                            PrintApplicationIdentificationCriteriaID INT IDENTITY (1, 1) PRIMARY KEY NOT NULL,
                                                                            PrintApplicationID INT NOT NULL,
                                                                            Type INT NOT NULL,
                                                                            RemoveTextFromJobTitle BIT NOT NULL,
                                                                            Text NVARCHAR (4000) NULL)";

            // Criteria rows are removed together with their application through the cascade.
            string referenceCommandText = @"ALTER TABLE [PrintApplicationIdentificationCriterias] ADD CONSTRAINT [FK_dbo.PrintApplicationIdentificationCriterias_dbo.PrintApplications_PrintApplicationID]
                                                                            FOREIGN KEY ([PrintApplicationID]) REFERENCES PrintApplications ([PrintApplicationID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, referenceCommandText);
        }

        private void CreateUserSelectableAccountsTable()
        {
            // Links a user to an account. No unique constraint stops the same pair from appearing
            // twice.
            string commandText = @"CREATE TABLE [UserSelectableAccounts] (
                                                                UserSelectableAccountID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
                                                                AccountID INT NOT NULL,
                                                                UserID INT NOT NULL)";

            // Deleting a user clears that user's links, but deleting an account that is still
            // linked is refused.
            string accountsReferenceCommandText = "ALTER TABLE [UserSelectableAccounts] ADD CONSTRAINT [FK_dbo.UserSelectableAccounts_dbo.Accounts_AccountID] FOREIGN KEY ([AccountID]) REFERENCES Accounts ([AccountID])";

            string usersReferenceCommandText = "ALTER TABLE [UserSelectableAccounts] ADD CONSTRAINT [FK_dbo.UserSelectableAccounts_dbo.Users_UserID] FOREIGN KEY ([UserID]) REFERENCES Users ([UserID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, accountsReferenceCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, usersReferenceCommandText);
        }

        private void CreateDisablePrinterAccountingRulesTable()
        {
            // Has no foreign keys, so its position in Execute does not depend on any other table.
            string commandText = @"CREATE TABLE [DisablePrinterAccountingRules] (
                                                                            DisablePrinterAccountingRuleID INT IDENTITY (1, 1) PRIMARY KEY NOT NULL,
                                                                            PrimaryKeyDC INT NOT NULL,
                                                                            Type INT NOT NULL,
                                                                            Pattern NVARCHAR (4000) NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
        }

        private void CreateMergedUsersTable()
        {
            // Both columns reference Users.UserID, so Users must exist before this runs.
            string commandText = @"CREATE TABLE [MergedUsers] (
														MergedUserID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
														MainUserID INT NOT NULL,
														BoundUserID INT NOT NULL)";

            // Deleting the main user removes the merge row through the cascade.
            string mainUsersReferenceCommandText = "ALTER TABLE [MergedUsers] ADD CONSTRAINT [FK_dbo.MergedUsers_dbo.Users_MainUserID] FOREIGN KEY ([MainUserID]) REFERENCES Users ([UserID]) ON DELETE CASCADE ON UPDATE NO ACTION";

            // NO ACTION here means a user still named as BoundUserID cannot be deleted. It also
            // avoids a second cascading path from Users into this table, which SQL Server would
            // reject.
            string boundUsersReferenceCommandText = "ALTER TABLE [MergedUsers] ADD CONSTRAINT [FK_dbo.MergedUsers_dbo.Users_BoundUserID] FOREIGN KEY ([BoundUserID]) REFERENCES Users ([UserID]) ON DELETE NO ACTION ON UPDATE NO ACTION";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, mainUsersReferenceCommandText);

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, boundUsersReferenceCommandText);
        }

        private void CreateSyncExecutionInfoTable()
        {
            // Has no foreign keys. InitialDateTime must be set on insert, while FinalDateTime may
            // stay NULL. The datetime type stores no time zone offset.
            string commandText = @"CREATE TABLE [SyncExecutionInfo] (
														SyncExecutionInfoID INT IDENTITY (1,1) PRIMARY KEY NOT NULL,
                                                        SyncType INT NOT NULL,
														Status INT NOT NULL,
                                                        CurrentStep INT NOT NULL,
														InitialDateTime datetime NOT NULL,
                                                        FinalDateTime datetime NULL,
                                                        Description NVARCHAR (4000) NULL,
                                                        ErrorMessage NVARCHAR (4000) NULL,
                                                        ErrorStackTrace NVARCHAR (4000) NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
        }

        private void CreateServerParametersTable()
        {
            // Name has no unique constraint, so the schema allows several rows with the same name.
            // Value is required and uses NTEXT, as Parameters.ParameterValue now does.
            string commandText = @"CREATE TABLE [ServerParameters] (
                                                                ServerParameterID INT IDENTITY (1, 1) PRIMARY KEY NOT NULL,
                                                                Name NVARCHAR(4000) NOT NULL,
                                                                Value NTEXT NOT NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
        }

        private void UpdateDataBaseVersionParameter()
        {
            // The query asks for the first column of the first matching row. A null result is
            // taken to mean that no DataBaseVersion row exists yet.
            object version = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DataBaseVersion'");

            if (version == null)
            {
                // The INSERT has no column list, so it relies on Parameters having exactly two
                // columns in name, value order. The text sent is INSERT INTO Parameters VALUES
                // ('DataBaseVersion', '2').
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '" + HOST360_DATABASE_VERSION + "')");
            }

            else
            {
                // Any non-null result is overwritten with '2', whatever value was stored, for
                // example '1'. If several rows are named DataBaseVersion, all of them are updated.
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "Update Parameters Set ParameterValue = '" + HOST360_DATABASE_VERSION + "' Where ParameterName = 'DataBaseVersion'");
            }
        }

        #endregion
    }
}
