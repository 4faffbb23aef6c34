/*
 * Maps raw card data to users in UsersPhysicalAccess, with SQL text run on a new DB instance per
 * call. Lookups go by row ID, by RawDataCode or by UserID. Deletes can clear all rows, one user's
 * rows, only a user's synced rows, or the rows for one RawDataCode. RawDataCode is the only text
 * value escaped by doubling single quotes, and a null code is written as empty. Converter maps
 * each row into UserPhysicalAccess and reads UnSyncCard as a boolean.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoUserPhysicalAccess : IRepositorioUserPhysicalAccess
    {
        #region IRepositorioUserPhysicalAccess Members

        public UserPhysicalAccess Retrieve(int id)
        {
            DB db = new DB();
            return db.Retrieve<UserPhysicalAccess>("Select * From UsersPhysicalAccess Where UserPhysicalAccessID = '" + id.ToString() + "'", Converter);
        }

        
        /// <summary>
        /// Matches RawDataCode exactly; a null argument searches for the empty string.
        /// </summary>
        public UserPhysicalAccess RetrieveByData(string data)
        {
            DB db = new DB();

            return db.Retrieve<UserPhysicalAccess>("Select * From UsersPhysicalAccess Where RawDataCode = '" + (data ?? "").Replace("'", "''") + "'", Converter);
        }
        
        /// <summary>
        /// One user can own several rows, but this method returns a single object.
        /// </summary>
        public UserPhysicalAccess RetrieveByUser(int userId)
        {
            DB db = new DB();

            return db.Retrieve<UserPhysicalAccess>("Select * From UsersPhysicalAccess Where UserID = '" + userId.ToString() + "'", Converter);
        }

        public void Remove()
        {
            DB db = new DB();
            db.Remove("DELETE From  UsersPhysicalAccess");

        }

        public void RemoveByUserId(int userId)
        {
            DB db = new DB();
            db.Remove("DELETE From  UsersPhysicalAccess  Where UserID = '" + userId.ToString() + "'");
        }

        public void RemoveSyncByUserId(int userId)
        {
            DB db = new DB();
            // UnSyncCard is compared with the text False, the same text bool.ToString writes on
            // Insert, so rows marked True survive this delete.
            db.Remove("DELETE From  UsersPhysicalAccess  Where UserID = '" + userId.ToString() + "' and UnSyncCard ='False'");
        }

        public void RemoveByCardNumber(string cardNumber)
        {
            DB db = new DB();
            // Deletes every row with this RawDataCode, whichever user owns it.
            db.Remove("DELETE From UsersPhysicalAccess Where RawDataCode = '" + (cardNumber ?? "").Replace("'", "''") + "'");
        }

        public int Insert(UserPhysicalAccess usersPhysicalAccess)
        {
            DB db = new DB();
            StringBuilder sSql = new StringBuilder();
            sSql.Append("Insert Into UsersPhysicalAccess (RawDataCode, UserID, ReaderTypeID, UnSyncCard) ");
            // UnSyncCard is stored as True or False through bool.ToString; UserPhysicalAccessID is
            // left out of the column list.
            sSql.Append("Values('" + (usersPhysicalAccess.RawDataCode ?? "").Replace("'", "''") + "', '" + usersPhysicalAccess.UserID.ToString() + "', '" + usersPhysicalAccess.ReaderTypeID.ToString() + "', '" + usersPhysicalAccess.UnSyncCard.ToString() + "')");

            try
            {
                return db.Insert(sSql.ToString());
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + err.Message);
            }
        }

        public void Update(UserPhysicalAccess usersPhysicalAccess)
        {
            DB db = new DB();
            StringBuilder sSql = new StringBuilder();
            // Every column is rewritten, UserID included. The row is matched on the
            // UserPhysicalAccessID column, using the object's property spelled
            // UsersPhysicalAccessID.
            sSql.Append("Update UsersPhysicalAccess Set RawDataCode = '" + (usersPhysicalAccess.RawDataCode ?? "").Replace("'", "''") + "' ,UserID = '" + usersPhysicalAccess.UserID.ToString() + "' ,ReaderTypeID = '" + usersPhysicalAccess.ReaderTypeID.ToString() + "' ,UnSyncCard = '" + usersPhysicalAccess.UnSyncCard.ToString() + "' ");
            sSql.Append("Where UserPhysicalAccessID = '" + usersPhysicalAccess.UsersPhysicalAccessID.ToString() + "' ");
            db.Update(sSql.ToString());

        }

        public List<UserPhysicalAccess> RetrieveAll()
        {
            DB db = new DB();
            return db.RetrieveAll<UserPhysicalAccess>("Select * From UsersPhysicalAccess", Converter);
        }

        #endregion

        #region IRepositorio Members

        /// <summary>
        /// Reads the column UserPhysicalAccessID into the property UsersPhysicalAccessID; Update
        /// writes the same pair the other way.
        /// </summary>
        public UserPhysicalAccess Converter(IDataReader reader)
        {
            return new UserPhysicalAccess()
            {
                UsersPhysicalAccessID = Convert.ToInt32(reader["UserPhysicalAccessID"]),
                RawDataCode = Convert.ToString(reader["RawDataCode"]),
                UserID = Convert.ToInt32(reader["UserID"]),
                ReaderTypeID =Convert.ToInt32(reader["ReaderTypeID"]),
                UnSyncCard =  Convert.ToBoolean(reader["UnSyncCard"])
            };
        }

        #endregion
    }
}
