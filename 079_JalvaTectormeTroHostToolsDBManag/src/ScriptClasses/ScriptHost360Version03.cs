/*
 * Upgrades the Host360 database schema to version 3. It creates six scan-flow tables with their
 * foreign keys, then records "3" as the DataBaseVersion parameter. Execute is the only entry point
 * and calls the private creators in a fixed order, so each referenced table exists before any
 * constraint that points at it. Every statement goes through DataBaseHelper with the one provider
 * fetched in the constructor. The version is written last, so if any statement throws, Execute
 * stops and the stored version stays as it was. There are no existence checks, so the database
 * rejects a second run at the first CREATE TABLE.
 */
using JalvaTec.Core;
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;
using System.Data;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptHost360Version03 : IScriptBehavior
    {
        /// <summary>
        /// Shared by every statement in this script, including the version row, all of which go
        /// through the same DataManagerHost360 provider.
        /// </summary>
        private readonly DataBaseProvider _provider;
        /// <summary>
        /// Concatenated inside quotes in the version queries, so the stored value is the text '3'.
        /// </summary>
        private const string HOST360_DATABASE_VERSION = "3";

        public ScriptHost360Version03()
        {
            _provider = DataManagerHost360.Instance().GetDataBaseProvider();
        }

        /// <summary>
        /// ScanFlows comes first because the steps, tags, members and batches tables each add a
        /// foreign key to it. Batches precede files because ScanFlowFiles references
        /// ScanFlowBatches. Swapping these calls makes a later ALTER TABLE fail on a referenced
        /// table that does not exist yet.
        /// </summary>
        public void Execute()
        {
            CreateScanFlowsTable();
            CreateScanFlowStepsTable();
            CreateScanFlowXMLTagsTable();
            CreateScanFlowMembersTable();
            CreateScanFlowBatchesTable();
            CreateScanFlowFilesTable();
            UpdateDataBaseVersionParameter();
        }

        /// <summary>
        /// Root table of the scan-flow schema; ScanFlowID is an identity starting at 1 and stepping
        /// by 1, and the four child tables reference it. DefaultFolderPath and XMLDestinationPath
        /// are the only nullable columns, so inserts must supply every other value.
        /// </summary>
        private void CreateScanFlowsTable()
        {
            string query = @"CREATE TABLE [ScanFlows](
                                                [ScanFlowID] [int] IDENTITY(1, 1) PRIMARY KEY NOT NULL,
                                                [PrimaryKeyDC] [int] NOT NULL,
                                                [Name] [nvarchar](4000) NOT NULL,
                                                [ScanFlowGroupName] [nvarchar](4000) NOT NULL,
                                                [DigitalizationQuality] [int] NOT NULL,
                                                [ChangeableDigitalizationQuality] [bit] NOT NULL,
                                                [PaperSize] [int] NOT NULL,
                                                [ChangeablePaperSize] [bit] NOT NULL,
                                                [Orientation] [int] NOT NULL,
                                                [ChangeableOrientation] [bit] NOT NULL,
                                                [ColorMode] [int] NOT NULL,
                                                [ChangeableColorMode] [bit] NOT NULL,
                                                [KeepBlankPages] [bit] NOT NULL,
                                                [ChangeableKeepBlankPages] [bit] NOT NULL,
                                                [ScanMode] [int] NOT NULL,
                                                [ChangeableScanMode] [bit] NOT NULL,
                                                [DestinationType] [int] NOT NULL,
                                                [DefaultFolderPath] [nvarchar](4000) NULL,
                                                [GenerateXML] [bit] NOT NULL,
                                                [XMLDestinationPath] [nvarchar](4000) NULL,
                                                [ApplicabbleToAll] [bit] NOT NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
        }

        /// <summary>
        /// [Order] must stay bracketed because ORDER is a T-SQL reserved word. The table is created
        /// first and its constraint added in a second statement, which needs the table to exist.
        /// </summary>
        private void CreateScanFlowStepsTable()
        {
            string query = @"CREATE TABLE [ScanFlowSteps](
                                                    [StepID] [int] IDENTITY(1, 1) PRIMARY KEY NOT NULL,
                                                    [PrimaryKeyDC] [int] NOT NULL,
                                                    [Order] [int] NOT NULL,
                                                    [ScanFlowID] [int] NOT NULL,
                                                    [Tittle] [nvarchar](4000) NULL,
                                                    [Identification] [nvarchar](4000) NULL,
                                                    [AutomaticFileName] [bit] NULL,
                                                    [CustomFileName] [nvarchar](4000) NULL,
                                                    [Instruction] [ntext] NULL,
                                                    [HasDigitalization] [bit] NULL,
                                                    [StepType] [nvarchar](128) NOT NULL)";

            // ON DELETE CASCADE means deleting a ScanFlows row also removes all of its steps.
            string constraintQuery = @"ALTER TABLE [ScanFlowSteps] ADD CONSTRAINT [FK_dbo.ScanFlowSteps_dbo.ScanFlows_ScanFlowID] FOREIGN KEY ([ScanFlowID]) REFERENCES [ScanFlows] ([ScanFlowID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, constraintQuery);
        }

        /// <summary>
        /// Key/value rows belonging to one scan flow: the key and value may be null, ScanFlowID may
        /// not, and cascade removes the tags together with their flow.
        /// </summary>
        private void CreateScanFlowXMLTagsTable()
        {
            string query = @"CREATE TABLE [ScanFlowXMLTags](
                                                      [TagID] [int] IDENTITY(1, 1) PRIMARY KEY NOT NULL,
                                                      [Key] [nvarchar](4000) NULL,
                                                      [Value] [nvarchar](4000) NULL,
                                                      [ScanFlowID] [int] NOT NULL)";

            string constraintQuery = @"ALTER TABLE [ScanFlowXMLTags] ADD CONSTRAINT [FK_dbo.ScanFlowXMLTags_dbo.ScanFlows_ScanFlowID] FOREIGN KEY ([ScanFlowID]) REFERENCES [ScanFlows] ([ScanFlowID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, constraintQuery);
        }

        /// <summary>
        /// Each member row carries three cascading foreign keys, so removing the scan flow, the
        /// user group or the user deletes the row. UserGroupID and UserID are nullable, and a null
        /// foreign key is not checked, so a row may point at a group, a user or neither.
        /// </summary>
        private void CreateScanFlowMembersTable()
        {
            string query = @"CREATE TABLE [ScanFlowMembers](
                                                 [ScanFlowMemberID] [int] IDENTITY(1, 1) PRIMARY KEY NOT NULL,
                                                 [ScanFlowPrimarykeyDC] [int] NOT NULL,
                                                 [ScanFlowID] [int] NOT NULL,
                                                 [PrimaryKeyDC] [int] NOT NULL,
                                                 [UserGroupID] [int] NULL,
                                                 [UserID] [int] NULL,
                                                 [MemberType] [nvarchar](128) NOT NULL)";

            string constraintQuery = @"ALTER TABLE [ScanFlowMembers] ADD CONSTRAINT [FK_dbo.ScanFlowMembers_dbo.ScanFlows_ScanFlowID] FOREIGN KEY ([ScanFlowID]) REFERENCES [ScanFlows] ([ScanFlowID]) ON DELETE CASCADE";
            // UserGroups and Users are not created in this script and must already exist, or this
            // statement and the next one fail.
            string userGroupConstraintQuery = @"ALTER TABLE [ScanFlowMembers] ADD CONSTRAINT [FK_dbo.ScanFlowMembers_dbo.UserGroups_UserGroupID] FOREIGN KEY ([UserGroupID]) REFERENCES [UserGroups] ([UserGroupID]) ON DELETE CASCADE";
            string userConstraintQuery = @"ALTER TABLE [ScanFlowMembers] ADD CONSTRAINT [FK_dbo.ScanFlowMembers_dbo.Users_UserID] FOREIGN KEY ([UserID]) REFERENCES [Users] ([UserID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, constraintQuery);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, userGroupConstraintQuery);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, userConstraintQuery);
        }

        /// <summary>
        /// The key is a uniqueidentifier with no default, so every insert must supply the GUID
        /// itself. Batches cascade from ScanFlows and files cascade from batches, so deleting one
        /// flow removes its batches and then their files.
        /// </summary>
        private void CreateScanFlowBatchesTable()
        {
            string query = @"CREATE TABLE [ScanFlowBatches](
                                                 [ScanFlowBatchID] [uniqueidentifier] PRIMARY KEY NOT NULL,
                                                 [ScanFlowID] [int] NOT NULL,
                                                 [UserLogon] [nvarchar](512) NOT NULL,
                                                 [DomainName] [nvarchar](512) NOT NULL,
                                                 [PrinterSerialNumber] [nvarchar](256) NOT NULL,
                                                 [Status] [int] NOT NULL,
                                                 [DestinationType] [int] NOT NULL,
                                                 [DestinationPath] [nvarchar](4000) NULL,
                                                 [EmailToSend] [nvarchar](512) NULL,
                                                 [FailureDescription] [ntext] NULL)";

            string constraintQuery = @"ALTER TABLE [ScanFlowBatches] ADD CONSTRAINT [FK_dbo.ScanFlowBatches_dbo.ScanFlows_ScanFlowID] FOREIGN KEY ([ScanFlowID]) REFERENCES [ScanFlows] ([ScanFlowID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, constraintQuery);
        }

        /// <summary>
        /// ScanFlowBatchID uses the same uniqueidentifier type as the batch key, which the foreign
        /// key requires. Because it is NOT NULL, every file row belongs to exactly one batch.
        /// </summary>
        private void CreateScanFlowFilesTable()
        {
            string query = @"CREATE TABLE [ScanFlowFiles](
                                                 [ScanFlowFileID] [int] IDENTITY(1,1) PRIMARY KEY NOT NULL,
                                                 [ScanFlowBatchID] [uniqueidentifier] NOT NULL,
                                                 [FileName] [nvarchar](4000) NOT NULL,
                                                 [Type] [int] NOT NULL,
                                                 [DestinationFolder] [int] NOT NULL)";

            string constraintQuery = @"ALTER TABLE [ScanFlowFiles] ADD CONSTRAINT [FK_dbo.ScanFlowFiles_dbo.ScanFlowBatches_ScanFlowBatchID] FOREIGN KEY ([ScanFlowBatchID]) REFERENCES [ScanFlowBatches] ([ScanFlowBatchID]) ON DELETE CASCADE";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
            DataBaseHelper.ExecuteNonQuery(_provider,CommandType.Text, constraintQuery);
        }

        /// <summary>
        /// A null scalar result is taken to mean the DataBaseVersion row is absent, so it is
        /// inserted; otherwise the existing value is overwritten. Here the insert reads INSERT INTO
        /// Parameters VALUES ('DataBaseVersion', '3'). With no column list, the two values fill the
        /// table's columns in their declared order.
        /// </summary>
        private void UpdateDataBaseVersionParameter()
        {
            string versionQuery = "Select ParameterValue from Parameters Where ParameterName = 'DataBaseVersion'";

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, versionQuery) == null)
            {
                string insertQuery = "INSERT INTO Parameters VALUES ('DataBaseVersion', '"+ HOST360_DATABASE_VERSION + "')";
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, insertQuery);
            }
            else
            {
                string updateQuery = "Update Parameters Set ParameterValue = '"+ HOST360_DATABASE_VERSION + "' Where ParameterName = 'DataBaseVersion'";
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, updateQuery);
            }
        }
    }
}
