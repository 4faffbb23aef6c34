/*
 * Upgrades a database to version 2 by adding a ContextV3 column to SnmpEntries and then recording
 * the version in Parameters.
 */
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;
using System.Data;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    class ScriptVersion02 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion02()
        {
            // The provider comes from DataManager, not from DataManagerHost360 as in the
            // ScriptHost360 scripts.
            _provider = DataManager.Instance().GetDataBaseProvider();
        }

        /// <summary>
        /// The DEFAULT lets the NOT NULL column be added to a table that already has rows. The
        /// version step uses the same null-check insert-or-update as the other scripts.
        /// </summary>
        public void Execute()
        {
            //Atualiza a tabela, para adicionar o context name do snmpv3
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "Alter Table [SnmpEntries]  ADD [ContextV3] nvarchar(50) NOT NULL DEFAULT ''");
            //Atualiza a versão do banco

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DatabaseVersion'") == null)
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '2')");
            else
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "Update Parameters Set ParameterValue = 2 Where ParameterName = 'DatabaseVersion'");
        }
    }
}
