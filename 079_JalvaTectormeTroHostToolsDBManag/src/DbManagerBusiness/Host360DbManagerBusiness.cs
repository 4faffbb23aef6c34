/*
 * Tests whether a SQL Server database can be reached with a given server, database, user and
 * password, using SQL Server authentication. An empty server name is reported in a message box and
 * gives false. Otherwise a connection is opened and closed after a fixed three-second pause;
 * success gives true, while any connection error goes back to the caller as an exception.
 */
using JalvaTec.Core.Globalization;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.DbManagerBusiness
{
    public class Host360DbManagerBusiness : IDbManagerBusiness
    {
        public bool ConfigPassword()
        {
            throw new NotImplementedException();
        }

        public void CreateDataBase()
        {
            throw new NotImplementedException();
        }

        public bool TestConecetion(string dbServer, string dbUser, string dbPass, string dbName)
        {

            // dbServer must not be null, because its Length is read directly.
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
                    System.Threading.Thread.Sleep(3000);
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
