using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    /// <summary>
    /// Repositório de valores de informações de cotas, cujo seu acesso é ADO 
    /// </summary>
    public class RepositorioAdoUnsyncBalancesValues : IRepositorioUnsyncBalancesValues
    {
        /// <summary>
        /// Retornar informações de valores de cotas a partir do identificador
        /// </summary>
        /// <param name="id">Identificador das informações de valores de cota</param>
        /// <returns>Objeto de informações de valores de cotas</returns>
        public UnsyncBalancesValues Retrieve(int id)
        {
            DB db = new DB();

            // The id is quoted; the engine converts it for the key comparison.
            return db.Retrieve<UnsyncBalancesValues>("Select * From UnsyncBalancesValues  Where UnsyncBalancesValuesID = '" + id + "'", Converter);
        }

        /// <summary>
        /// Inserir uma instância única de informação de valor cota
        /// </summary>
        /// <param name="unsyncBalancesValues">Objeto de informação de valor cota</param>
        /// <returns>Resultado</returns>
        public int Insert(UnsyncBalancesValues unsyncBalancesValues)
        {
            DB db = new DB();

            StringBuilder query = new StringBuilder();
            query.Append(@"INSERT INTO UnsyncBalancesValues (Domain,LogonName, IsCorporative,PagesMono,PagesColor,Value)");
            // Domain and LogonName are escaped on copies through EscapeQuotes, so the caller's
            // object keeps O'Brien and a second Insert or Update with it stores the same name.
            query.Append(@"Values('"+ EscapeQuotes(unsyncBalancesValues.Domain) + "','"+ EscapeQuotes(unsyncBalancesValues.LogonName) + "','" + 
                                        unsyncBalancesValues.IsCorporative + "','" +
                                        unsyncBalancesValues.PagesMono + "','" +
                                        unsyncBalancesValues.PagesColor + "','" +
                                        unsyncBalancesValues.Value.ToString(CultureInfo.InvariantCulture) + "')");
            try
            {
                return db.Insert(query.ToString());
            }
            catch (Exception exc)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + exc.Message);
            }
        }

        /// <summary>
        /// Atualizar valores da informação de cota
        /// </summary>
        /// <param name="unsyncBalancesValues">Objeto de valores da informação de cota</param>
        public void Update(UnsyncBalancesValues unsyncBalancesValues)
        {
            DB db = new DB();

            StringBuilder query = new StringBuilder();
            // Domain and LogonName are escaped on copies, as in Insert.
            query.Append(@"Update UnsyncBalancesValues Set Domain = '" + EscapeQuotes(unsyncBalancesValues.Domain) + "', " +
                                                "LogonName = '" + EscapeQuotes(unsyncBalancesValues.LogonName) + "'," +
                                                "IsCorporative = '" + unsyncBalancesValues.IsCorporative + "'," +
                                                "PagesMono = '" + unsyncBalancesValues.PagesMono + "'," +
                                                "PagesColor = '" + unsyncBalancesValues.PagesColor + "'," +
                                                "Value = '" + unsyncBalancesValues.Value.ToString(CultureInfo.InvariantCulture) + "'"
                                            );

            // The final quote is followed directly by Where, with no space.
            query.Append(@"Where UnsyncBalancesValuesID = '" + unsyncBalancesValues.UnsyncBalancesValuesID + "' ");

            db.Update(query.ToString());
        }

        /// <summary>
        /// Obter todos os valores de informações de cotas
        /// </summary>
        /// <returns>Lista com objetos de valores de cotas</returns>
        public List<UnsyncBalancesValues> RetrieveAll()
        {
            DB db = new DB();

            return db.RetrieveAll<UnsyncBalancesValues>("Select * From UnsyncBalancesValues", Converter);
        }

        /// <summary>
        /// Obter balanço de dados
        /// </summary>
        /// <param name="logonName">Nome de login do usuário</param>
        /// <param name="domainName">Nome de domínio do usuário</param>
        /// <param name="isCorporative">Se de cota corporativa</param>
        /// <returns>Retornar balanço de valores</returns>
        public UnsyncBalancesValues RetrieveByLogonName(string logonName, string domainName, bool isCorporative)
        {
            // These escape local copies, so the caller's strings are left unchanged.
            string logon = logonName;
            if (logonName != null && logonName.Contains("'"))
            {
                logon = logonName.Replace("'", "''");
            }

            string domain = domainName;
            if (domainName != null && domainName.Contains("'"))
            {
                domain = domainName.Replace("'", "''");
            }

            DB db = new DB();

            // A null logon or domain becomes '', which matches an empty string and not a NULL
            // value.
            return db.Retrieve<UnsyncBalancesValues>("Select * From UnsyncBalancesValues  Where LogonName = '" + logon + "' AND Domain = '" + domain + "' AND IsCorporative = '" + isCorporative + "'", Converter);
        }
        
        /// <summary>
        /// Remover dados do repositório
        /// </summary>
        public void Remove()
        {
            DB db = new DB();

            db.Remove("DELETE  From UnsyncBalancesValues ");
        }

        /// <summary>
        /// Remover dados do repositório a partir de um id
        /// </summary>
        /// <param name="id">Id da sincronia</param>
        public void RemoveLastedSync(int id)
        {
            DB db = new DB();

            // Deletes every row with an ID up to and including id, so this assumes IDs increase in
            // insertion order. For example, id 10 removes rows 1 through 10 and keeps 11 onward.
            db.Remove("DELETE  From UnsyncBalancesValues where UnsyncBalancesValuesID <= '" + id + "'");
        }

        /// <summary>
        /// Remover valores a partir do domínio e do nome de login
        /// </summary>
        /// <param name="domain">Domínio do usuário</param>
        /// <param name="logonName">Nome de login do usuário</param>
        public void RemoveByDomainAndLogonName(string domain, string logonName)
        {
            DB db = new DB();

            // A null argument becomes '', so it matches only rows holding an empty string.
            db.Remove("DELETE FROM UnsyncBalancesValues WHERE Domain = '" + EscapeQuotes(domain) + "' AND LogonName = '" + EscapeQuotes(logonName) + "'");
        }

        /// <summary>
        /// Converter IDataReader para objeto de valores a serem usados da informação de cota
        /// </summary>
        /// <param name="reader">Origem</param>
        /// <returns>Destino</returns>
        public UnsyncBalancesValues Converter(IDataReader reader)
        {
            return new UnsyncBalancesValues
                {
                    UnsyncBalancesValuesID = Convert.ToInt32(reader["UnsyncBalancesValuesID"]),
                    Domain = Convert.ToString(reader["Domain"]),
                    LogonName = Convert.ToString(reader["LogonName"]),
                    IsCorporative = Convert.ToBoolean(reader["IsCorporative"]),
                    PagesMono = Convert.ToInt32(reader["PagesMono"]),
                    PagesColor = Convert.ToInt32(reader["PagesColor"]),
                    Value = Convert.ToDecimal(reader["Value"])
                };
        }

        /// <summary>
        /// Duplicar aspas simples para uso seguro em literais SQL
        /// </summary>
        /// <param name="value">Valor original</param>
        /// <returns>Valor com aspas escapadas</returns>
        private static string EscapeQuotes(string value)
        {
            // Returns null for null input, and concatenation then yields an empty string inside
            // the quotes.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
