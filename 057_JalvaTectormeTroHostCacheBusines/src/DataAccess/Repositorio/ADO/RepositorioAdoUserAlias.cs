/*
 * Reads and writes the UsersAliases table, where each row links an alias user ID to a main user
 * ID. Retrieve joins an alias row to Users and, through Converter, builds a UserAlias whose
 * UserMain holds the main user's columns and a Domain fetched by a second repository. Insert,
 * Update and both Remove methods build SQL text and run it on a new DB instance per call. The two
 * model queries run a four-table join through DataBaseHelper, hand the open reader to
 * ConverterAllUserAliasModels to group alias rows under their main user, and close the reader in
 * finally.
 */
using ErikEJ.SqlCe;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using JalvaTec.Core.DataAccess;

using JalvaTec.tormeTro.Host.Cache.Business.AliasModels;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoUserAlias : IRepositorioUserAlias
    {        
        /// <summary>
        /// Metodo Consultar do objeto 
        /// </summary>
        /// <param name="id"></param>
        public UserAlias Retrieve(int id)
        {
            DB repositorio = new DB();
          // The join returns the main user's columns for the alias whose UserID equals id, so the
          // alias's own UserID is set from id after conversion.
          UserAlias userAlias = repositorio.Retrieve<UserAlias>("SELECT Users.UserID, Users.UserId, Users.DomainID, Users.LogonName, Users.AccountID, \r\n                 Users.HasAliases, Users.FullName, Users.PinID,  Users.Email, Users.UnlimitedQuota\r\n                FROM UsersAliases INNER JOIN Users ON Users.UserID = UsersAliases.UserMainID AND UsersAliases.UserID ='" + id.ToString() + "'", this.Converter);
          // A null result is passed back unchanged, so callers get null when the join finds no
          // row.
          if (userAlias != null) userAlias.UserID = id;
          return userAlias;
        }

        /// <summary>
        /// Metodo Inserir do objeto 
        /// </summary>
        /// <param name="UserAlias"></param>
        public int Insert(UserAlias userAlias)
        {
           DB db = new DB();

           StringBuilder sql = new StringBuilder();
           sql.Append("Insert Into UsersAliases (UserID, UserMainID) ");
           // UserMain must be set, or reading its UserID throws a NullReferenceException before
           // any SQL runs.
           sql.Append("Values('" + userAlias.UserID + "', '" + userAlias.UserMain.UserID + "')");

            try
            {
                // Any failure is rethrown as a plain Exception carrying only the inner message, so
                // the original exception type and stack trace do not reach the caller.
                return db.Insert(sql.ToString());
            }
            catch (Exception e)
            {
               throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + e.Message);
            }
        }

        /// <summary>
        /// Metodo Atualizar do objeto 
        /// </summary>
        /// <param name="UserAlias"></param>
        public void Update(UserAlias userAlias)
        {
            DB db = new DB();
            
            StringBuilder sql = new StringBuilder();
            // When UserMain is null the null-conditional gives null, and concatenation turns it
            // into an empty string, so the statement sets UserMainID = ''.
            sql.Append("Update UsersAliases Set UserMainID = '" + userAlias.UserMain?.UserID + "'" );
            sql.Append("Where UserID = '" + userAlias.UserID + "' ");

            db.Update(sql.ToString());
        }

        /// <summary>
        /// Returns one UserAliasModel per distinct main user, each holding every alias joined to
        /// it. An empty table gives an empty list.
        /// </summary>
        public List<UserAliasModel> RetrieveAllUserAliasModels()
        {
            const string sql = @"SELECT [MainUsers].[LogonName] AS [MainUserLogonName],
                                        	  [MainDomains].[Name] AS [MainUserDomainName],
                                        	  [UsersAliases].[UserMainID] AS [MainUserID],
                                        	  [AliasUsers].[LogonName] AS [AliasUserLogonName],
                                        	  [AliasDomains].[Name] AS [AliasUserDomainName],
                                        	  [UsersAliases].[UserID] AS [AliasUserID] 
                                       FROM [UsersAliases]
                                       INNER JOIN [Users] AS [MainUsers] ON [UsersAliases].[UserMainID] = [MainUsers].[UserID]
                                       INNER JOIN [Users] AS [AliasUsers] ON [UsersAliases].[UserID] = [AliasUsers].[UserID]
                                       INNER JOIN [Domains] AS [MainDomains] ON [MainDomains].[DomainID] = [MainUsers].[DomainID]
                                       INNER JOIN [Domains] AS [AliasDomains] ON [AliasDomains].[DomainID] = [AliasUsers].[DomainID]
                                       ORDER BY [MainUserID]";
            // Declared outside the try so the finally block can close the reader even when
            // conversion throws.
            IDataReader data = null;
            try
            {
                
                    data = DataBaseHelper.ExecuteReader(DataManager.Instance().GetDataBaseProvider(), CommandType.Text, sql);
                    return this.ConverterAllUserAliasModels(data);                               
            }
            catch (Exception e)
            {
                // The error is written to the Windows event log before it is rethrown, so the
                // inner message is recorded even if the caller discards the exception.
                EventLog.WriteEntry("JalvaTec tormeTro Host", e.Message, EventLogEntryType.Error);
                throw new Exception("Erro ao buscar UserAliasModels  no banco de dados. Descrição: " + e.Message);
            }
            finally
            {
                if (data != null) data.Close();
            }
        }

        /// <summary>
        /// Runs the same join as RetrieveAllUserAliasModels but keeps only one main user and has no
        /// ORDER BY.
        /// </summary>
        public UserAliasModel RetrieveUserAliasModel(int userMainID)
        {
            string sql = @"SELECT [MainUsers].[LogonName] AS [MainUserLogonName],
                                        	  [MainDomains].[Name] AS [MainUserDomainName],
                                        	  [UsersAliases].[UserMainID] AS [MainUserID],
                                        	  [AliasUsers].[LogonName] AS [AliasUserLogonName],
                                        	  [AliasDomains].[Name] AS [AliasUserDomainName],
                                        	  [UsersAliases].[UserID] AS [AliasUserID] 
                                       FROM [UsersAliases]
                                       INNER JOIN [Users] AS [MainUsers] ON [UsersAliases].[UserMainID] = [MainUsers].[UserID]
                                       INNER JOIN [Users] AS [AliasUsers] ON [UsersAliases].[UserID] = [AliasUsers].[UserID]
                                       INNER JOIN [Domains] AS [MainDomains] ON [MainDomains].[DomainID] = [MainUsers].[DomainID]
                                       INNER JOIN [Domains] AS [AliasDomains] ON [AliasDomains].[DomainID] = [AliasUsers].[DomainID]
                                       WHERE [UsersAliases].[UserMainID] = " + userMainID;
            IDataReader data = null;
            try
            {
                data = DataBaseHelper.ExecuteReader(DataManager.Instance().GetDataBaseProvider(), CommandType.Text, sql);
                var userAliasModels = this.ConverterAllUserAliasModels(data);
                // Every row shares the same main user, so grouping yields at most one model. For
                // example, main user 7 with aliases 8 and 9 gives two rows and one model with two
                // aliases. No rows gives null.
                return userAliasModels.Count > 0 ? userAliasModels[0] : null;
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", e.Message, EventLogEntryType.Error);
                throw new Exception("Erro ao buscar UserAliasModel através do userMainID no banco de dados. Descrição: " + e.Message);
            }
            finally
            {
                if (data != null) data.Close();
            }
        }
        /// <summary>
        /// Deletes every alias link whose main user is userMainId. Only UsersAliases is touched, so
        /// the Users rows stay.
        /// </summary>
        public void RemoveByUserMainId(int userMainId)
        {
            DB db = new DB();

            db.Remove("DELETE From UsersAliases Where UserMainID = '" + userMainId + "' ");
        }

        /// <summary>
        /// Metodo Excluir do objeto 
        /// </summary>
        public void Remove()
        {
            // With no filter, this clears the whole UsersAliases table.
            DB db = new DB();

            db.Remove("DELETE From UsersAliases");
        }
        /// <summary>
        /// Expects the column set selected by Retrieve. "UserID" and "UserId" both read
        /// Users.UserID from that SELECT, so the alias ID starts out equal to the main user's ID
        /// until Retrieve replaces it.
        /// </summary>
        public UserAlias Converter(IDataReader reader)
        {
            var userAlias = new UserAlias
            {
                UserID = Convert.ToInt32(reader["UserID"])
            };

            userAlias.UserMain = new User();
            userAlias.UserMain.UserID = Convert.ToInt32(reader["UserId"]);
            userAlias.UserMain.LogonName = Convert.ToString(reader["LogonName"]);
            // NULL AccountID is stored as -1, because Convert.ToInt32 on DBNull.Value would throw
            // InvalidCastException.
            if (reader["AccountID"] == DBNull.Value)
            {
                userAlias.UserMain.AccountID = -1;
            }
            else
            {
                userAlias.UserMain.AccountID = Convert.ToInt32(reader["AccountID"]);
            }
            userAlias.UserMain.HasAliases = Convert.ToBoolean(reader["HasAliases"]);
            // Each converted row triggers one more domain lookup through RepositorioAdoDomain.
            userAlias.UserMain.Domain = new RepositorioAdoDomain().Retrieve(Convert.ToInt32(reader["DomainID"]));
            userAlias.UserMain.FullName = Convert.ToString(reader["FullName"]);
            userAlias.UserMain.Email = Convert.ToString(reader["Email"]);
            // The PinID column is read as a string into Pin.
            userAlias.UserMain.Pin = Convert.ToString(reader["PinID"]);
            userAlias.UserMain.UnlimitedQuota = Convert.ToBoolean(reader["UnlimitedQuota"]);

            return userAlias;
        }

        public List<UserAliasModel> ConverterAllUserAliasModels(IDataReader reader)
        {
            List<UserAliasModel> models = new List<UserAliasModel>();

            while (reader.Read())
            {                
                UserModel mainUser = new UserModel();
                mainUser.DomainName = reader["MainUserDomainName"].ToString();
                mainUser.Logon = reader["MainUserLogonName"].ToString();

                // Groups rows by main logon and domain name rather than by MainUserID, using a
                // linear search over the models built so far. Rows (alice, D, bob) and (alice, D,
                // carl) give one model holding bob and carl.
                UserAliasModel userAliasModel = models.Find(u => u.MainUser.Logon.Equals(mainUser.Logon) && u.MainUser.DomainName.Equals(mainUser.DomainName));

                // The first row seen for a main user creates its model. Later rows for that user
                // fall through and only add their alias.
                if(userAliasModel == null)
                {
                    userAliasModel = new UserAliasModel();
                    userAliasModel.MainUser = mainUser;
                    models.Add(userAliasModel);
                }                

                UserModel userAlias = new UserModel();
                userAlias.DomainName = reader["AliasUserDomainName"].ToString();
                userAlias.Logon = reader["AliasUserLogonName"].ToString();

                // Every row adds exactly one alias entry, so repeated rows produce repeated
                // entries.
                userAliasModel.UserAliases.Add(userAlias);
            }

            return models;
        }

        /// <summary>
        /// Throws NotSupportedException on every call.
        /// </summary>
        public List<UserAlias> RetrieveAll()
        {
            throw new NotSupportedException();
        }
    }
}
