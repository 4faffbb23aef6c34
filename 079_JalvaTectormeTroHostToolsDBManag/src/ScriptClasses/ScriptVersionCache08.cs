/*
 * Upgrades the host cache database to version 8 by dropping the FK_QuotaDebits_PrintersDevices
 * foreign key from QuotaDebits, so QuotaDebits rows are no longer checked against PrintersDevices.
 * It then records 8 in Parameters, inserting the version row when none is found. A failed drop,
 * for example when the key is already gone, throws before the version is written.
 */
namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptVersionCache08 : IScriptBehavior
    {
        private readonly Core.DataAccess.DataBaseProvider _provider;

        public ScriptVersionCache08()
        {
            _provider = DataAcess.DataManagerCache.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            string sqlCommand = "ALTER TABLE[QuotaDebits] DROP CONSTRAINT FK_QuotaDebits_PrintersDevices";
            Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, sqlCommand);
            
            var returnScriptVersion = Core.DataAccess.DataBaseHelper.ExecuteScalar(_provider, System.Data.CommandType.Text, "Select Value from Parameters Where Name = 'DataBaseVersion'");
            if (returnScriptVersion == null)
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '8')");
            }
            else
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "Update Parameters Set Value = 8 Where Name = 'DataBaseVersion'");
            }
        }

    }
}
