/*
 * Stores UsersDomainsGroups rows, each pairing a UserDomainGroupID with a UserID. Reads go through
 * DB with Converter, which loads the full User for each row through RepositorioAdoUser. Single
 * writes build SQL strings. InsertAll loads a whole list in one SqlCeBulkCopy call against
 * DataManager.ConnectionString. Removal works per user or on the whole table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ErikEJ.SqlCe;

using JalvaTec.Core.DataAccess;

using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
   public class RepositorioAdoUserDomainGroup : IRepositorioUserDomainGroup
   {


       /// <summary>
       /// Metodo Consultar do objeto 
       /// </summary>
       /// <param name="id"></param>
       public UserDomainGroup Retrieve(int id)
       {

           DB repositorio = new DB();
           // Filters on UserID, not UserDomainGroupID, so this returns one object even when
           // several rows match the user. RetrieveAllByUser returns all of them.
           return repositorio.Retrieve<UserDomainGroup>("Select * From UsersDomainsGroups Where UserID = '" + id.ToString() + "'", Converter); 
       }

       /// <summary>
       /// Metodo Inserir do objeto 
       /// </summary>
       /// <param name="UserDomainGroup"></param>
       public int Insert(UserDomainGroup userDomainGroup)
       {
          DB db = new DB();

          StringBuilder sql = new StringBuilder();
          sql.Append("Insert Into UsersDomainsGroups (UserDomainGroupID, UserID) ");
          // UserDomainGroupID is written explicitly with the row, and User must be non-null for
          // its UserID to be read.
          sql.Append("Values('" + userDomainGroup.UserDomainGroupID + "','" + userDomainGroup.User.UserID + "')");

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
       /// <param name="UserDomainGroup"></param>
       public void Update(UserDomainGroup userDomainGroup)
       {
          DB db = new DB();

          StringBuilder sql = new StringBuilder();
          sql.Append("Update UsersDomainsGroups Set UserID = '" + userDomainGroup.User.UserID + "' ");
          // Keyed by UserDomainGroupID, so only the user assigned to an existing group row
          // changes.
          sql.Append("Where UserDomainGroupID = '" + userDomainGroup.UserDomainGroupID + "' ");


          db.Update(sql.ToString());
       }

       public List<UserDomainGroup> RetrieveAll()
       {
           // Throws NotSupportedException on every call.
           throw new NotSupportedException();
       }
       /// <summary>
       /// Metodo ConsultarTodos do objeto 
       /// </summary>
       public List<UserDomainGroup> RetrieveAllByUser(int userId)
       {

           DB db = new DB();
           return db.RetrieveAll<UserDomainGroup>("Select * From UsersDomainsGroups Where UserID = '" + userId.ToString() + "'", this.Converter);

       }

       /// <summary>
       /// Metodo Excluir do objeto 
       /// </summary>
       public void Remove(int userId)
       {
          DB db = new DB();

          // Removes every group row belonging to one user.
          db.Remove("DELETE From UsersDomainsGroups Where UserID = '" + userId.ToString() + "'");
       }

       public void RemoveAll()
       {
           DB db = new DB();

           db.Remove("DELETE From UsersDomainsGroups");
       }

        #region Retrieve

       /// <summary>
       /// Meotodo para conversão/montagem do objeto UserDomainGroup 
       /// </summary>
       /// <param name="IDataReader"></param>
       public UserDomainGroup Converter(IDataReader reader)
       {
         var userDomainGroup = new UserDomainGroup
           {
               UserDomainGroupID = Convert.ToInt32(reader["UserDomainGroupID"])
           };
         // Each converted row causes a separate user lookup, so reading N rows costs N extra
         // queries.
         var userID = Convert.ToInt32(reader["UserID"]);
         RepositorioAdoUser adoUser = new RepositorioAdoUser();
         userDomainGroup.User = adoUser.Retrieve(userID);

         return userDomainGroup;
       }

       /// <summary>
       /// Method for inserting data to database using bulk insert.
       /// </summary>
       public void InsertAll(List<UserDomainGroup> userDomainGroups)
       {
            // The DataTable lists UserID before UserDomainGroupID, the reverse of the column order
            // in Insert.
            var dtUserDomainGroup = new DataTable();
            dtUserDomainGroup.Columns.Add(new DataColumn("UserID", typeof(int)));
            dtUserDomainGroup.Columns.Add(new DataColumn("UserDomainGroupID", typeof(int)));

           foreach (var userDomainGroup in userDomainGroups)
           {
               var row = dtUserDomainGroup.NewRow();

               row["UserID"] = userDomainGroup.User.UserID;
               row["UserDomainGroupID"] = userDomainGroup.UserDomainGroupID;

               // An empty list produces an empty table, and that empty table is still handed to
               // the bulk copy.
               dtUserDomainGroup.Rows.Add(row);
           }

           // Writes straight to UsersDomainsGroups through SqlCeBulkCopy rather than through DB,
           // so no per-row SQL text is built.
           new SqlCeBulkCopy(DataManager.ConnectionString)
           {
               DestinationTableName = "UsersDomainsGroups"
           }.WriteToServer(dtUserDomainGroup);
       }
        #endregion
   }
}
