/*
 * Changes the password of the local tormeTroHostCache.sdf SQL Server Compact database and tests
 * SQL Server connections. ConfigPassword finds the file under the registry install path, reads the
 * stored encrypted password and asks the user through FormLogin. It then proves the old password
 * by compacting the file with it, compacts again under a new password from FormConfigPassword, and
 * writes that password, encrypted, to two registry values. TestConecetion opens and closes a SQL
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
    public class HostCacheDbManagerBusiness : IDbManagerBusiness
    {
        public bool ConfigPassword()
        {
            // A missing PathInstall value yields a relative file name, "\tormeTroHostCache.sdf".
            string currentPath = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", "")?.ToString() + "\\tormeTroHostCache.sdf";
            if (!File.Exists(currentPath))
                throw new Exception();

            // AccountsCacheConnectString is expected to hold an encrypted password; if it instead
            // contains the text Password, the value from AccountsCacheConnect is used.
            string cachePassword = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnectString", ""));

            if (cachePassword.Contains("Password"))
            {
                cachePassword = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnect", ""));
                if (string.IsNullOrEmpty(cachePassword))
                {
                    cachePassword = Cryptography.Encrypt(cachePassword);
                }
            }

            // FormLogin receives the encrypted value and the Cache database type. Any result other
            // than OK ends with false and leaves both the file and the registry unchanged.
            FormLogin formLogin = new FormLogin(cachePassword, (int)DataBaseType.Cache);

            if (formLogin.ShowDialog() == DialogResult.OK)
            {
                SqlCeEngine engine = new SqlCeEngine(string.Format("Data Source={0};Password={1}", currentPath, Cryptography.Decrypt(cachePassword)));
                try
                {
                    // Compacting in place with the current password fails when that password does
                    // not open the file, so this step also serves as the check that the stored
                    // password is right.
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
                    // An empty Data Source compacts the same file in place, and the Password key
                    // sets the new password. This call sits outside the try, so if it throws, the
                    // registry writes below are skipped and the registry still holds the password
                    // that matches the file.
                    engine.Compact("Data Source=; Password =" + formConfigPassword.Pass);

                    // Both values get the same encrypted password, so whichever one the next run
                    // reads at the top of this method matches the file.
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnectString", Cryptography.Encrypt(formConfigPassword.Pass));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnect", Cryptography.Encrypt(formConfigPassword.Pass));

                    MessageBox.Show(ResourceHelper.GetString("PasswordSuccessfullyChanged"),
                                    ResourceHelper.GetString("Sucess"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);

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
