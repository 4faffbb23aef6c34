/*
 * Upgrades the host cache database to version 7 by adding QuotaInfo.QuotaObjectType as a non-null
 * integer, with existing rows receiving its default of 1, then stores 7 as the version in
 * Parameters. If the column already exists, the ALTER fails and Execute throws before the version
 * changes.
 */
namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptVersionCache07 : IScriptBehavior
    {
        private readonly Core.DataAccess.DataBaseProvider _provider;

        public ScriptVersionCache07()
        {
            _provider = DataAcess.DataManagerCache.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            string sqlCommand = "ALTER TABLE [QuotaInfo] ADD [QuotaObjectType] INT NOT NULL DEFAULT 1";
            Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, sqlCommand);
            
            var returnScriptVersion = Core.DataAccess.DataBaseHelper.ExecuteScalar(_provider, System.Data.CommandType.Text, "Select Value from Parameters Where Name = 'DataBaseVersion'");
            if (returnScriptVersion == null)
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '7')");
            }
            else
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "Update Parameters Set Value = 7 Where Name = 'DataBaseVersion'");
            }
        }

    }
}
