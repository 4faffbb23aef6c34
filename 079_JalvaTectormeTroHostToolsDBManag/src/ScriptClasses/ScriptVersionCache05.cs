/*
 * Upgrades the host cache database to version 5. On SQL Server providers it creates the
 * ReleaserPrinters table; on other provider types it only records the version. The provider comes
 * from DataManagerCache, and the cache Parameters table uses Name and Value columns instead of the
 * main host's ParameterName and ParameterValue.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    public class ScriptVersionCache05 : IScriptBehavior
    {
        private readonly Core.DataAccess.DataBaseProvider _provider;
        public ScriptVersionCache05()
        {
            _provider = DataAcess.DataManagerCache.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            // Only the two SQL Server provider types create the table; Compact Edition databases
            // go straight to the version update.
            if (Settings.DataProviderType == DataProviderType.MicrosoftSQLServer || Settings.DataProviderType == DataProviderType.OLEDBSQLServer)
            {
                string sqlCommand =
                @"CREATE TABLE [ReleaserPrinters] (
                                     [ReleaserPrintersID] int IDENTITY(1,1) PRIMARY KEY NOT NULL
                                     , [StrongName] nvarchar(512) NOT NULL
                                     , [HostName] nvarchar(512) NOT NULL
                                     , [PrintersCount] int NOT NULL
                                     , [IpAddress] nvarchar(255) NOT NULL
                                     , [LastDateSynced] datetime NOT NULL
                                     );";
                // Any error from CREATE TABLE is swallowed, so a rerun where ReleaserPrinters
                // already exists still goes on to set the version to 5.
                try
                {
                    Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, sqlCommand);
                }
                catch (System.Exception)
                {
                }
            }

            var returnScriptVersion = Core.DataAccess.DataBaseHelper.ExecuteScalar(_provider, System.Data.CommandType.Text, "Select Value from Parameters Where Name = 'DataBaseVersion'");
            if (returnScriptVersion == null)
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '5')");
            }
            else
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "Update Parameters Set Value = 5 Where Name = 'DataBaseVersion'");
            }
        }
    }
}
