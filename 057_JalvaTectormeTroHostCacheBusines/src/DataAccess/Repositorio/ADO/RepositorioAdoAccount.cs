/*
 * Reads and writes Account rows in the Accounts table by building SQL text and running it on a new
 * DB instance per call, so each call starts its own lock-retry count at zero. Text fields have
 * their single quotes doubled before being embedded, and ids go in as quoted numbers. Converter
 * maps a reader row back to an Account and is passed to DB for every read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoAccount : IRepositorioAccount, IRepositorio<Account>
    {
        public Account Retrieve(int id)
        {
            DB banco = new DB();
            // Returns null when no row matches, because DB.Retrieve yields default(T) when the
            // reader has no row.
            return banco.Retrieve("Select * From " + "Accounts" + " Where " + "AccountID" + " = '" + id.ToString() + "'", Converter);
        }

        public int Insert(Account account)
        {
           DB banco = new DB();
           StringBuilder sbQuery = new StringBuilder();

            // The quotes are doubled in local copies, so the caller's Account object keeps its
            // text and a second Insert or Update with it stores the same O'Neil.
            string name = account.Name;
            if(account.Name != null && account.Name.Contains("'"))
            {
                name = account.Name.Replace("'", "''");
            }
            string code = account.Code;
            if (account.Code != null && account.Code.Contains("'"))
            {
                code = account.Code.Replace("'", "''");
            }

            sbQuery.Append("Insert Into " + "Accounts" + " (" + "AccountID" + ", " + "Name" + ", " + "Code" + ") ");

            // AccountID is supplied by the caller, not generated by the table.
            sbQuery.Append("Values('" + account.AccountID.ToString() + "', '" + name + "', '" + code + "')");

            var insertedId = 0;
            try
            {
                // DB.Insert runs SELECT @@IDENTITY after the insert and returns that value, or 0
                // when it is DBNull.
                insertedId = banco.Insert(sbQuery.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
            }
            return insertedId;
        }

        public void RemoveAll()
        {
            DB banco = new DB();

            // No WHERE clause, so every account row is deleted.
            banco.Remove("DELETE From " + "Accounts");
        }

        public void Update(Account account)
        {
            DB banco = new DB();
            StringBuilder sbQuery = new StringBuilder();

            string name = account.Name;
            if (account.Name != null && account.Name.Contains("'"))
            {
                name = account.Name.Replace("'", "''");
            }
            string code = account.Code;
            if (account.Code != null && account.Code.Contains("'"))
            {
                code = account.Code.Replace("'", "''");
            }

            sbQuery.Append("Update " + "Accounts" + " Set " + "Name" + " = '" + name
                                                        + "' ," + "Code" + " = '" + code + "' ");

            // Rows are matched by AccountID, and the id itself is never changed by an update.
            sbQuery.Append("Where " + "AccountID" + " = '" + account.AccountID.ToString() + "' ");

            banco.Update(sbQuery.ToString());
        }

        public List<Account> RetrieveAll()
        {
            DB banco = new DB();
            return banco.RetrieveAll("Select * From " + "Accounts" + " order by Name", Converter);
        }

        public Account RetrieveLast()
        {
            var banco = new DB();
            // top 1 with descending AccountID returns the account with the largest id, or null on
            // an empty table.
            return banco.Retrieve("SELECT top 1 AccountID,Name,Code FROM " + "Accounts" + " Order by " + "AccountID" + " desc", Converter);
        }

        public void RemoveById(int id)
        {
            var banco = new DB();
            banco.Remove("DELETE  From " + "Accounts" + " Where " + "AccountID" + " = '" + id.ToString() + "'");
        }


        #region Converter

        /// <summary>
        /// Convert.ToString turns a NULL Name or Code into an empty string, while a NULL AccountID
        /// makes Convert.ToInt32 throw.
        /// </summary>
        public Account Converter(IDataReader reader)
        {
            return new Account
                       {
                           AccountID = Convert.ToInt32(reader["AccountID"]), 
                           Name = Convert.ToString(reader["Name"]), 
                           Code = Convert.ToString(reader["Code"])
                       };
        }

        #endregion

    }
}
