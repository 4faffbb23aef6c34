/*
 * Reads and writes rows of the Users table in a SQL Server Compact database, joined with Domains
 * and, for some lookups, with card, PIN, local-password and quota tables. Each query is built as
 * SQL text with values spliced into quoted literals, with single quotes doubled either inline or
 * through Escape, and passed with a row mapper to a new DB instance per call. Converter turns a
 * row into a User with a nested Domain, then calls the quota and alias repositories for that user,
 * so one list query can lead to further lookups per user. ConverterAll reads the quota from
 * columns already in the row. Bulk loads skip DB and write DataTables through SqlCeBulkCopy, and
 * an AccountID of -1 in a User stands for a NULL column both when reading and when writing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using ErikEJ.SqlCe;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    /// <summary>
    /// Implements IRepositorioUser with no fields: each method builds its own SQL and DB instance,
    /// so nothing carries over from one call to the next.
    /// </summary>
    public class RepositorioAdoUser : IRepositorioUser
    {
        /// <summary>
        /// Looks up one user by primary key; the int is written as a quoted literal, which needs no
        /// escaping because its text holds only digits and an optional minus sign.
        /// </summary>
        public User Retrieve(int id)
        {
            // Expressão que será montada na query de retorno
            string expressao = "SELECT  Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName,\r\n                Users.UserID,Users.DomainID AS DomainId, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID,\r\n                Users.Email, Users.UnlimitedQuota FROM Users INNER JOIN Domains ON Domains.DomainID = Users.DomainID WHERE (Users.UserID = '" + id.ToString() + "')";

            DB db = new DB();

            // Converter is the right mapper here because this query selects no ReleaseStorageQuota
            // columns; Converter fetches the quota itself through a separate repository call.
            return db.Retrieve<User>(expressao, this.Converter);
        }

        /// <summary>
        /// The LEFT OUTER JOIN keeps users that have no ReleaseStorageQuota row; for them the quota
        /// columns come back as DBNull, which ConverterAll detects through ReleaserStorageQuotaID.
        /// </summary>
        public List<User> RetrieveAll()
        {
            // Expressão que será montada na query de retorno
            string expressao = "SELECT        Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UserID, \r\n                         Users.DomainID AS DomainId, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email, Users.UnlimitedQuota, \r\n                         ReleaseStorageQuota.QuotaAllowed, ReleaseStorageQuota.Enable,ReleaseStorageQuota.ReleaserStorageQuotaID\r\nFROM            Users INNER JOIN\r\n                         Domains ON Domains.DomainID = Users.DomainID LEFT OUTER JOIN\r\n                         ReleaseStorageQuota ON Users.UserID = ReleaseStorageQuota.UserID";

            DB db = new DB();



            // ConverterAll is paired with this query because only this query selects QuotaAllowed,
            // Enable and ReleaserStorageQuotaID; Converter would ignore them and run its own quota
            // lookup per user.
            return db.RetrieveAll<User>(expressao, this.ConverterAll);
        }

        /// <summary>
        /// Matches on LogonName across all domains. Quotes are doubled before splicing, so O'Neil
        /// becomes O''Neil and the literal stays closed; a null name concatenates as an empty
        /// string, so the query compares LogonName with ''.
        /// </summary>
        public User RetrieveByLogonName(string logonName)
        {
            string logon = logonName;
            //Validação do nome
            if (logonName != null && logonName.Contains("'"))
            {
                logon = logonName.Replace("'", "''");
            }
            // Expressão que será montada na query de retorno
            string expressao = "SELECT  Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UserID, \r\n                         Users.DomainID AS DomainId, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email, Users.UnlimitedQuota FROM Users INNER JOIN\r\n                         Domains ON Domains.DomainID = Users.DomainID WHERE  (Users.LogonName = '" + logon + "')";

            DB db = new DB();

            // The query has no ORDER BY, so if several domains hold the same logon name,
            // db.Retrieve decides which matching row becomes the result.
            return db.Retrieve<User>(expressao, this.Converter);
        }

        /// <summary>
        /// Uses the same quote doubling as the logon lookups; the comparison is a plain equality on
        /// Users.Email with no trimming or wildcard.
        /// </summary>
        public User RetrieveByEmail(string Email)
        {
            string email = Email;
            //Validação do email
            if (email != null && email.Contains("'"))
            {
                email = email.Replace("'", "''");
            }
            // Expressão que será montada na query de retorno
            string expressao = "SELECT  Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UserID, \r\n                         Users.DomainID AS DomainId, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email, Users.UnlimitedQuota FROM Users INNER JOIN\r\n                         Domains ON Domains.DomainID = Users.DomainID WHERE  (Users.Email = '" + email + "')";

            DB db = new DB();

            return db.Retrieve<User>(expressao, this.Converter);
        }

        /// <summary>
        /// Produces the same SQL as RetrieveByLogonName(string): the filter is on LogonName only,
        /// with no condition on Domains.IsLocal or on any local-password table.
        /// </summary>
        public User RetrieveByLocalLogonName(string localLogonName)
        {
            string logon = localLogonName;
            //Validação do nome
            if (localLogonName != null && localLogonName.Contains("'"))
            {
                logon = localLogonName.Replace("'", "''");
            }

            // Expressão que será montada na query de retorno
            string expressao = "SELECT  Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UserID, \r\n                         Users.DomainID AS DomainId, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email, Users.UnlimitedQuota FROM Users INNER JOIN\r\n                         Domains ON Domains.DomainID = Users.DomainID WHERE  (Users.LogonName = '" + logon + "')";

            DB db = new DB();

            return db.Retrieve<User>(expressao, this.Converter);
        }

        /// <summary>
        /// A row is returned only when the domain name, the logon name and
        /// UsersLocalPass.UserPassword all match. Because UsersLocalPass is joined with INNER JOIN,
        /// a user without a local-password row can never match. The password is compared with the
        /// stored column exactly as passed in, with only its quotes doubled.
        /// </summary>
        public User RetrieveByUserCredential(string logon, string password, string domainName)
        {
            string login = logon;
            //Validação do nome
            if (logon != null && logon.Contains("'"))
            {
                login = logon.Replace("'", "''");
            }

            // The domain name gets the same quote doubling as the logon; the password is escaped
            // inside the query text by Escape, which does the same replacement.
            string domain = domainName;
            //Validação do domain name
            if (domainName != null && domainName.Contains("'"))
            {
                domain = domainName.Replace("'", "''");
            }

            // Expressão que será montada na query de retorno
            string expressao = "SELECT Users.UserID, Users.DomainID AS DomainId, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, \r\n                         Users.PinID, Users.Email,  Users.UnlimitedQuota, Domains.DomainID, \r\n                         Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName\r\n                        FROM Users INNER JOIN\r\n                         Domains ON Users.DomainID = Domains.DomainID INNER JOIN\r\n                         UsersLocalPass ON Users.UserID = UsersLocalPass.UserID\r\n                         WHERE (Domains.Name = '" + domain + "') AND (Users.LogonName = '" + login + "') AND (UsersLocalPass.UserPassword = '" + Escape(password) + "')";


            DB db = new DB();

            return db.Retrieve<User>(expressao, this.Converter);
        }

        /// <summary>
        /// Both factors must belong to the same user: the card's raw data in UsersPhysicalAccess
        /// and the secure PIN in UsersSecurePin, each joined to Users on UserID.
        /// </summary>
        public User RetrieveBySecureCard(string secureCard, string securePin)
        {
            // Expressão que será montada na query de retorno
            string expressao = "SELECT        Domains.IsLocal, Domains.Name, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UserID, Users.UnlimitedQuota, Users.DomainID, Users.LogonName, \r\n                         Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email, Domains.DomainID AS DomainId\r\n                         FROM Users INNER JOIN\r\n                         UsersPhysicalAccess ON Users.UserID = UsersPhysicalAccess.UserID INNER JOIN\r\n                         UsersSecurePin ON Users.UserID = UsersSecurePin.UserID INNER JOIN\r\n                         Domains ON Users.DomainID = Domains.DomainID\r\n                         WHERE (UsersPhysicalAccess.RawDataCode = '" + Escape(secureCard) + "') AND (UsersSecurePin.PinSecure = '" + Escape(securePin) + "')";

            // Here Users.DomainID is selected without an alias and Domains.DomainID is aliased as
            // DomainId. The join condition makes the two equal, so Converter's DomainID read gives
            // the same id whichever column it resolves to.
            DB db = new DB();

            return db.Retrieve<User>(expressao, this.Converter);
        }

        /// <summary>
        /// Unlike RetrieveByLogonName(string, string), this keys on the numeric domain id, written
        /// as a quoted literal like the other ids; the logon goes through Escape.
        /// </summary>
        public User RetrieveByUserLogonAndDomainId(string logon, int domainId)
        {
            // Expressão que será montada na query de retorno
            string expressao =
                "SELECT  Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UnlimitedQuota, Users.UserID, \r\n                         Users.DomainID AS DomainId, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email FROM Users INNER JOIN\r\n                         Domains ON Domains.DomainID = Users.DomainID WHERE (Users.LogonName = '" + Escape(logon) + "' and Domains.DomainID = '" + domainId.ToString() + "')";

            DB db = new DB();

            return db.Retrieve<User>(expressao, this.Converter);
        }

        /// <summary>
        /// Card-only lookup: matches UsersPhysicalAccess.RawDataCode with no PIN check, and the
        /// inner join leaves out users who have no physical-access row.
        /// </summary>
        public User RetrieveByPhysicalAccess(string card)
        {
            // Expressão que será montada na query de retorno
            string expressao = "SELECT        Domains.IsLocal, Domains.Name, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UserID, Users.UnlimitedQuota, Users.DomainID, Users.LogonName, \r\n                         Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email, Domains.DomainID AS DomainId\r\n                         FROM  Users INNER JOIN\r\n                         UsersPhysicalAccess ON Users.UserID = UsersPhysicalAccess.UserID INNER JOIN\r\n                         Domains ON Users.DomainID = Domains.DomainID\r\n                         WHERE (UsersPhysicalAccess.RawDataCode = '" + Escape(card) + "')";

            DB db = new DB();

            return db.Retrieve<User>(expressao, this.Converter);
        }
        /// <summary>
        /// Requires both Users.PinID and UsersSecurePin.PinSecure to match; the inner join leaves
        /// out any user with no UsersSecurePin row.
        /// </summary>
        public User RetrieveBySecurePin(string PIN, string SecurePIN)
        {
            // Expressão que será montada na query de retorno
            string expressao = "SELECT Domains.IsLocal, Domains.Name, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UserID,  Users.UnlimitedQuota,Users.DomainID, Users.LogonName, \r\n                         Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email, Domains.DomainID AS DomainId\r\n                         FROM Users INNER JOIN\r\n                         Domains ON Users.DomainID = Domains.DomainID INNER JOIN\r\n                         UsersSecurePin ON Users.UserID = UsersSecurePin.UserID\r\n                         WHERE (Users.PinID = '" + Escape(PIN) + "') AND (UsersSecurePin.PinSecure = '" + Escape(SecurePIN) + "')";

            DB db = new DB();

            return db.Retrieve<User>(expressao, this.Converter);

        }
        /// <summary>
        /// Matches Users.PinID alone. With no UsersSecurePin join, a user can be found whether or
        /// not a secure PIN is stored for them.
        /// </summary>
        public User RetrieveByPin(string PIN)
        {
            // Expressão que será montada na query de retorno
            string expressao = "SELECT Domains.IsLocal, Domains.Name, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UserID, Users.UnlimitedQuota, Users.DomainID, Users.LogonName, \r\n                         Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email, Domains.DomainID AS DomainId\r\n                         FROM Users INNER JOIN\r\n                         Domains ON Users.DomainID = Domains.DomainID\r\n                         WHERE (Users.PinID = '" + Escape(PIN) + "')";

            DB db = new DB();

            return db.Retrieve<User>(expressao, this.Converter);

        }

        /// <summary>
        /// Narrows the logon lookup to one domain by name, and both inputs get quote doubling; for
        /// example, logon d'Arc in domain CORP becomes LogonName = 'd''Arc' and Domains.Name =
        /// 'CORP'.
        /// </summary>
        public User RetrieveByLogonName(string logonName, string domainName)
        {
            var logon = logonName;
            //Validação do nome
            if (logonName != null && logonName.Contains("'"))
            {
                logon = logonName.Replace("'", "''");
            }

            var domain = domainName;
            //Validação do domain name
            if (domainName != null && domainName.Contains("'"))
            {
                domain = domainName.Replace("'", "''");
            }

            // Expressão que será montada na query de retorno
            string expressao = "SELECT  Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UnlimitedQuota, Users.UserID, \r\n                         Users.DomainID AS DomainId, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email FROM Users INNER JOIN\r\n                         Domains ON Domains.DomainID = Users.DomainID WHERE (Users.LogonName = '" + logon + "' and Domains.Name = '" + domain + "')";

            var db = new DB();

            return db.Retrieve<User>(expressao, this.Converter);
        }

        /// <summary>
        /// Returns every user of the named domain. Mapping with Converter means each user also gets
        /// its own quota lookup and, when HasAliases is set, an alias lookup.
        /// </summary>
        public List<User> RetrieveByDomainName(string domainName)
        {
            var domain = domainName;
            //Validação do domain name
            if (domainName != null && domainName.Contains("'"))
            {
                domain = domainName.Replace("'", "''");
            }

            // Expressão que será montada na query de retorno
            string expressao = "SELECT Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UnlimitedQuota, Users.DomainID AS DomainId, Users.UserID, \r\n                         Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email\r\n                         FROM Users INNER JOIN\r\n                         Domains ON Users.DomainID = Domains.DomainID\r\n                         WHERE  (Domains.Name = '" + domain + "')";

            var db = new DB();

            return db.RetrieveAll<User>(expressao, this.Converter);

        }

        /// <summary>
        /// Same selection as RetrieveByDomainName but keyed on the numeric id, so no escaping step
        /// is needed.
        /// </summary>
        public List<User> RetrieveByDomainId(int domainId)
        {
            // Expressão que será montada na query de retorno
            string expressao = "SELECT Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UnlimitedQuota, Users.DomainID AS DomainId, Users.UserID, \r\n                         Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email\r\n                         FROM Users INNER JOIN\r\n                         Domains ON Users.DomainID = Domains.DomainID\r\n                         WHERE  (Domains.DomainID = '" + domainId.ToString() + "')";

            DB db = new DB();

            return db.RetrieveAll<User>(expressao, this.Converter);
        }

        /// <summary>
        /// Substring search on FullName or LogonName. Only quotes are doubled, so % and _ in the
        /// filter keep their LIKE wildcard meaning; for example, filter an_ matches both anne and
        /// ana1. A null or empty filter gives LIKE '%%', which matches every row whose FullName or
        /// LogonName is not NULL.
        /// </summary>
        public List<User> RetrieveByFilter(string filter)
        {
            string filt = filter;
            //Validação da string filter                
            if (filter != null && filter.Contains("'"))
            {
                filt = filter.Replace("'", "''");

            }

            // Expressão que será montada na query de retorno
            string expressao = "SELECT Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName, Users.UnlimitedQuota, Users.DomainID AS DomainId, \r\n                         Users.UserID, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email\r\n                          FROM  Users INNER JOIN\r\n                         Domains ON Users.DomainID = Domains.DomainID\r\n                         WHERE  (Users.FullName LIKE '%" + filt + "%') OR (Users.LogonName LIKE '%" + filt + "%')";

            DB db = new DB();

            return db.RetrieveAll<User>(expressao, this.Converter);
        }

        /// <summary>
        /// AND binds tighter than OR, so the WHERE reads (FullName LIKE f AND Name = d) OR
        /// (LogonName LIKE f AND Name = d). That equals (FullName LIKE f OR LogonName LIKE f) AND
        /// Name = d, so a user who matches the filter in another domain is not returned.
        /// </summary>
        public List<User> RetrieveByFilterAndDomainName(string filter, string domainName)
        {
            string filt = filter;
            //Validação da string filter                
            if (filter != null && filter.Contains("'"))
            {
                filt = filter.Replace("'", "''");

            }

            var domain = domainName;
            //Validação do domain name
            if (domainName != null && domainName.Contains("'"))
            {
                domain = domainName.Replace("'", "''");
            }

            // Expressão que será montada na query de retorno
            string expressao = "SELECT   Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName,  Users.UnlimitedQuota,Users.DomainID AS DomainId, \r\n                         Users.UserID, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email\r\n                         FROM  Users INNER JOIN\r\n                         Domains ON Users.DomainID = Domains.DomainID\r\n                          WHERE (Users.FullName LIKE '%" + filt + "%') AND (Domains.Name = '" + domain + "') OR (Users.LogonName LIKE '%" + filt + "%') AND (Domains.Name = '" + domain + "')";


            DB db = new DB();

            return db.RetrieveAll<User>(expressao, this.Converter);
        }

        //a- retorna todos os objetos na Users que não estão na tabela SyncBalancesValues
        public List<User> RetrieveNotHaveBalances()
        {

            // Expressão que será montada na query de retorno
            string expressao = "SELECT   Domains.DomainID, Domains.Name, Domains.IsLocal, Domains.UseLDAP, Domains.UseWinNT, Domains.AddressName,  Users.UnlimitedQuota,Users.DomainID AS DomainId, \r\n                         Users.UserID, Users.LogonName, Users.AccountID, Users.HasAliases, Users.FullName, Users.PinID, Users.Email\r\n                         FROM  Users INNER JOIN\r\n                         Domains ON Users.DomainID = Domains.DomainID\r\n                                WHERE (UserID NOT IN (SELECT UserID FROM SyncBalancesValues))";

            // The NOT IN subquery drops every user that has any SyncBalancesValues row; the
            // remaining users still go through Converter, with its quota and alias lookups.
            DB db = new DB();

            return db.RetrieveAll<User>(expressao, this.Converter);
        }



        /// <summary>
        /// Retorna o último  ID cadastrado
        /// </summary>
        public int RetrieveMaxId()
        {
            DB db = new DB();

            // MAX over an empty Users table yields one NULL row, which ConvertMaxId maps to 0;
            // with ids 3, 7 and 12 stored, the result is 12. The alias Expr1 must match the column
            // name that ConvertMaxId reads.
            return db.Retrieve<int>("SELECT MAX(UserID) AS Expr1 FROM Users ", this.ConvertMaxId);
        }

        /// <summary>
        /// Loads credentials with one bulk write instead of one INSERT per user. The list is not
        /// checked for duplicate UserIDs or for users already in the table.
        /// </summary>
        public void InsertAll(List<UsersCredentials> user)
        {
            var dt = new DataTable();
            // The DataTable columns are named after Users columns; AccountID is absent, so
            // bulk-loaded rows carry no account id.
            dt.Columns.Add(new DataColumn("UserID", typeof(int)));
            dt.Columns.Add(new DataColumn("DomainID", typeof(int)));
            dt.Columns.Add(new DataColumn("LogonName", typeof(string)));
            dt.Columns.Add(new DataColumn("HasAliases", typeof(bool)));
            dt.Columns.Add(new DataColumn("FullName", typeof(string)));
            dt.Columns.Add(new DataColumn("PinID", typeof(string)));
            dt.Columns.Add(new DataColumn("Email", typeof(string)));
            dt.Columns.Add(new DataColumn("UnlimitedQuota", typeof(bool)));

            foreach (var usersCredentials in user)
            {

                var linha = dt.NewRow();
                linha["UserID"] = usersCredentials.UserID;
                linha["DomainID"] = usersCredentials.DomainID;
                linha["LogonName"] = usersCredentials.LogonName;
                // HasAliases and UnlimitedQuota are fixed to false for every row, whatever the
                // credential data holds.
                linha["HasAliases"] = false;
                linha["FullName"] = usersCredentials.FullName;
                linha["PinID"] = usersCredentials.Pin;
                linha["Email"] = usersCredentials.Email;
                linha["UnlimitedQuota"] = false;
                dt.Rows.Add(linha);
            }

            // The bulk copy takes its connection string from DataManager and does not go through a
            // DB instance; disposing it at the end of the using block releases it even if
            // WriteToServer throws.
            using (var bulkCopy = new SqlCeBulkCopy(DataManager.ConnectionString))
            {
                bulkCopy.DestinationTableName = "Users";
                bulkCopy.WriteToServer(dt);
            }

        }

        /// <summary>
        /// Adds placeholder users for balance entries whose UserID is not already in userOnDb.
        /// </summary>
        public void InsertAllbalanceUsers(List<BalancesValues> balancesValueses, List<User> userOnDb)
        {
            var dt = new DataTable();
            dt.Columns.Add(new DataColumn("UserID", typeof(int)));
            dt.Columns.Add(new DataColumn("DomainID", typeof(int)));
            dt.Columns.Add(new DataColumn("LogonName", typeof(string)));
            dt.Columns.Add(new DataColumn("HasAliases", typeof(bool)));
            dt.Columns.Add(new DataColumn("FullName", typeof(string)));
            dt.Columns.Add(new DataColumn("PinID", typeof(string)));
            dt.Columns.Add(new DataColumn("Email", typeof(string)));
            dt.Columns.Add(new DataColumn("UnlimitedQuota", typeof(bool)));

            foreach (var balanceUser in balancesValueses)
            {
                // Find scans userOnDb for each entry, and a matched user is removed from the
                // caller's list. After the call, that list holds only users no balance entry
                // referred to. Because of the removal, a repeated UserID no longer finds its
                // match: entries 5, 5 with user 5 in userOnDb insert one row for id 5.
                var userContainDb = userOnDb.Find(user => user.UserID == balanceUser.UserID);
                if (userContainDb != null)
                {
                    userOnDb.Remove(userContainDb);
                    continue;
                }

                var linha = dt.NewRow();
                linha["UserID"] = balanceUser.UserID;
                linha["DomainID"] = balanceUser.DomainID;
                linha["LogonName"] = balanceUser.LogonName;
                linha["HasAliases"] = false;
                // Balance entries carry no name, PIN or e-mail, so these columns get null, while
                // UnlimitedQuota comes from the entry's UnlimitedQuotas.
                linha["FullName"] = null;
                linha["PinID"] = null;
                linha["Email"] = null;
                linha["UnlimitedQuota"] = balanceUser.UnlimitedQuotas;
                dt.Rows.Add(linha);

            }

            using (var bulkCopy = new SqlCeBulkCopy(DataManager.ConnectionString))
            {
                bulkCopy.DestinationTableName = "Users";
                bulkCopy.WriteToServer(dt);
            }

        }
        /// <summary>
        /// Builds the same rows as the overload above but with no existing-user check: every
        /// balance entry becomes a Users row.
        /// </summary>
        public void InsertAllbalanceUsers(List<BalancesValues> balancesValueses)
        {
            var dt = new DataTable();
            dt.Columns.Add(new DataColumn("UserID", typeof(int)));
            dt.Columns.Add(new DataColumn("DomainID", typeof(int)));
            dt.Columns.Add(new DataColumn("LogonName", typeof(string)));
            dt.Columns.Add(new DataColumn("HasAliases", typeof(bool)));
            dt.Columns.Add(new DataColumn("FullName", typeof(string)));
            dt.Columns.Add(new DataColumn("PinID", typeof(string)));
            dt.Columns.Add(new DataColumn("Email", typeof(string)));
            dt.Columns.Add(new DataColumn("UnlimitedQuota", typeof(bool)));

            foreach (var balanceUser in balancesValueses)
            {

                var linha = dt.NewRow();
                linha["UserID"] = balanceUser.UserID;
                linha["DomainID"] = balanceUser.DomainID;
                linha["LogonName"] = balanceUser.LogonName;
                linha["HasAliases"] = false;
                linha["FullName"] = null;
                linha["PinID"] = null;
                linha["Email"] = null;
                linha["UnlimitedQuota"] = balanceUser.UnlimitedQuotas;
                dt.Rows.Add(linha);

            }

            using (var bulkCopy = new SqlCeBulkCopy(DataManager.ConnectionString))
            {
                bulkCopy.DestinationTableName = "Users";
                bulkCopy.WriteToServer(dt);
            }

        }


        /// <summary>
        /// Finds the row by LogonName and DomainID rather than UserID, so it can also overwrite
        /// UserID; AccountID and LogonName are not changed. user.Domain must be non-null because
        /// its DomainID is read.
        /// </summary>
        public void UpdateByLogonAndDomainId(User user)
        {
            var db = new DB();

            StringBuilder sql = new StringBuilder();

            // bool values concatenate as True or False inside the quotes. Escape passes null
            // through, and a null concatenates as empty text, so a null FullName, Email or Pin is
            // stored as '' rather than NULL.
            sql.Append("Update Users Set UserID = '" + user.UserID + "'," +
                       "PinID = '" + Escape(user.Pin) + "' ," +
                       "HasAliases = '" + (user.HasAliases) + "' ," +
                       "FullName = '" + Escape(user.FullName) + "' ," +
                       "Email = '" + Escape(user.Email) + "' ," +
                       "UnlimitedQuota = '" + user.UnlimitedQuota + "'");
            sql.Append("Where LogonName = '" + Escape(user.LogonName) + "' AND DomainID  = '" + user.Domain.DomainID + "'");

            db.Update(sql.ToString());
        }

        /// <summary>
        /// Converte o retorno no último ID cadastrado
        /// </summary>
        /// <param name="reader"></param>
        public int ConvertMaxId(IDataReader reader)
        {
            // A NULL from MAX on an empty table becomes 0, and any other value is converted to
            // int.
            return reader["Expr1"] == DBNull.Value ? 0 : Convert.ToInt32(reader["Expr1"]);
        }

        /// <summary>
        /// Deletes only from Users; rows in other tables that use the same UserID are not touched
        /// by this statement.
        /// </summary>
        public void RemoveByUserId(int userId)
        {
            DB db = new DB();
            db.Remove("DELETE From Users WHERE (Users.UserID = '" + userId.ToString() + "')");
        }

        /// <summary>
        /// Clears the whole Users table in one statement with no WHERE clause.
        /// </summary>
        public void RemoveAll()
        {
            DB db = new DB();
            db.Remove("DELETE From Users");
        }

        /// <summary>
        /// The AccountID sentinel picks the column list: -1 leaves AccountID out of the INSERT,
        /// while any other value is written. UserID comes from the caller and is not generated
        /// here.
        /// </summary>
        public int Insert(User user)
        {
            DB db = new DB();

            StringBuilder sql = new StringBuilder();

            if (user.AccountID != -1)
            {
                sql.Append("Insert Into Users (UserID,DomainID, LogonName, AccountID, HasAliases, FullName, PinID, Email, UnlimitedQuota )");
                sql.Append("Values('" + user.UserID + "', '" +
                           user.Domain.DomainID + "', '" +
                           Escape(user.LogonName) + "', '" +
                           user.AccountID + "' ,'" +
                           (user.HasAliases) + "','" +
                           Escape(user.FullName) + "','" +
                           Escape(user.Pin) + "','" +
                           Escape(user.Email) + "','" +
                           user.UnlimitedQuota + "')");
            }
            else
            {
                sql.Append("Insert Into Users (UserID,DomainID, LogonName,  HasAliases, FullName, PinID, Email, UnlimitedQuota )");
                sql.Append("Values('" + user.UserID + "', '" +
                           user.Domain.DomainID + "', '" +
                           Escape(user.LogonName) + "' ,'" +
                           (user.HasAliases) + "','" +
                           Escape(user.FullName) + "','" +
                           Escape(user.Pin) + "','" +
                           Escape(user.Email) + "','" +
                           user.UnlimitedQuota + "')");
            }

            try
            {
                // The int returned is passed on unchanged from db.Insert.
                return db.Insert(sql.ToString());
            }
            catch (Exception e)
            {
                // Only the message text of the original exception is kept; its type and stack
                // trace are not attached as an inner exception, so callers catch a plain
                // Exception.
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + e.Message);
            }
        }

        /// <summary>
        /// Clears UnlimitedQuota on every user that has it set; rows already false are left out by
        /// the WHERE.
        /// </summary>
        public void UpdateUnlimitedQuota()
        {
            DB db = new DB();
            db.Update("Update Users Set UnlimitedQuota ='false' where UnlimitedQuota = 'true'");
        }

        /// <summary>
        /// Keyed by UserID, and every other column is overwritten from the User. Writing NULL for
        /// AccountID -1 mirrors Converter, which reads NULL back as -1, so a user read and saved
        /// unchanged keeps a NULL AccountID.
        /// </summary>
        public void Update(User user)
        {
            DB db = new DB();

            StringBuilder sql = new StringBuilder();

            if (user.AccountID != -1)
            {
                sql.Append("Update Users Set DomainID = '" + user.Domain.DomainID + "' ," +
                           "LogonName = '" + Escape(user.LogonName) + "' ," +
                           "AccountID = '" + user.AccountID + "' ," +
                           "PinID = '" + Escape(user.Pin) + "' ," +
                           "HasAliases = '" + (user.HasAliases) + "' ," +
                           "FullName = '" + Escape(user.FullName) + "' ," +
                           "Email = '" + Escape(user.Email) + "' ," +
                           "UnlimitedQuota = '" + user.UnlimitedQuota + "' ");
                sql.Append("Where UserID = '" + user.UserID + "' ");
            }
            else
            {
                // A -1 AccountID writes an explicit NULL, unlike Insert, which omits the column,
                // so any AccountID already stored on the row is cleared.
                sql.Append("Update Users Set DomainID = '" + user.Domain.DomainID + "' ," +
                  "LogonName = '" + Escape(user.LogonName) + "' ," +
                  "AccountID = NULL," +
                  "PinID = '" + Escape(user.Pin) + "' ," +
                  "HasAliases = '" + (user.HasAliases) + "' ," +
                  "FullName = '" + Escape(user.FullName) + "' ," +
                  "Email = '" + Escape(user.Email) + "' ," +
                  "UnlimitedQuota = '" + user.UnlimitedQuota + "' ");
                sql.Append("Where UserID = '" + user.UserID + "' ");
            }
            db.Update(sql.ToString());
        }

        /// <summary>
        /// Same as Update except that PinID and UnlimitedQuota are not in the SET list, so the
        /// stored PIN and quota flag keep their values whatever the User object holds.
        /// </summary>
        public void UpdateCacheUser(User user)
        {
            DB db = new DB();

            StringBuilder sql = new StringBuilder();

            if (user.AccountID != -1)
            {
                sql.Append("Update Users Set DomainID = '" + user.Domain.DomainID + "' ," +
                           "LogonName = '" + Escape(user.LogonName) + "' ," +
                           "AccountID = '" + user.AccountID + "' ," +
                           "HasAliases = '" + (user.HasAliases) + "' ," +
                           "FullName = '" + Escape(user.FullName) + "' ," +
                           "Email = '" + Escape(user.Email) + "' ");
                sql.Append("Where UserID = '" + user.UserID + "' ");
            }
            else
            {
                sql.Append("Update Users Set DomainID = '" + user.Domain.DomainID + "' ," +
                  "LogonName = '" + Escape(user.LogonName) + "' ," +
                  "AccountID = NULL," +
                  "HasAliases = '" + (user.HasAliases) + "' ," +
                  "FullName = '" + Escape(user.FullName) + "' ," +
                  "Email = '" + Escape(user.Email) + "' ");
                sql.Append("Where UserID = '" + user.UserID + "' ");
            }
            db.Update(sql.ToString());
        }

        /// <summary>
        /// Converte o retorno em um User
        /// </summary>
        /// <param name="reader"></param>
        public User Converter(IDataReader reader)
        {
            // Cria o User
            User user = new User();
            // Columns are read by name, so every query paired with Converter must select UserID,
            // LogonName, AccountID, HasAliases, FullName, Email, PinID, UnlimitedQuota and the
            // Domains columns; a missing column makes the read fail.
            user.UserID = Convert.ToInt32(reader["UserID"]);
            user.LogonName = Convert.ToString(reader["LogonName"]);
            // A NULL AccountID becomes -1. Insert, Update and UpdateCacheUser test for -1 to omit
            // the column or write NULL.
            if (reader["AccountID"] == DBNull.Value)
                user.AccountID = -1;
            else
                user.AccountID = Convert.ToInt32(reader["AccountID"]);

            // Runs a separate repository call for each user this converts, so a list query
            // returning N users adds N quota lookups.
            user.ReleaseStorageQuota = new RepositorioAdoReleaseStorageQuota().RetrieveByUserId(user.UserID);
            // Convert.ToBoolean throws on DBNull, so HasAliases, UnlimitedQuota and the Domains
            // flags must be non-NULL. Convert.ToString turns DBNull into an empty string, so
            // FullName, Email and PinID are never null here.
            user.HasAliases = Convert.ToBoolean(reader["HasAliases"]);
            user.FullName = Convert.ToString(reader["FullName"]);
            user.Email = Convert.ToString(reader["Email"]);
            user.Pin = Convert.ToString(reader["PinID"]);
            user.UnlimitedQuota = Convert.ToBoolean(reader["UnlimitedQuota"]);

            user.Domain = new Domain()
            {
                DomainID = Convert.ToInt32(reader["DomainID"]),
                Name = Convert.ToString(reader["Name"]),
                IsLocal = Convert.ToBoolean(reader["IsLocal"]),
                UseLDAP = Convert.ToBoolean(reader["UseLDAP"]),
                UseWinNT = Convert.ToBoolean(reader["UseWinNT"]),
                AddressName = Convert.ToString(reader["AddressName"]),

            };

            // The alias list is always created, so a user without aliases has an empty list, never
            // null.
            user.AliasesUsersList = new List<User>();

            // The alias repository is queried only when HasAliases is set, and at most one entry
            // is added: the UserMain of the alias record, not a list of alias users.
            if (user.HasAliases)
            {
                var repositoryUserAlias = new RepositorioAdoUserAlias();
                var userAlias = repositoryUserAlias.Retrieve(user.UserID);

                if (userAlias != null)
                {
                    var userMain = userAlias.UserMain;
                    user.AliasesUsersList.Add(userMain);
                }
            }

            return user;
        }


        /// <summary>
        /// Converte o retorno em um User com a cota de armazenamento de liberação
        /// </summary>
        /// <param name="reader"></param>
        public User ConverterAll(IDataReader reader)
        {
            // Cria o User
            User user = new User();
            user.UserID = Convert.ToInt32(reader["UserID"]);
            user.LogonName = Convert.ToString(reader["LogonName"]);
            if (reader["AccountID"] == DBNull.Value)
                user.AccountID = -1;
            else
                user.AccountID = Convert.ToInt32(reader["AccountID"]);

            // The quota is built from the row's LEFT JOIN columns instead of a separate lookup,
            // and its UserID is set even when no quota row was joined.
            user.ReleaseStorageQuota = new ReleaseStorageQuota();
            user.ReleaseStorageQuota.UserID = Convert.ToInt32(reader["UserID"]);
            // ReleaserStorageQuotaID shows whether a quota row was joined. When it is DBNull,
            // Enable and QuotaAllowed keep their defaults, so a user with no ReleaseStorageQuota
            // row gets a quota object that holds only its UserID.
            if (reader["ReleaserStorageQuotaID"] != DBNull.Value)
            {
                user.ReleaseStorageQuota.ReleaserStorageQuotaID =
                    Convert.ToInt32(reader["ReleaserStorageQuotaID"]);
                user.ReleaseStorageQuota.Enable = Convert.ToBoolean(reader["Enable"]);
                user.ReleaseStorageQuota.QuotaAllowed = Convert.ToInt64(reader["QuotaAllowed"]);
            }



            // From here on the mapping matches Converter, including the DBNull rules and the
            // one-entry alias lookup.
            user.HasAliases = Convert.ToBoolean(reader["HasAliases"]);
            user.FullName = Convert.ToString(reader["FullName"]);
            user.Email = Convert.ToString(reader["Email"]);
            user.Pin = Convert.ToString(reader["PinID"]);
            user.UnlimitedQuota = Convert.ToBoolean(reader["UnlimitedQuota"]);

            user.Domain = new Domain()
            {
                DomainID = Convert.ToInt32(reader["DomainID"]),
                Name = Convert.ToString(reader["Name"]),
                IsLocal = Convert.ToBoolean(reader["IsLocal"]),
                UseLDAP = Convert.ToBoolean(reader["UseLDAP"]),
                UseWinNT = Convert.ToBoolean(reader["UseWinNT"]),
                AddressName = Convert.ToString(reader["AddressName"]),

            };

            user.AliasesUsersList = new List<User>();

            if (user.HasAliases)
            {
                var repositoryUserAlias = new RepositorioAdoUserAlias();
                var userAlias = repositoryUserAlias.Retrieve(user.UserID);

                if (userAlias != null)
                {
                    var userMain = userAlias.UserMain;
                    user.AliasesUsersList.Add(userMain);
                }
            }

            return user;
        }

        // Duplica as aspas simples para uso em literais SQL
        private static string Escape(string value)
        {
            // Doubles each single quote so the value stays inside one SQL literal; for example,
            // it's becomes it''s. null is returned as null and then concatenates as an empty
            // string.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
