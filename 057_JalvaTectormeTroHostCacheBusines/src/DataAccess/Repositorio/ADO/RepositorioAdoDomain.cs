/*
 * Maps domain settings to and from the Domains table, with lookups by DomainID or by Name. Each
 * method builds SQL text in which Name and AddressName have their single quotes doubled and null
 * text becomes an empty string. The text runs on a new DB instance per call. Booleans are stored
 * as their ToString text, "True" or "False", and read back with Convert.ToBoolean. UpdateByName
 * chooses one of three update shapes from the domain's id and flags, and Converter supplies
 * fallbacks for the nullable LDAP columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    /// <summary>
    ///  Classe que mapeia a entidade <see cref="Domain " /> e converte entra o C# e o DataReader
    /// </summary>
    public class RepositorioAdoDomain : IRepositorioDomain, IRepositorio<Domain>
    {
        /// <summary>
        ///     Obtem um objeto do banco de dados pelo seu identificador
        /// </summary>
        /// <param name="id">parametro do tipo Int32, identificador que sera usado na busca</param>
        /// <returns>retorna um <see cref="Domain" />, operação bem sucedida, ou null, se nada foi encontrado</returns>
        public Domain Retrieve(int id)
        {
            // Returns null when no row has that DomainID.
            var banco = new DB();
            return banco.Retrieve("Select * From " + "Domains" + " Where " + "DomainID" + " = '" + id.ToString() + "'", Converter);
        }


        public int Insert(Domain domain)
        {
            var banco = new DB();
            var sbQuery = new StringBuilder();

            // DomainID comes from the caller, and LocalDomainID is not in the column list, so its
            // value is left to the table.
            sbQuery.Append("Insert Into " + "Domains" + " (" + "DomainID" + ", " + "Name" + ", " + "IsLocal" + ", " + "UseLDAP" + ", " + "UseWinNT" + ", " + "AddressName" + ","+"LdapPort"+", "+"LdapCheckCertificate"+","+"LdapUseSSL"+","+"UseOpenLDAP"+" )");

            sbQuery.Append("Values('" + domain.DomainID.ToString()
                                      + "', '" + (domain.Name ?? string.Empty).Replace("'", "''") + "' ,'" + domain.IsLocal.ToString() + "',"
                                      + "'" + domain.UseLDAP.ToString() + "'," + "'" + domain.UseWinNT.ToString() + "',"
                                      + "'" + (domain.AddressName ?? string.Empty).Replace("'", "''") + "', '" + domain.LdapPort.ToString() + "', '" +
                                      domain.LdapCheckCertificate.ToString() + "', '" + domain.LdapUseSSL.ToString() +
                                      "','" + domain.UseOpenLDAP.ToString() + "')");

            var insertedId = 0;
            try
            {
                // The identity returned by DB.Insert is discarded, and the result is the caller's
                // own DomainID.
                banco.Insert(sbQuery.ToString());
                insertedId = domain.DomainID;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição " + ex.Message);
            }
            return insertedId;
        }

        public void Update(Domain domain)
        {
            var banco = new DB();
            StringBuilder sbQuery = new StringBuilder();

            // Overwrites every column except DomainID and LocalDomainID, matching the row by
            // DomainID.
            sbQuery.Append("Update " + "Domains" + " Set " + "Name" + " = '" + (domain.Name ?? string.Empty).Replace("'", "''")
                                                               + "' ," + "IsLocal" + " = '" + domain.IsLocal.ToString() 
                                                               + "' ," + "UseLDAP" + " = '" + domain.UseLDAP.ToString()
                                                               + "' ," + "UseWinNT" + " = '" + domain.UseWinNT.ToString()
                                                               + "' ," + "AddressName" + " = '" + (domain.AddressName ?? string.Empty).Replace("'", "''")
                                                               + "' ," + "LdapPort" + " = '" + domain.LdapPort.ToString()
                                                               + "' ," + "LdapCheckCertificate" + " = '" + domain.LdapCheckCertificate.ToString()
                                                               + "'  ," + "LdapUseSSL" + " = '" + domain.LdapUseSSL.ToString()
                                                               + "' ," + "UseOpenLDAP" + " = '" + domain.UseOpenLDAP.ToString() +"'");

            sbQuery.Append("Where " + "DomainID" + " = '" + domain.DomainID.ToString() + "'");

            banco.Update(sbQuery.ToString());
        }

        public void UpdateByName(Domain domain)
        {
            var banco = new DB();
            var sbQuery = new StringBuilder();

            //non cadastrado
            if (domain.DomainID == 0)
            {
                // A DomainID of 0 gets an id derived from LocalDomainID. With LocalDomainID 7, the
                // stored DomainID becomes 100007. All settings are written as well, and the row is
                // matched by Name.
                sbQuery.Append("Update " + "Domains" + " Set " + "DomainID" + " = '" + (domain.LocalDomainID + 100000).ToString() +
                                                                 "' ," + "IsLocal" + " = '" + domain.IsLocal.ToString() +
                                                                  "' ," + "UseLDAP" + " = '" + domain.UseLDAP.ToString() +
                                                                  "' ," + "UseWinNT" + " = '" + domain.UseWinNT.ToString() +
                                                                  "' ," + "AddressName" + " = '" + (domain.AddressName ?? string.Empty).Replace("'", "''") +
                                                                  "' ," + "LdapPort" + " = '" + domain.LdapPort.ToString() +
                                                                  "' ," + "LdapCheckCertificate" + " = '" + domain.LdapCheckCertificate.ToString() +
                                                               "' ," + "LdapUseSSL" + " = '" + domain.LdapUseSSL.ToString() +
                                                               "' ," + "UseOpenLDAP" + " = '" + domain.UseOpenLDAP.ToString() + "'");
                 sbQuery.Append("Where " + "Name" + " = '" + (domain.Name ?? string.Empty).Replace("'", "''") + "' ");
            }
            else if ((string.IsNullOrEmpty(domain.AddressName) && !domain.IsLocal && !domain.UseLDAP && !domain.UseWinNT && !domain.UseOpenLDAP))
            {
                // A domain with no AddressName and every flag false has only its DomainID written.
                // For example, DomainID 5 with AddressName null and all flags false sets just
                // DomainID to 5 for that name, and the stored settings stay as they were.
                sbQuery.Append("Update " + "Domains" + " Set " + "DomainID" + " = '" + domain.DomainID.ToString() + "'"
                                                               );
                sbQuery.Append("Where " + "Name" + " = '" + (domain.Name ?? string.Empty).Replace("'", "''") + "'"
                                                                               );

            }
            else
            {
                // In every other case the given DomainID and all settings are written, again
                // matched by Name rather than by id.
                sbQuery.Append("Update " + "Domains" + " Set " + "DomainID" + " = '" + domain.DomainID.ToString() +
                                                               "' ," + "IsLocal" + " = '" + domain.IsLocal.ToString() +
                                                                "' ," + "UseLDAP" + " = '" + domain.UseLDAP.ToString() +
                                                                "' ," + "UseWinNT" + " = '" + domain.UseWinNT.ToString() +
                                                                "' ," + "AddressName" + " = '" + (domain.AddressName ?? string.Empty).Replace("'", "''") +
                                                                "' ," + "LdapPort" + " = '" + domain.LdapPort.ToString() +
                                                                "' ," + "LdapCheckCertificate" + " = '" + domain.LdapCheckCertificate.ToString() +
                                                               "' ," + "LdapUseSSL" + " = '" + domain.LdapUseSSL.ToString() +
                                                               "' ," + "UseOpenLDAP" + " = '" + domain.UseOpenLDAP.ToString() + "'");
                sbQuery.Append("Where " + "Name" + " = '" + (domain.Name ?? string.Empty).Replace("'", "''") + "' ");
            }

            // Name is the match key in all three branches, so every row with that name is updated.
            banco.Update(sbQuery.ToString());
        }

        public List<Domain> RetrieveAll()
        {
            DB banco = new DB();
            return banco.RetrieveAll("Select * From " + "Domains" + " ", Converter);
        }


        public Domain RetrieveByName(string name)
        {
            //encode quote reader
            if (name != null && name.Contains("'"))
            {
                // Only the local parameter is changed, so the caller's string keeps its single
                // quotes. A null name becomes the condition Name = '', which matches only an empty
                // name.
                name = name.Replace("'", "''");
            }

            DB banco = new DB();
            return banco.Retrieve("Select * From " + "Domains" + " Where " + "Name" + " = '" + name + "'", Converter);
        }

        public void Remove(int domainId)
        {
            DB banco = new DB();

            // Deletes the domain with this id.
            banco.Remove("DELETE  From " + "Domains" + " Where " + "DomainID" + " = '" + domainId.ToString() + "'");

        }

        public void RemoveAll()
        {
           DB banco = new DB();

            // Deletes every domain row.
            banco.Remove("DELETE  From " + "Domains");
        }

        #region Converter

        /// <summary>
        /// LdapPort falls back to 389, and the two LDAP booleans fall back to false, when their
        /// columns are NULL. A NULL Name or AddressName reads as an empty string. A NULL in any
        /// other numeric or boolean column makes Convert.ToInt32 or Convert.ToBoolean throw.
        /// </summary>
        public Domain Converter(IDataReader reader)
        {
            return new Domain
            {
                DomainID = Convert.ToInt32(reader["DomainID"]),
                LocalDomainID = Convert.ToInt32(reader["LocalDomainID"]),
                Name = Convert.ToString(reader["Name"]),
                IsLocal = Convert.ToBoolean(reader["IsLocal"]),
                UseLDAP = Convert.ToBoolean(reader["UseLDAP"]),
                UseOpenLDAP = Convert.ToBoolean(reader["UseOpenLDAP"]),
                UseWinNT = Convert.ToBoolean(reader["UseWinNT"]),
                AddressName = Convert.ToString(reader["AddressName"]),
                LdapPort = (reader["LdapPort"] == DBNull.Value ? 389 : Convert.ToInt32(reader["LdapPort"])),
                LdapCheckCertificate = reader["LdapCheckCertificate"] != DBNull.Value && Convert.ToBoolean(reader["LdapCheckCertificate"]),
                LdapUseSSL = reader["LdapUseSSL"] != DBNull.Value && Convert.ToBoolean(reader["LdapUseSSL"])
            };
        }

        #endregion
    }
}
