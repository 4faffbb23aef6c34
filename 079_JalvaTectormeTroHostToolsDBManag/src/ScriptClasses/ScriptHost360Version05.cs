/*
 * Upgrades the Host360 schema to version 5. It creates the UserDomainRules table, adds an
 * IsDefault flag to UserDomains, then stores "5" as DataBaseVersion, all through the provider
 * fetched in the constructor.
 */
using JalvaTec.Core;
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;
using System.Data;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptHost360Version05 : IScriptBehavior
    {
        private readonly DataBaseProvider _provider;
        private const string HOST360_DATABASE_VERSION = "5";

        public ScriptHost360Version05()
        {
            _provider = DataManagerHost360.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            CreateUserDomainRulesTable();
            UpdateUserDomainTable();
            UpdateDataBaseVersionParameter();
        }

        /// <summary>
        /// The table holds DomainPrimaryKeyDC and DomainName but declares no foreign key, so the
        /// database itself does not tie a rule to a UserDomains row.
        /// </summary>
        private void CreateUserDomainRulesTable()
        {
            string query = @"CREATE TABLE [UserDomainRules](
	                                              [UserDomainRuleID] [int] IDENTITY(1,1) PRIMARY KEY NOT NULL,
	                                              [PrimaryKeyDC] [int] NOT NULL,
	                                              [Rule] [nvarchar](4000) NOT NULL,
	                                              [Priority] [int] NOT NULL,
	                                              [DomainPrimaryKeyDC] [int] NOT NULL,
	                                              [DomainName] [nvarchar](4000) NOT NULL)";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
        }

        /// <summary>
        /// The DEFAULT is what lets a NOT NULL column be added to a table that may already hold
        /// rows; every existing UserDomains row starts with IsDefault = 0.
        /// </summary>
        private void UpdateUserDomainTable()
        {
            string query = @"ALTER TABLE UserDomains ADD IsDefault BIT NOT NULL DEFAULT 0";
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
        }

        /// <summary>
        /// A null lookup result triggers the insert; otherwise the existing DataBaseVersion value
        /// becomes '5'.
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
