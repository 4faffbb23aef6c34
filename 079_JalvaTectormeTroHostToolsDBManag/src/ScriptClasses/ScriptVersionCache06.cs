/*
 * Upgrades the host cache database to version 6 by widening LastQuotaId.SequencialID to BigInt,
 * then recording 6 in Parameters. SequencialID is the primary key column, so the key is dropped,
 * the column altered and the key recreated, in that order. Each command runs separately, and any
 * exception ends Execute before the version row is written.
 */
namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    internal class ScriptVersionCache06 : IScriptBehavior
    {
        private readonly Core.DataAccess.DataBaseProvider _provider;

        public ScriptVersionCache06()
        {
            _provider = DataAcess.DataManagerCache.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            string dropConstraintCommand = "ALTER TABLE [LastQuotaId] DROP CONSTRAINT [PK_LastQuotaId]";
            string updateSequencialIDColumnCommand = "ALTER TABLE [LastQuotaId] ALTER COLUMN [SequencialID] BigInt";
            string updateLastQuotaIdTableCommand = "ALTER TABLE [LastQuotaId] ADD CONSTRAINT [PK_LastQuotaId] PRIMARY KEY ([SequencialID]);";

            // Ajustar tipo e tamanho do campo LastQuotaId.SequencialID para bigint
            Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, dropConstraintCommand);
            Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, updateSequencialIDColumnCommand);
            Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, updateLastQuotaIdTableCommand);

            // The version query reads the cache table's Name and Value columns. A null result
            // means there is no version row, so one is inserted with its two values in column
            // order.
            object returnScriptVersion = Core.DataAccess.DataBaseHelper.ExecuteScalar(_provider, System.Data.CommandType.Text, "Select Value from Parameters Where Name = 'DataBaseVersion'");
            if (returnScriptVersion == null)
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '6')");
            }
            else
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, "Update Parameters Set Value = 6 Where Name = 'DataBaseVersion'");
            }
        }
    }
}
