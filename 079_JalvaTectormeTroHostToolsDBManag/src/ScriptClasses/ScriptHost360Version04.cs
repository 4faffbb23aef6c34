/*
 * Upgrades the Host360 schema to version 4. It adds a toner-saving rule table with two member
 * tables, changes the error stack trace column of SyncExecutionInfo to ntext, then stores "4" as
 * DataBaseVersion. Execute runs these steps in a fixed order on the provider fetched in the
 * constructor. The rules table comes first because both member tables add foreign keys to it. If
 * any statement throws, the version update is never reached.
 */
using JalvaTec.Core;
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;
using System.Data;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptHost360Version04 : IScriptBehavior
    {
        private readonly DataBaseProvider _provider;
        private const string HOST360_DATABASE_VERSION = "4";

        public ScriptHost360Version04()
        {
            _provider = DataManagerHost360.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            CreateSaveTonerRulesTable();
            CreatePrinterSaveTonerRuleMembersTable();
            CreateManufacturerFilterSaveTonerRuleMembersTable();
            UpdateSyncExecutionInfoStackTraceType();
            UpdateDataBaseVersionParameter();
        }

        /// <summary>
        /// SavingPercentage is NOT NULL whether or not UseSavingPercentage is set, so every insert
        /// must give it a value.
        /// </summary>
        private void CreateSaveTonerRulesTable()
        {
            string query = @"CREATE TABLE [SaveTonerRules](
                                                [SaveTonerRuleID] [int] IDENTITY(1, 1) PRIMARY KEY NOT NULL,
                                                [PrimaryKeyDC] [int] NOT NULL,
                                                [Name] [nvarchar](4000) NOT NULL,
                                                [UseSavingPercentage] [bit] NOT NULL,
                                                [SavingPercentage] [int] NOT NULL,
                                                [MemberType] [int] NOT NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
        }

        /// <summary>
        /// Links a rule to a printer. RuleID cascades from SaveTonerRules and PrinterID from
        /// Printers, so deleting either side removes the link.
        /// </summary>
        private void CreatePrinterSaveTonerRuleMembersTable()
        {
            string query = @"CREATE TABLE [SaveTonerRulePrinterMembers](
                                   [SaveTonerRuleMemberID] [int] IDENTITY(1, 1) PRIMARY KEY NOT NULL,
                                   [PrimaryKeyDC] [int] NOT NULL,
                                   [RuleID] [int] NOT NULL,
                                   [PrinterID] [int] NOT NULL)";

            string constraintQuery = @"ALTER TABLE [SaveTonerRulePrinterMembers] ADD CONSTRAINT [FK_dbo.SaveTonerRulePrinterMembers_dbo.SaveTonerRules_RuleID] FOREIGN KEY ([RuleID]) REFERENCES SaveTonerRules ([SaveTonerRuleID]) ON DELETE CASCADE";
            // Printers is not created in this script and must already exist for this constraint to
            // be added.
            string printerConstraintQuery = @"ALTER TABLE [SaveTonerRulePrinterMembers] ADD CONSTRAINT [FK_dbo.SaveTonerRulePrinterMembers_dbo.Printers_PrinterID] FOREIGN KEY ([PrinterID]) REFERENCES Printers ([PrinterID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, constraintQuery);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, printerConstraintQuery);
        }

        /// <summary>
        /// Model is the only nullable filter column; Manufacturer and ApplicableToAll are required.
        /// The row cascades away with its rule. Its SaveTonerRuleMemberID is a separate identity,
        /// so its numbers are independent of the same-named column in the printer member table.
        /// </summary>
        private void CreateManufacturerFilterSaveTonerRuleMembersTable()
        {
            string query = @"CREATE TABLE [SaveTonerRuleManufacturerFilterMembers](
                                   [SaveTonerRuleMemberID] [int] IDENTITY(1, 1) PRIMARY KEY NOT NULL,
                                   [PrimaryKeyDC] [int] NOT NULL,
                                   [RuleID] [int] NOT NULL,
                                   [Manufacturer] [nvarchar](256) NOT NULL,
                                   [ApplicableToAll] [bit] NOT NULL,
                                   [Model] [nvarchar](256) NULL)";

            string constraintQuery = @"ALTER TABLE [SaveTonerRuleManufacturerFilterMembers] ADD CONSTRAINT [FK_dbo.SaveTonerRuleManufacturerFilterMembers_dbo.SaveTonerRules_RuleID] FOREIGN KEY ([RuleID]) REFERENCES SaveTonerRules ([SaveTonerRuleID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, constraintQuery);
        }

        /// <summary>
        /// ALTER COLUMN changes the type of the existing ErrorStackTrace column in place to
        /// nullable ntext; SyncExecutionInfo must already exist.
        /// </summary>
        private void UpdateSyncExecutionInfoStackTraceType()
        {
            string query = @"ALTER TABLE SyncExecutionInfo ALTER COLUMN ErrorStackTrace ntext NULL";
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
        }

        /// <summary>
        /// Same insert-or-update of DataBaseVersion as the other scripts, writing the text '4'.
        /// </summary>
        private void UpdateDataBaseVersionParameter()
        {
            string versionQuery = "Select ParameterValue from Parameters Where ParameterName = 'DataBaseVersion'";

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, versionQuery) == null)
            {
                string insertQuery = "INSERT INTO Parameters VALUES ('DataBaseVersion', '" + HOST360_DATABASE_VERSION + "')";
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, insertQuery);
            }
            else
            {
                string updateQuery = "Update Parameters Set ParameterValue = '" + HOST360_DATABASE_VERSION + "' Where ParameterName = 'DataBaseVersion'";
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, updateQuery);
            }
        }
    }
}
