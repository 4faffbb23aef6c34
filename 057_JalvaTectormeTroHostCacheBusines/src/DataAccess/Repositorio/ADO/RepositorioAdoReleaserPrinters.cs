using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.Licenses;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    /// <summary>
    /// Repository for per-releaser printer counts in the ReleaserPrinters table. Every text value
    /// is passed through EscapeQuotes before it goes into SQL.
    /// </summary>
    public class RepositorioAdoReleaserPrinters : IRepositorioReleaserPrinters
    {

        /// <summary>
        /// Inserir novo registro
        /// </summary>
        /// <param name="releaserLicensePrinters">Objeto de quantitativo de impressora do releaser</param>
        /// <returns>Resultado</returns>
        public int Insert(ReleaserLicensePrinters releaserLicensePrinters)
        {
            DB db = new DB();

            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO ReleaserPrinters (StrongName, HostName, PrintersCount, IpAddress, LastDateSynced) ");
            // PrintersCount goes in unquoted as a number. The date uses a fixed pattern so it does
            // not depend on the thread culture's month and day order. A null text value formats as
            // an empty string, so it is stored as ''.
            query.AppendFormat("VALUES('{0}', '{1}', {2}, '{3}', '{4}')", EscapeQuotes(releaserLicensePrinters.StrongName),
                                                                           EscapeQuotes(releaserLicensePrinters.HostName),
                                                                           releaserLicensePrinters.PrintersCount,
                                                                           EscapeQuotes(releaserLicensePrinters.IpAddress),
                                                                           releaserLicensePrinters.LastDateSynced.ToString("yyyy/MM/dd HH:mm:ss"));
            
            try
            {
                return db.Insert(query.ToString());
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao inserir ReleaserPrinters no banco de dados. Descrição: " + e.Message);
            }
        }

        /// <summary>
        /// Atualizar objeto
        /// </summary>
        /// <param name="releaserLicensePrinters">Objeto de quantitativo de impressora do releaser</param>
        public void Update(ReleaserLicensePrinters releaserLicensePrinters)
        {
            DB db = new DB();

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE ReleaserPrinters SET ");
            query.AppendFormat("StrongName = '{0}', ", EscapeQuotes(releaserLicensePrinters.StrongName));
            query.AppendFormat("HostName = '{0}', ", EscapeQuotes(releaserLicensePrinters.HostName));
            // The commas sit after the values, so each fragment must keep its trailing separator,
            // except the last one before WHERE.
            query.AppendFormat("PrintersCount = {0} ,", releaserLicensePrinters.PrintersCount);
            query.AppendFormat("IpAddress = '{0}' ,", EscapeQuotes(releaserLicensePrinters.IpAddress));
            query.AppendFormat("LastDateSynced = '{0}' ", releaserLicensePrinters.LastDateSynced.ToString("yyyy/MM/dd HH:mm:ss"));
            // The ID is numeric and unquoted, unlike the quoted ids in the other repositories.
            query.Append("WHERE ReleaserPrintersID = " + releaserLicensePrinters.ReleaserLicensePrintersID);
            
            // The update is keyed only by ID; StrongName, HostName and IpAddress are all
            // overwritten.
            db.Update(query.ToString());
        }

        /// <summary>
        /// Excluir objeto
        /// </summary>
        /// <param name="releaserLicensePrintersID">Identificador do objeto de quantitativo de impressora do releaser</param>
        public void Delete(int releaserLicensePrintersID)
        {
            DB db = new DB();

            string query = "DELETE FROM ReleaserPrinters WHERE ReleaserPrintersID = " + releaserLicensePrintersID;

            db.Remove(query);
        }

        /// <summary>
        /// Remover todos os valores do repositório
        /// </summary>
        public void DeleteAll()
        {
            DB db = new DB();

            db.Remove("DELETE FROM ReleaserPrinters");
        }

        /// <summary>
        /// Obter todas as instâncias de quantituativo de impressoras do releaser salvas
        /// </summary>
        public List<ReleaserLicensePrinters> RetrieveAll()
        {
            DB db = new DB();

            string query = "SELECT * FROM ReleaserPrinters";

            // With an empty table, the result depends on DB.RetrieveAll.
            return db.RetrieveAll<ReleaserLicensePrinters>(query, ParseReaderToObject);
        }

        /// <summary>
        /// Obter um objeto de quantitativo de impressoras do releaser a partir de um identificador
        /// </summary>
        /// <param name="releaserLicensePrintersID">Identificador do objeto de quantitativo de impressoras do releaser</param>
        /// <returns>objeto de quantitativo de impressoras do releaser</returns>
        public ReleaserLicensePrinters RetrieveByID(int releaserLicensePrintersID)
        {
            DB db = new DB();

            string query = "SELECT * FROM ReleaserPrinters WHERE ReleaserPrintersID = " + releaserLicensePrintersID;

            return db.Retrieve<ReleaserLicensePrinters>(query, ParseReaderToObject);
        }


        /// <summary>
        /// Obter um objeto de quantitativo de impressora do releaser a partir do strongname
        /// </summary>
        /// <param name="strongName">Strong Name do objeto de quantitativo de impressoras do releaser</param>
        /// <returns>Objeto de quantitativo de impressoras do releaser</returns>
        public ReleaserLicensePrinters RetrieveByStrongName(string strongName)
        {
            DB db = new DB();

            // If several rows share the StrongName, which one is returned depends on DB.Retrieve.
            string query = string.Format("SELECT * FROM ReleaserPrinters WHERE StrongName = '{0}' ", EscapeQuotes(strongName));

            return db.Retrieve<ReleaserLicensePrinters>(query, ParseReaderToObject);

        }

        /// <summary>
        /// Obter um objeto de quantitativo de impressora do releaser a partir do hostname
        /// </summary>
        /// <param name="hostName">Host Name do objeto de quantitativo de impressoras do releaser</param>
        /// <returns>Objeto de quantitativo de impressoras do releaser</returns>
        public ReleaserLicensePrinters RetrieveByHostName(string hostName)
        {
            DB db = new DB();

            // HostName is not shown to be unique, so this lookup has the same one-row caveat.
            string query = string.Format("SELECT * FROM ReleaserPrinters WHERE HostName = '{0}' ", EscapeQuotes(hostName));

            return db.Retrieve<ReleaserLicensePrinters>(query, ParseReaderToObject);
        }

        /// <summary>
        /// Obter um objeto de quantitativo de impressora do releaser a partir do ip address
        /// </summary>
        /// <param name="ipAddress">Ip Address do objeto de quantitativo de impressoras do releaser</param>
        /// <returns>Objeto de quantitativo de impressoras do releaser</returns>
        public ReleaserLicensePrinters RetrieveByIpAddress(string ipAddress)
        {
            DB db = new DB();

            // IpAddress is matched as exact text, so differently formatted forms of the same
            // address do not match.
            string query = string.Format("SELECT * FROM ReleaserPrinters WHERE IpAddress = '{0}' ", EscapeQuotes(ipAddress));

            return db.Retrieve<ReleaserLicensePrinters>(query, ParseReaderToObject);
        }


        /// <summary>
        /// Converter DataReader para objeto de releaser printers
        /// </summary>
        /// <param name="reader">Dados</param>
        /// <returns>Objeto de releaserlicenseprinters</returns>
        private ReleaserLicensePrinters ParseReaderToObject(IDataReader reader)
        {
            return new ReleaserLicensePrinters
                {
                    ReleaserLicensePrintersID = Convert.ToInt32(reader["ReleaserPrintersID"]),
                    StrongName = Convert.ToString(reader["StrongName"]),
                    HostName = Convert.ToString(reader["HostName"]),
                    PrintersCount = Convert.ToInt32(reader["PrintersCount"]),
                    IpAddress = Convert.ToString(reader["IpAddress"]),
                    LastDateSynced = Convert.ToDateTime(reader["LastDateSynced"])
                };
        }

        /// <summary>
        /// Duplicar aspas simples para uso seguro em literais SQL
        /// </summary>
        /// <param name="value">Valor original</param>
        /// <returns>Valor com aspas escapadas</returns>
        private static string EscapeQuotes(string value)
        {
            // Null is passed through, so callers that format the result get an empty string rather
            // than a NULL literal.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
