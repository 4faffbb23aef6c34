/*
 * Upgrades the main host database to version 11 by changing DomainsConnectionSettings.SyncSettings
 * to ntext, then writing 11 into the Parameters version row, or inserting that row when the lookup
 * gives null. A failing ALTER throws out of Execute before the version is touched, so the stored
 * version keeps its earlier value.
 */
namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptVersion11 : IScriptBehavior
    {
        
        private readonly Core.DataAccess.DataBaseProvider _provider;

        public ScriptVersion11()
        {
            _provider = DataAcess.DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            const string command = "ALTER TABLE [DomainsConnectionSettings] ALTER COLUMN [SyncSettings] ntext";
            Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, command);

            var returnScriptVersion = Core.DataAccess.DataBaseHelper.ExecuteScalar(_provider, System.Data.CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DataBaseVersion'");
            if (returnScriptVersion == null)
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '11')");
            }
            else
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "Update Parameters Set ParameterValue = 11 Where ParameterName = 'DataBaseVersion'");
            }
        }
    }
}
