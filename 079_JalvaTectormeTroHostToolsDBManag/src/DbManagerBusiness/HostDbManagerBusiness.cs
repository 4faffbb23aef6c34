/*
 * Changes the password of the main host SQL Server Compact file tormeTroHost.sdf and tests SQL
 * Server connections. ConfigPassword reads the encrypted password from the same registry value
 * DataManager uses to open this file and has the user pass FormLogin. It checks the old password
 * by compacting the file with it, then recompacts under the new password from FormConfigPassword
 * before storing it, encrypted, in two registry values. TestConecetion opens and closes a SQL
 * Server connection after a two-second pause.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.Core.Win32;
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.DbManagerBusiness
{
    /// <summary>
    /// Manages the local main host database file tormeTroHost.sdf, including changing its password.
    /// </summary>
    public class HostDbManagerBusiness : IDbManagerBusiness
    {
        public bool ConfigPassword()
        {
            // A missing file throws with the DatabaseTormeTroHostNotFound resource text before any
            // dialog is shown.
            string currentPath = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", "")?.ToString() + "\\tormeTroHost.sdf";
            if (!File.Exists(currentPath))
                throw new Exception(ResourceHelper.GetString("DatabaseTormeTroHostNotFound"));

            string currentPassword = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", ""));

            // If PrintersMonitorConnectString holds text containing Password rather than a bare
            // encrypted password, PrintersMonitorConnect is read instead.
            if (currentPassword.Contains("Password"))
            {
                currentPassword = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnect", ""));
                if (string.IsNullOrEmpty(currentPassword))
                {
                    currentPassword = Cryptography.Encrypt(currentPassword);
                }
            }

            FormLogin formLogin = new FormLogin(currentPassword, (int)DataBaseType.Host);

            if (formLogin.ShowDialog() == DialogResult.OK)
            {
                SqlCeEngine engine = new SqlCeEngine(string.Format("Data Source={0};Password={1}", currentPath, Cryptography.Decrypt(currentPassword)));
                try
                {
                    // Compact(null) keeps the current connection string, so it throws when the
                    // decrypted password does not open the file; that case shows the error and
                    // returns false.
                    engine.Compact(null);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ResourceHelper.GetString("ServerDatabaseConnectionFalied") + ": " + ex.Message,
                                    ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                FormConfigPassword formConfigPassword = new FormConfigPassword();

                if (formConfigPassword.ShowDialog() == DialogResult.OK)
                {
                    // Rewrites the file in place with the new password. The registry is updated
                    // only after this succeeds, so a failure here leaves the old password stored
                    // next to the unchanged file.
                    engine.Compact("Data Source=; Password =" + formConfigPassword.Pass);

                    // DataManager decrypts this value when it builds the Compact Edition
                    // connection string, so the new password reaches it only when a new
                    // DataManager is created.
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", Cryptography.Encrypt(formConfigPassword.Pass));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnect", Cryptography.Encrypt(formConfigPassword.Pass));

                    // Unlike the cache variant, no success message is shown; the caller learns of
                    // success only through this true.
                    return true;
                }
            }
            return false;
        }

        public void CreateDataBase()
        {
            throw new NotImplementedException();
        }

        public bool TestConecetion(string dbServer, string dbUser, string dbPass, string dbName)
        {

            if (dbServer.Length <= 0)
            {
                MessageBox.Show(ResourceHelper.GetString("DBInstanceCannotBeEmpty"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            try
            {
                using (SqlConnection con = new SqlConnection("Data Source=" + dbServer + "; Initial Catalog=" +
                dbName + "; Application Name =tormeTroHost; User Id=" +
                dbUser + "; Password=" + dbPass +
                ";"))
                {
                    System.Threading.Thread.Sleep(2000);
                    con.Open();
                    con.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateDB()
        {
            throw new NotImplementedException();
        }
    }
}
