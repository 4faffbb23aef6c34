/*
 * Keeps one PIN string per user in UsersSecurePin, keyed by UserID, with SQL text sent to a new DB
 * instance on every call. PinSecure is the only text value: a null becomes empty and single quotes
 * are doubled before it is written. Converter maps UserID and PinSecure back from a reader row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoUserSecurePin : IRepositorioUserSecurePin
    {
        #region IRepositorioUserSecurePin Members

        public UserSecurePin Retrieve(int id)
        {
            DB db = new DB();
            return db.Retrieve<UserSecurePin>("Select * From UsersSecurePin Where UserID = '" + id.ToString() + "'", Converter);
        }

        public int Insert(UserSecurePin userSecurePin)
        {
            DB db = new DB();
            StringBuilder sSql = new StringBuilder();
            sSql.Append("Insert Into UsersSecurePin (UserID,PinSecure) ");
            // A PinSecure of 12'3 for user 5 gives Values( '5','12''3').
            sSql.Append("Values( '" + userSecurePin.UserID.ToString() + "','" + (userSecurePin.PinSecure ?? "").Replace("'", "''") + "')");

            try
            {
                return db.Insert(sSql.ToString());
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + err.Message);
            }
        }

        public void Update(UserSecurePin userSecurePin)
        {
            DB db = new DB();
            StringBuilder sSql = new StringBuilder();
            // Rows are matched on UserID, so a user without a row keeps having none after Update.
            sSql.Append("Update UsersSecurePin Set PinSecure = '" + (userSecurePin.PinSecure ?? "").Replace("'", "''") + "'");
            sSql.Append("Where UserID = '" + userSecurePin.UserID.ToString() + "' ");

            db.Update(sSql.ToString());
        }

        public void Remove()
        {
            DB db = new DB();
            // Removes the PIN of every user.
            db.Remove("DELETE From UsersSecurePin");
        }

        #endregion

        #region IRepositorio Members

        
        /// <summary>
        /// Convert.ToString turns a DBNull PinSecure into an empty string, while a DBNull UserID
        /// makes Convert.ToInt32 throw.
        /// </summary>
        public UserSecurePin Converter(IDataReader reader)
        {
            return new UserSecurePin()
            {
                UserID = Convert.ToInt32(reader["UserID"]),
                PinSecure = Convert.ToString(reader["PinSecure"])
            };
        }

        #endregion

        public List<UserSecurePin> RetrieveAll() { throw new NotSupportedException(); }
    }
}
