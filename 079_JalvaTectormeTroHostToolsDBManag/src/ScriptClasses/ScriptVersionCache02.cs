/*
 * Upgrade steps 2 to 4 for the database reached through the DataManagerCache singleton. In this
 * database the Parameters table uses Name and Value columns. Each step runs its ALTER statements
 * only for the two SQL Server provider types, swallows any error they raise, and then writes its
 * number as DataBaseVersion. A step that finds its columns already present therefore still
 * completes.
 */
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    class ScriptVersionCache02 : IScriptBehavior
    {
        /// <summary>
        /// Taken from DataManagerCache, not DataManager, so these commands go to the cache
        /// database.
        /// </summary>
        DataBaseProvider _provider;

        public ScriptVersionCache02()
        {
            this._provider = DataManagerCache.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            // Schema changes apply only to the two SQL Server providers; for other providers only
            // the version is recorded.
            if (Settings.DataProviderType == Cache.Business.DataAccess.DataProviderType.MicrosoftSQLServer || Settings.DataProviderType == Cache.Business.DataAccess.DataProviderType.OLEDBSQLServer)
            {
                // Each ALTER has its own try, so a failure on one column does not skip the next.
                // An error is ignored rather than stopping the step.
                try
                {
                    DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "Alter Table [Domains]  ADD [LdapPort] int  NOT NULL DEFAULT 389");
                }
                catch { }
                try
                {
                    DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "Alter Table [Domains]  ADD [LdapCheckCertificate]  bit  NOT NULL DEFAULT 0");
                }
                catch { }
                try
                {
                    DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "Alter Table [Domains]  ADD [LdapUseSSL] bit  NOT NULL DEFAULT 0");
                }
                catch { }
            }

            // A null result inserts a DataBaseVersion row with '2'; otherwise the Value is updated
            // to 2.
            if (DataBaseHelper.ExecuteScalar(_provider, System.Data.CommandType.Text, "Select Value from Parameters Where Name = 'DataBaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '2')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "Update Parameters Set Value = 2 Where Name = 'DataBaseVersion'");
            }
        }
    }

    /// <summary>
    /// Adds a nullable RuleType column to PrintApplicationProperties on SQL Server and records
    /// cache version 3.
    /// </summary>
    class ScriptVersionCache03 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersionCache03()
        {
            this._provider = DataManagerCache.Instance().GetDataBaseProvider();
        }

        public void Execute()
        { 
            if (Settings.DataProviderType == Cache.Business.DataAccess.DataProviderType.MicrosoftSQLServer || Settings.DataProviderType == Cache.Business.DataAccess.DataProviderType.OLEDBSQLServer)
            {
                try
                {
                    DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "Alter Table [PrintApplicationProperties]  ADD [RuleType] int NULL");
                }
                catch { }
            }

            // This version write runs for every provider type, even when no ALTER was attempted.
            if (DataBaseHelper.ExecuteScalar(_provider, System.Data.CommandType.Text, "Select Value from Parameters Where Name = 'DataBaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '3')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "Update Parameters Set Value = 3 Where Name = 'DataBaseVersion'");
            }
        }
    }

    /// <summary>
    /// Adds two UserSearch columns and a UseOpenLDAP flag on Domains on SQL Server, then records
    /// cache version 4.
    /// </summary>
    class ScriptVersionCache04 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersionCache04()
        {
            this._provider = DataManagerCache.Instance().GetDataBaseProvider();
        }

        public void Execute()
        { 
            if (Settings.DataProviderType == Cache.Business.DataAccess.DataProviderType.MicrosoftSQLServer || Settings.DataProviderType == Cache.Business.DataAccess.DataProviderType.OLEDBSQLServer)
            {
                // All three ALTERs share one try. If the first fails, for example because
                // UserSearchBaseDN already exists, the remaining two are not run.
                try
                {
                    DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "Alter Table [UserSearch]  ADD [UserSearchBaseDN] varchar(150)  NULL");
                    DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "Alter Table [UserSearch]  ADD [UserSearchLoginFilter] varchar(150) NULL");
                    // The DEFAULT fills 0 into existing Domains rows, which the NOT NULL
                    // constraint needs.
                    DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "Alter Table [Domains]  ADD [UseOpenLDAP]  bit  NOT NULL DEFAULT 0");
                }
                catch { }
            }

            // Reached whether or not the ALTERs above succeeded, since their errors are swallowed.
            if (DataBaseHelper.ExecuteScalar(_provider, System.Data.CommandType.Text, "Select Value from Parameters Where Name = 'DataBaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '4')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, System.Data.CommandType.Text, "Update Parameters Set Value = 4 Where Name = 'DataBaseVersion'");
            }
        }
    }
}
