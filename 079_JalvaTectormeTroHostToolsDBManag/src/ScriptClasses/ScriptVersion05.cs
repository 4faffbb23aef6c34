/*
 * Upgrades the main host database schema to version 5 by replacing the FirmwareVersion column of
 * PrintersDevices with an nvarchar(4000) column, then records 5 as the database version in
 * Parameters. The provider comes from the DataManager singleton, so the connection is whatever
 * DataManager built on its first use.
 */
namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    internal class ScriptVersion05 : IScriptBehavior
    {
        private readonly Core.DataAccess.DataBaseProvider _provider;

        public ScriptVersion05()
        {
            _provider = DataAcess.DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "Alter Table [PrintersDevices] DROP COLUMN [FirmwareVersion]");
            // Because the column is dropped and then added again, any existing FirmwareVersion
            // values are gone after this step.
            Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "Alter Table [PrintersDevices] ADD [FirmwareVersion] nvarchar(4000)");

            var returnScriptVersion = Core.DataAccess.DataBaseHelper.ExecuteScalar(_provider, System.Data.CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DatabaseVersion'");
            if (returnScriptVersion == null)
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '5')");
            }
            else
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "Update Parameters Set ParameterValue = 5 Where ParameterName = 'DatabaseVersion'");
            }

        }

    }
}
