/*
 * Upgrades the LDAP sync cache database to version 2 by letting SyncFileBatches.FailureDescription
 * hold nulls, then writes the version to Parameters through the ParameterName and ParameterValue
 * columns. The provider comes from DataManagerLdapSyncCache.
 */
namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptVersionLdapSyncCache02 : IScriptBehavior
    {
        private readonly Core.DataAccess.DataBaseProvider _provider;
        /// <summary>
        /// One constant feeds both the insert and the update, so both paths store the text 2. The
        /// update quotes it as a string, unlike the numeric values written by the other scripts.
        /// </summary>
        private const string LDAP_SYNC_CACHE_DATABASE_VERSION = "2";

        public ScriptVersionLdapSyncCache02()
        {
            _provider = DataAcess.DataManagerLdapSyncCache.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            // Permite valores nulos na coluna FailureDescription.
            Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "ALTER TABLE SyncFileBatches ALTER COLUMN FailureDescription ntext NULL");

            object returnScriptVersion = Core.DataAccess.DataBaseHelper.ExecuteScalar(_provider, System.Data.CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DataBaseVersion'");
            if (returnScriptVersion == null)
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '" + LDAP_SYNC_CACHE_DATABASE_VERSION + "')");
            }
            else
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "Update Parameters Set ParameterValue = '" + LDAP_SYNC_CACHE_DATABASE_VERSION + "' Where ParameterName = 'DataBaseVersion'");
            }
        }
    }
}
