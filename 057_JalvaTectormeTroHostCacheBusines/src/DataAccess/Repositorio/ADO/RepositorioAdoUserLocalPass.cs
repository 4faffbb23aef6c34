/*
 * Keeps one password string per user in UsersLocalPass, keyed by UserID. Insert and Update build
 * SQL text in which a null password becomes an empty string and single quotes are doubled, then
 * hand it to a new DB instance. Retrieve reads the row for a UserID back through Converter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using System.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoUserLocalPass : IRepositorioUserLocalPass
    {
        #region IRepositorioUserLocalPass Members

        public UserLocalPass Retrieve(int id)
        {
            DB db = new DB();
           return db.Retrieve<UserLocalPass>("Select * From UsersLocalPass Where UserID = '" + id.ToString() + "'", Converter);
        }

        public int Insert(UserLocalPass userLocalPass)
        {
            DB db = new DB();
            StringBuilder sSql = new StringBuilder();
            sSql.Append("Insert Into UsersLocalPass (UserID, UserPassword) ");
            // A password of p'w for user 4 gives Values( '4','p''w'); a null password is stored as
            // ''.
            sSql.Append("Values( '" + userLocalPass.UserID.ToString() + "','" + (userLocalPass.UserPassword ?? "").Replace("'", "''") + "')");

            try
            {
                return db.Insert(sSql.ToString());
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + err.Message);
            }
        }

        public void Update(UserLocalPass userLocalPass)
        {
            DB db = new DB();
            StringBuilder sSql = new StringBuilder();
            // Only the password changes. Rows are matched on UserID, so under SQL rules nothing is
            // updated for a user who has no row yet; Insert creates that row.
            sSql.Append("Update UsersLocalPass Set UserPassword = '" + (userLocalPass.UserPassword ?? "").Replace("'", "''") + "'");
            sSql.Append("Where UserID = '" + userLocalPass.UserID.ToString() + "' ");
            db.Update(sSql.ToString());
        }

        public void Remove()
        {
            DB db = new DB();
            // Deletes the stored passwords of all users.
            db.Remove("DELETE  From UsersLocalPass ");
        }

        #endregion

        #region IRepositorio Members

        /// <summary>
        /// Convert.ToString turns a DBNull password into an empty string.
        /// </summary>
        public UserLocalPass Converter(IDataReader reader)
        {
            return new UserLocalPass()
            {
                UserID = Convert.ToInt32(reader["UserID"]),
                UserPassword = Convert.ToString(reader["UserPassword"])
            };
        }

        #endregion

        public List<UserLocalPass> RetrieveAll() { throw new NotSupportedException(); }
    }
}
