/*
 * Upgrades the Host360 schema to version 7. It creates a SharePoint settings table, adds three
 * SharePoint text columns and a settings link to ScanFlows, then stores "7" as DataBaseVersion.
 * The settings table has to exist before UpdateScanFlow runs, since its last statement adds a
 * foreign key to it. All statements share the provider fetched in the constructor.
 */
using JalvaTec.Core;
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;
using System.Data;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptHost360Version07 : IScriptBehavior
    {
        private readonly DataBaseProvider _provider;
        private const string HOST360_DATABASE_VERSION = "7";

        public ScriptHost360Version07()
        {
            _provider = DataManagerHost360.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            CreateScanFlowSharePointSettings();
            UpdateScanFlow();
            UpdateDataBaseVersionParameter();
        }

        /// <summary>
        /// Every added column is nullable, so existing ScanFlows rows get NULL and no default is
        /// needed. query4 must run before query5, which builds the foreign key on the column query4
        /// adds. With no ON DELETE clause, a settings row still referenced by a flow cannot be
        /// deleted.
        /// </summary>
        private void UpdateScanFlow()
        {
            string query1 = @"ALTER TABLE [ScanFlows] ADD [SharePointSite] NVARCHAR(4000) NULL";
            string query2 = @"ALTER TABLE [ScanFlows] ADD [SharePointClientFolder] NVARCHAR(4000) NULL";
            string query3 = @"ALTER TABLE [ScanFlows] ADD [SharePointLibrary] NVARCHAR(4000) NULL";
            string query4 = @"ALTER TABLE [ScanFlows] ADD [ScanFlowSharePointSettingsID] INT NULL DEFAULT NULL";
            string query5 = @"ALTER TABLE [ScanFlows] ADD CONSTRAINT [FK_dbo.ScanFlows_dbo.ScanFlowSharePointSettings_ScanFlowSharePointSettingsID] FOREIGN KEY ([ScanFlowSharePointSettingsID]) REFERENCES ScanFlowSharePointSettings([ScanFlowSharePointSettingsID])";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query1);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query2);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query3);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query4);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query5);
        }

        /// <summary>
        /// ServerUrl, Login, Password and IsOnline are all required. The identity key starts at 1
        /// and is what ScanFlows.ScanFlowSharePointSettingsID points to.
        /// </summary>
        private void CreateScanFlowSharePointSettings()
        {
            string query = @"CREATE TABLE [ScanFlowSharePointSettings](
                                                  [ScanFlowSharePointSettingsID] [int] IDENTITY(1,1) PRIMARY KEY NOT NULL,
                                                  [PrimaryKeyDC] [int] NOT NULL,
                                                  [ServerUrl] [nvarchar](4000) NOT NULL,
                                                  [Login] [nvarchar](4000) NOT NULL,
                                                  [Password] [nvarchar](4000) NOT NULL,
                                                  [IsOnline] [bit] NOT NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
        }

        /// <summary>
        /// Insert-or-update of DataBaseVersion, leaving '7' as its value.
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
