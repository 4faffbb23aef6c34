/*
 * Changes the password of the tormeTroHostLdapSyncCache.sdf SQL Server Compact file and tests SQL
 * Server connections, following the same steps as the other host database managers. ConfigPassword
 * reads the encrypted password from the LdapSyncCache registry values and confirms it by
 * compacting the file through SqlCeEngine. After the user enters a new password in
 * FormConfigPassword, it recompacts the file with that password and writes the encrypted result
 * back to both values. Cancelling either dialog, or an old password that fails, gives false.
 */
using JalvaTec.Core.Globalization;
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.Core.Win32;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.DbManagerBusiness
{
    public class HostLdapSyncDbManagerBusiness : IDbManagerBusiness
    {
        public bool ConfigPassword()
        {
            string currentPath = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", "")?.ToString() + "\\tormeTroHostLdapSyncCache.sdf";
            // The missing-file message reuses the main host database resource text.
            if (!File.Exists(currentPath))
                throw new Exception(ResourceHelper.GetString("DatabaseTormeTroHostNotFound"));

            string currentPassword = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheConnectionString", ""));

            if (currentPassword.Contains("Password"))
            {
                // LdapSyncCacheConnect is the fallback when LdapSyncCacheConnectionString contains
                // the text Password.
                currentPassword = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheConnect", ""));
                if (string.IsNullOrEmpty(currentPassword))
                {
                    currentPassword = Cryptography.Encrypt(currentPassword);
                }
            }

            // FormLogin is given DataBaseType.Host here, the same value the main host manager
            // passes.
            FormLogin formLogin = new FormLogin(currentPassword, (int)DataBaseType.Host);

            if (formLogin.ShowDialog() == DialogResult.OK)
            {
                SqlCeEngine engine = new SqlCeEngine(string.Format("Data Source={0};Password={1}", currentPath, Cryptography.Decrypt(currentPassword)));
                try
                {
                    // Fails when the decrypted stored password does not open the file; that case
                    // shows the error and ends with false.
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
                    // An empty Data Source with a Password key compacts the same file in place
                    // under the new password. This call is outside the try, so an exception here
                    // reaches the caller before the registry is touched.
                    engine.Compact("Data Source=; Password =" + formConfigPassword.Pass);

                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheConnectionString", Cryptography.Encrypt(formConfigPassword.Pass));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheConnect", Cryptography.Encrypt(formConfigPassword.Pass));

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

            // A null dbServer throws on Length; an empty one shows a message box and returns
            // false.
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
                    // The connection is opened only after a fixed two-second pause. Open failures
                    // reach the caller as exceptions, never as false.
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
