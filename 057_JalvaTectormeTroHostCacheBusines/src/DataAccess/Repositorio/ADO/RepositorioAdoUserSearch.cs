/*
 * Stores UserSearch settings per local domain: a logon, password, base DN and login filter. Reads
 * join each row to its Domains row on LocalDomainID, and Converter builds a UserSearch with a
 * nested Domain from that one result row. String values pass through EscapeSql before they are
 * concatenated into SQL, while integer IDs are concatenated directly. RetrieveByDomainId, Remove
 * and the lookup by logon all key on LocalDomainID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
   public class RepositorioAdoUserSearch : IRepositorioUserSearch
   {


       /// <summary>
       /// Metodo Consultar do objeto 
       /// </summary>
       /// <param name="id"></param>
       public UserSearch Retrieve(int id)
       {

           DB repositorio = new DB();
           // The select list must include every column Converter reads, including
           // UserSearch.LocalDomainID, or the reader lookup fails.
           return repositorio.Retrieve<UserSearch>(@"SELECT   UserSearch.UserSearchID, UserSearch.LocalDomainID, UserSearch.UserSearchLogon, UserSearch.UserSearchPassWord,
                                        UserSearch.UserSearchBaseDN, UserSearch.UserSearchLoginFilter, Domains.DomainID, Domains.Name, 
                         Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.LdapPort, Domains.LdapCheckCertificate, Domains.LdapUseSSL,Domains.UseOpenLDAP, Domains.AddressName
                        FROM  UserSearch INNER JOIN  Domains ON UserSearch.LocalDomainID = Domains.LocalDomainID
                        WHERE  UserSearchID = '" + id.ToString() + "'",this.Converter); 

       }

       /// <summary>
       /// Metodo Inserir do objeto 
       /// </summary>
       /// <param name="UserSearch"></param>
       public int Insert(UserSearch userSearch)
       {
          DB db = new DB();

          StringBuilder sql = new StringBuilder();
          sql.Append("Insert Into UserSearch (LocalDomainID, UserSearchLogon, UserSearchPassWord,UserSearchBaseDN, UserSearchLoginFilter) ");
          // Domain must be set. A null string from EscapeSql concatenates as empty, so it is
          // stored as ''. For example, O'Brien is sent as O''Brien.
          sql.Append("Values('" + userSearch.Domain.LocalDomainID +
                     "', '" + EscapeSql(userSearch.UserSearchLogon) + "', '" + EscapeSql(userSearch.UserSearchPassWord) +
                     "', '" + EscapeSql(userSearch.UserSearchBaseDN) + "', '" + EscapeSql(userSearch.UserSearchLoginFilter) + 
                     "')");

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
       /// <param name="UserSearch"></param>
       public void Update(UserSearch userSearch)
       {
          DB db = new DB();

          StringBuilder sql = new StringBuilder();
          sql.Append("Update UserSearch Set LocalDomainID = '"
                     + userSearch.Domain.LocalDomainID 
                     +"' ,UserSearchLogon = '" + EscapeSql(userSearch.UserSearchLogon) 
                     +"',UserSearchPassWord = '" + EscapeSql(userSearch.UserSearchPassWord) 
                     +"', UserSearchBaseDN = '" + EscapeSql(userSearch.UserSearchBaseDN) 
                     +"',UserSearchLoginFilter = '" + EscapeSql(userSearch.UserSearchLoginFilter)
                     + "'  ");
          // Keyed by UserSearchID, and all five other columns are overwritten in one statement.
          sql.Append("Where UserSearchID = '" + userSearch.UserSearchID + "' ");


          db.Update(sql.ToString());
       }

       /// <summary>
       /// Declared to return object, though the value comes from Retrieve&lt;UserSearch&gt;, so
       /// callers cast the result. The logon is escaped, while the integer domain ID is not.
       /// </summary>
       public object RetrieveByDomainIdAndLogonName(int localDomainID,string userSearchLogon)
       {
           DB repositorio = new DB();
           return repositorio.Retrieve<UserSearch>(@"SELECT  UserSearch.UserSearchID, UserSearch.LocalDomainID, UserSearch.UserSearchLogon, UserSearch.UserSearchPassWord, UserSearch.UserSearchBaseDN, UserSearch.UserSearchLoginFilter, Domains.DomainID, Domains.Name, 
                         Domains.IsLocal, Domains.UseLDAP,Domains.UseOpenLDAP ,Domains.LdapPort, Domains.LdapCheckCertificate, Domains.LdapUseSSL,Domains.UseWinNT, Domains.AddressName
                         FROM UserSearch INNER JOIN  Domains ON UserSearch.LocalDomainID = Domains.LocalDomainID
                         WHERE  UserSearch.LocalDomainID = '" + localDomainID.ToString() + "' And UserSearch.UserSearchLogon = '" + EscapeSql(userSearchLogon) +"'", this.Converter);
       }

       /// <summary>
       /// Metodo ConsultarTodos do objeto 
       /// </summary>
       public List<UserSearch> RetrieveAll()
       {

           DB db = new DB();
           // Has no filter, so it returns one UserSearch per joined row. The inner join drops
           // UserSearch rows whose LocalDomainID has no Domains row.
           return db.RetrieveAll<UserSearch>(@"SELECT   UserSearch.UserSearchID, UserSearch.LocalDomainID, UserSearch.UserSearchLogon, UserSearch.UserSearchPassWord, UserSearch.UserSearchBaseDN, UserSearch.UserSearchLoginFilter, Domains.DomainID, Domains.Name, 
                         Domains.IsLocal, Domains.UseLDAP, Domains.UseOpenLDAP, Domains.LdapPort, Domains.LdapCheckCertificate, Domains.LdapUseSSL,Domains.UseWinNT, Domains.AddressName
                        FROM  UserSearch INNER JOIN  Domains ON UserSearch.LocalDomainID = Domains.LocalDomainID", this.Converter);

       }
       /// <summary>
       /// Metodo ConsultarTodos do objeto 
       /// </summary>
       public UserSearch RetrieveByDomainId(int localDomainId)
       {

           DB db = new DB();
           // Returns a single UserSearch for the local domain even if several rows share that
           // LocalDomainID.
           return db.Retrieve<UserSearch>(@"SELECT  UserSearch.UserSearchID, UserSearch.LocalDomainID, UserSearch.UserSearchLogon, UserSearch.UserSearchPassWord, UserSearch.UserSearchBaseDN, UserSearch.UserSearchLoginFilter, Domains.DomainID, Domains.Name, 
                         Domains.IsLocal, Domains.UseLDAP,Domains.UseOpenLDAP ,Domains.LdapPort, Domains.LdapCheckCertificate, Domains.LdapUseSSL,Domains.UseWinNT, Domains.AddressName
                         FROM UserSearch INNER JOIN  Domains ON UserSearch.LocalDomainID = Domains.LocalDomainID
                         WHERE  UserSearch.LocalDomainID = '" + localDomainId.ToString() + "'", this.Converter);


       }

       /// <summary>
       /// Metodo Excluir do objeto 
       /// </summary>
       public void Remove(int domainId)
       {
          DB db = new DB();
          
          // The value passed as domainId is compared against LocalDomainID.
          db.Remove("DELETE From UserSearch WHERE UserSearch.LocalDomainID = '" + domainId + "'");
       }

       public void RemoveAll()
       {
           DB db = new DB();

           db.Remove("DELETE From UserSearch");
       }

       private static string EscapeSql(string value)
       {
           // Doubles each apostrophe so the value stays inside its quoted literal, turning a'b
           // into a''b. Null stays null.
           return value?.Replace("'", "''");
       }

       #region Retrieve

       /// <summary>
       /// Meotodo para conversão/montagem do objeto UserSearch 
       /// </summary>
       /// <param name="IDataReader"></param>
       public UserSearch Converter(IDataReader reader)
       {
        var userSearch = new UserSearch
           {
               UserSearchID = Convert.ToInt32(reader["UserSearchID"]),
               UserSearchLogon = Convert.ToString(reader["UserSearchLogon"]),
               UserSearchPassWord = Convert.ToString(reader["UserSearchPassWord"]),
               UserSearchBaseDN = Convert.ToString(reader["UserSearchBaseDN"]),
               UserSearchLoginFilter = Convert.ToString(reader["UserSearchLoginFilter"])
               
           };
           // The Domain is built from the joined columns of the same row, with no separate domain
           // query.
           userSearch.Domain = new Domain()
           {
               DomainID = Convert.ToInt32(reader["DomainID"]),
               LocalDomainID = Convert.ToInt32(reader["LocalDomainID"]),
               Name = Convert.ToString(reader["Name"]),
               IsLocal = Convert.ToBoolean(reader["IsLocal"]),
               UseLDAP = Convert.ToBoolean(reader["UseLDAP"]),
               UseOpenLDAP = Convert.ToBoolean(reader["UseOpenLDAP"]),
               UseWinNT = Convert.ToBoolean(reader["UseWinNT"]),
               AddressName = Convert.ToString(reader["AddressName"])
           };
           // NULL LdapPort defaults to 389, the standard LDAP port. NULL certificate-check and SSL
           // flags become false, and the && short-circuit keeps DBNull away from
           // Convert.ToBoolean.
           userSearch.Domain.LdapPort = reader["LdapPort"] != DBNull.Value ? Convert.ToInt32(reader["LdapPort"]) : 389;
           userSearch.Domain.LdapCheckCertificate = reader["LdapCheckCertificate"] != DBNull.Value && Convert.ToBoolean(reader["LdapCheckCertificate"]);
           userSearch.Domain.LdapUseSSL = reader["LdapUseSSL"] != DBNull.Value && Convert.ToBoolean(reader["LdapUseSSL"]);

           return userSearch;
       }
        #endregion
   }
}
