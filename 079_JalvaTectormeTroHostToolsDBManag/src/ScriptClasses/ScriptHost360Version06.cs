/*
 * Upgrades the Host360 schema to version 6. It creates FTP settings and device tables, adds a
 * destination file name to ScanFlowFiles, extends ScanFlows with integration and FTP columns plus
 * a link to the FTP settings, and stores "6" as DataBaseVersion. The FTP settings table is created
 * before UpdateScanFlow runs because ScanFlows gains a foreign key to it. The version is written
 * only after every schema step has run.
 */
using JalvaTec.Core;
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;
using System.Data;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptHost360Version06 : IScriptBehavior
    {
        private readonly DataBaseProvider _provider;
        private const string HOST360_DATABASE_VERSION = "6";

        public ScriptHost360Version06()
        {
            _provider = DataManagerHost360.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            CreateScanFlowFtpSettings();
            CreateScanFlowDevice();
            UpdateScanFlowFile();
            UpdateScanFlow();
            UpdateDataBaseVersionParameter();
        }

        /// <summary>
        /// The statements run as query5, query6, query2, query3, query4, not in name order; query3
        /// must add ScanFlowFtpSettingsID before query4 builds the foreign key on it.
        /// IntegrationDestinationType is NOT NULL with DEFAULT 1, so existing flows get 1. The new
        /// key has no ON DELETE clause, so deleting an FTP settings row still referenced by a flow
        /// is rejected rather than cascaded.
        /// </summary>
        private void UpdateScanFlow()
        {
            string query2 = @"ALTER TABLE [ScanFlows] ADD [IntegrationDestinationType] INT NOT NULL DEFAULT 1";
            string query3 = @"ALTER TABLE [ScanFlows] ADD [ScanFlowFtpSettingsID] INT NULL DEFAULT NULL";
            string query4 = @"ALTER TABLE [ScanFlows] ADD CONSTRAINT [FK_dbo.ScanFlows_dbo.ScanFlowFtpSettings_ScanFlowFtpSettingsID] FOREIGN KEY ([ScanFlowFtpSettingsID]) REFERENCES ScanFlowFtpSettings([ScanFlowFtpSettingsID])";
            string query5 = @"ALTER TABLE [ScanFlows] ADD [FtpFolderPath] NVARCHAR(4000) NULL";
            string query6 = @"ALTER TABLE [ScanFlows] ADD [IntegrationFtpFolderPath] NVARCHAR(4000) NULL ";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query5);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query6);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query2);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query3);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query4);
        }

        /// <summary>
        /// The DEFAULT lets this NOT NULL column be added to a table that may already hold files,
        /// because existing rows take the default.
        /// </summary>
        private void UpdateScanFlowFile()
        {
            string query = @"ALTER TABLE [ScanFlowFiles] ADD [DestinationFileName] NVARCHAR(4000) NOT NULL DEFAULT ''";
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
        }

        /// <summary>
        /// A standalone table with no foreign keys to flows or batches; every column is required.
        /// </summary>
        private void CreateScanFlowDevice()
        {
            string query = @"CREATE TABLE [ScanFlowDevices](
	                                              [ScanFlowDeviceID] [int] IDENTITY(1,1) PRIMARY KEY NOT NULL,
	                                              [SerialNumber] [nvarchar](4000) NOT NULL,
	                                              [AddressName] [nvarchar](4000) NOT NULL,
	                                              [Model] [nvarchar](4000) NOT NULL,
	                                              [Manufacturer] [nvarchar](4000) NOT NULL,
	                                              [DeviceType] [int] NOT NULL,
                                                  [EntryDateTime] [datetime] NOT NULL,
                                                  [UserDomain] [nvarchar](4000) NOT NULL,
                                                  [UserLogon] [nvarchar](4000) NOT NULL,
                                                  [DeviceUseCount] [int] NOT NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
        }

        /// <summary>
        /// Domain, User and Password have no NULL or NOT NULL clause, so their nullability follows
        /// the database setting. Address, Port, UseAnonymousUser and EncryptionMode are required.
        /// </summary>
        private void CreateScanFlowFtpSettings()
        {
            string query = @"CREATE TABLE ScanFlowFtpSettings(
	                                                  [ScanFlowFtpSettingsID] [int] IDENTITY(1,1) PRIMARY KEY NOT NULL,
	                                                  [PrimaryKeyDC] [int] NOT NULL,
	                                                  [Address] [nvarchar](4000) NOT NULL,
	                                                  [Port] [int] NOT NULL,
	                                                  [Domain] [nvarchar](4000),
	                                                  [User] [nvarchar](4000),
	                                                  [Password] [nvarchar](4000),
	                                                  [UseAnonymousUser] [bit] NOT NULL,
	                                                  [EncryptionMode] [int] NOT NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
        }

        /// <summary>
        /// Same insert-or-update as the other scripts, here leaving '6' as the DataBaseVersion
        /// value.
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
