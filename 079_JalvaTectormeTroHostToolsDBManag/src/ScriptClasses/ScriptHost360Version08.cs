/*
 * Upgrades the Host360 schema to version 8 by adding OCR-related columns, then stores "8" as
 * DataBaseVersion through the provider fetched in the constructor.
 */
using JalvaTec.Core;
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;
using System.Data;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptHost360Version08 : IScriptBehavior
    {
        private readonly DataBaseProvider _provider;
        private const string HOST360_DATABASE_VERSION = "8";

        public ScriptHost360Version08()
        {
            _provider = DataManagerHost360.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            UpdateScanFlowSteps();
            UpdateDataBaseVersionParameter();
        }

        /// <summary>
        /// Only the first statement changes ScanFlowSteps; the other two add columns to
        /// ScanFlowFiles. All three columns are nullable, so they can be added to tables that
        /// already hold rows without a default, and those rows read NULL.
        /// </summary>
        private void UpdateScanFlowSteps()
        {
            string query1 = @"ALTER TABLE [ScanFlowSteps] ADD [DigitalizationStepOcrType] TINYINT NULL";
            string query2 = @"ALTER TABLE [ScanFlowFiles] ADD [DigitalizationOcrIsRequired] BIT NULL";
            string query3 = @"ALTER TABLE [ScanFlowFiles] ADD [DigitalizationOcrLanguage] TINYINT NULL";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query1);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query2);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query3);
        }

        /// <summary>
        /// A null lookup result inserts the DataBaseVersion row; otherwise its value becomes '8'.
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
