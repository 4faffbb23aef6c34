/*
 * Provides create, read, update and delete for UsersPermissionAccounts, whose rows link an
 * AccountID to a UserID and a DomainID. Every query selects all columns and maps them through
 * Converter into a UserPermissionAccount. Lookups filter by user, domain, both, or the value -2.
 * Deletes go by row ID, account, user or the whole table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
   public class RepositorioAdoUsersPermissionAccounts : IRepositorioUsersPermissionAccounts
   {


       /// <summary>
       /// Metodo Consultar do objeto 
       /// </summary>
       /// <param name="id"></param>
       public UserPermissionAccount Retrieve(int id)
       {

           DB repositorio = new DB();
           // Keyed on the row's own UsersPermissionAccountsID.
           return repositorio.Retrieve<UserPermissionAccount>("Select * From UsersPermissionAccounts  Where UsersPermissionAccountsID = '" + id.ToString() + "'",this.Converter); 
       }

       /// <summary>
       /// Metodo Inserir do objeto 
       /// </summary>
       /// <param name="UserPermissionAccount"></param>
       public int Insert(UserPermissionAccount permissionAccount)
       {
          DB db = new DB();

          StringBuilder sql = new StringBuilder();
          sql.Append("Insert Into UsersPermissionAccounts (AccountID, UserID, DomainID) ");
          // UsersPermissionAccountsID is not written here. The method returns whatever db.Insert
          // returns.
          sql.Append("Values('" + permissionAccount.AccountID + "', '" + permissionAccount.UserID + "','" +  permissionAccount.DomainID +"')");

           try
           {
               return db.Insert(sql.ToString());
           }
           catch (Exception e)
           {
               throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " +  e.Message);
           }
        }

       /// <summary>
       /// Metodo Atualizar do objeto 
       /// </summary>
       /// <param name="UserPermissionAccount"></param>
       public void Update(UserPermissionAccount permissionAccount)
       {
          DB db = new DB();

          StringBuilder sql = new StringBuilder();
          // Overwrites all three link columns of the row identified by UsersPermissionAccountsID.
          sql.Append("Update UsersPermissionAccounts Set AccountID = '" + permissionAccount.AccountID + "' ,UserID = '" + permissionAccount.UserID + "' ,DomainID = '" + permissionAccount.DomainID + "' ");
          sql.Append("Where UsersPermissionAccountsID = '" + permissionAccount.UsersPermissionAccountsID + "' ");


          db.Update(sql.ToString());
       }

       /// <summary>
       /// Metodo ConsultarTodos do objeto 
       /// </summary>
       public List<UserPermissionAccount> RetrieveAll()
       {

           DB db = new DB();
           return db.RetrieveAll<UserPermissionAccount>("Select * From UsersPermissionAccounts",Converter);

       }
       /// <summary>
       /// Metodo ConsultarTodos do objeto 
       /// </summary>
       public List<UserPermissionAccount> RetrieveByUserId(int userId)
       {

           DB db = new DB();
           // Returns every permission row for the user across all domains and accounts.
           return db.RetrieveAll<UserPermissionAccount>("Select * From UsersPermissionAccounts  Where UserID = '" + userId + "'", this.Converter);

       }
       /// <summary>
       /// Metodo ConsultarTodos do objeto 
       /// </summary>
       public List<UserPermissionAccount> RetrieveByDomainId(int domainId)
       {

           DB db = new DB();
           // Returns every permission row for the domain, including rows whose UserID is -2.
           return db.RetrieveAll<UserPermissionAccount>("Select * From UsersPermissionAccounts  Where DomainID = '" + domainId + "'", this.Converter);

       }
       /// <summary>
       /// Metodo ConsultarTodos do objeto 
       /// </summary>
       public List<UserPermissionAccount> RetrieveByUserIdAndDomaindId(int userId,int domainId)
       {

           DB db = new DB();
            // Requires both the domain and the user to match, so rows with UserID -2 are not
            // included unless userId is -2.
            return db.RetrieveAll<UserPermissionAccount>("Select * From UsersPermissionAccounts  Where DomainID = '" + domainId + "' AND UserID = '" + userId + "'", this.Converter);

       }

       public List<UserPermissionAccount> RetrieveAllowedToAll()
       {

           DB db = new DB();
           // Matches only rows where both DomainID and UserID equal -2.
           return db.RetrieveAll<UserPermissionAccount>("Select * From UsersPermissionAccounts Where DomainID = '-2' AND UserID = '-2'", this.Converter);

       }


        public List<UserPermissionAccount> RetrieveAllowedToDomain(int domainId)
        {

            DB db = new DB();
            // Matches rows for the given domain whose UserID is -2, and leaves out rows tied to a
            // specific user.
            return db.RetrieveAll<UserPermissionAccount>("Select * From UsersPermissionAccounts  Where DomainID = '" + domainId + "' AND UserID = '-2'", this.Converter);

        }
        /// <summary>
        /// Looks up one row by user, domain and account together, returning a single object.
        /// </summary>
        public UserPermissionAccount Retrieve(int userId, int domainId, int accountId)
        {
            DB db = new DB();
            return db.Retrieve<UserPermissionAccount>("Select * From UsersPermissionAccounts  Where  DomainID = '" + domainId + "' AND UserID = '" + userId + "' AND AccountID ='" + accountId + "'", this.Converter);
        }
        #region Delete
        public void RemoveAll()
        {
            DB db = new DB();
            db.Remove("DELETE  From UsersPermissionAccounts");
        }
        /// <summary>
        /// The parameter is named userId, but its value is matched against AccountID.
        /// </summary>
        public void RemoveByAccountId(int userId)
        {
            DB db = new DB();
            db.Remove("DELETE  From UsersPermissionAccounts where AccountID = '" + userId + "'");
        }
        public void RemoveByUserId(int userId)
        {
            DB db = new DB();
            db.Remove("DELETE  From UsersPermissionAccounts where UserID = '" + userId + "'");
        }
        public void RemoveByUsersPermissionAccountsId(int usersPermissionAccountsId)
        {
            DB db = new DB();
            db.Remove("DELETE  From UsersPermissionAccounts where UsersPermissionAccountsID = '" + usersPermissionAccountsId + "'");
        }
        #endregion

        /// <summary>
        /// All four columns must be non-null, since Convert.ToInt32 on DBNull.Value throws
        /// InvalidCastException.
        /// </summary>
        public UserPermissionAccount Converter(IDataReader reader)
        {
            return new UserPermissionAccount
            {
                UsersPermissionAccountsID = Convert.ToInt32(reader["UsersPermissionAccountsID"]),
                AccountID = Convert.ToInt32(reader["AccountID"]),
                UserID = Convert.ToInt32(reader["UserID"]),
                DomainID = Convert.ToInt32(reader["DomainID"])                
            };
        }
    }
}
