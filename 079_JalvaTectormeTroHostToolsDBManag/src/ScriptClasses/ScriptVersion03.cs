/*
 * Upgrades the main database to version 3 through the provider taken from the DataManager
 * singleton in the constructor. Execute adds two columns to PrintersDevices, deletes the Events
 * rows whose IsClosed is 0, resets LastSync on every PrintersDevices row, and then records version
 * 3 in Parameters.
 */
using System;
using System.Data;

using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    class ScriptVersion03 : IScriptBehavior
    {
        /// <summary>
        /// Resolved once when the object is built and reused by every command in Execute.
        /// </summary>
        DataBaseProvider _provider;

        public ScriptVersion03()
        {
            this._provider = DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            // The DEFAULT clause lets a NOT NULL column be added to a table that already has rows,
            // so existing rows get '' here and 0 on the next line.
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Alter Table [PrintersDevices] ADD [MibPrinterDeviceName] nvarchar(128) NOT NULL DEFAULT ''");
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Alter Table [PrintersDevices] ADD [IsUseMibPrinterDeviceName] bit NOT NULL DEFAULT 0");
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Delete from Events Where IsClosed = 0");
            // Moves LastSync two days before the upgrade time, passed as a date parameter with
            // the local clock, e.g. run at 2 PM becomes 2 PM two days earlier.
            DataBaseParameters lastSync = new DataBaseParameters(this._provider);
            lastSync.Add("LastSync", DateTime.Now.AddDays(-2));
            // There is no WHERE clause, so every PrintersDevices row gets the same value.
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update PrintersDevices Set LastSync = @LastSync", lastSync);

            // A null scalar is taken to mean there is no version row, so one is inserted;
            // otherwise the existing row is set to 3.
            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DatabaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '3')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update Parameters Set ParameterValue = 3 Where ParameterName = 'DatabaseVersion'");
            }
        }
    }
}
