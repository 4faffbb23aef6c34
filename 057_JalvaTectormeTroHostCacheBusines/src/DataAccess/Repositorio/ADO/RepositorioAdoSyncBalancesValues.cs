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
    public class RepositorioAdoSyncBalancesValues : IRepositorioSyncBalancesValues
    {
        /// <summary>
        /// Retornar informações de valores de cotas a partir do identificador
        /// </summary>
        /// <param name="id">Identificador das informações de valores de cota</param>
        /// <returns>Objeto de informações de valores de cotas</returns>
        public SyncBalancesValues Retrieve(int id)
        {
            DB db = new DB();

            // The id is quoted; the engine converts it for the key comparison.
            return db.Retrieve<SyncBalancesValues>("Select * From SyncBalancesValues Where SyncBalancesValuesID = '" + id + "'", Converter);
        }

        /// <summary>
        /// Inserir uma instância única de informação de valor cota
        /// </summary>
        /// <param name="syncBalancesValues">Objeto de informação de valor cota</param>
        /// <returns>Resultado</returns>
        public int Insert(SyncBalancesValues syncBalancesValues)
        {
            DB db = new DB();

            StringBuilder query = new StringBuilder();
            query.Append(@"INSERT INTO SyncBalancesValues (UserID,IsCorporative,PagesMono,PagesColor,Value)");
            // Only numbers and booleans are concatenated, so there is no escaping. Value uses the
            // invariant culture so it keeps a '.' decimal point.
            query.Append(@"Values('" + syncBalancesValues.UserID + "','" + 
                                        syncBalancesValues.IsCorporative + "','" +
                                        syncBalancesValues.PagesMono + "','" +
                                        syncBalancesValues.PagesColor + "','" +
                                        syncBalancesValues.Value.ToString(CultureInfo.InvariantCulture) + "')");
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
        /// <param name="syncBalancesValues">Objeto de valores da informação de cota</param>
        public void Update(SyncBalancesValues syncBalancesValues)
        {

            DB db = new DB();

            StringBuilder query = new StringBuilder();
            // The final quote is followed directly by Where, with no separating space.
            query.Append(@"Update SyncBalancesValues Set UserID = '" + syncBalancesValues.UserID + "'," +
                                                "IsCorporative = '" + syncBalancesValues.IsCorporative + "'," +
                                                "PagesMono = '" + syncBalancesValues.PagesMono + "'," +
                                                "PagesColor = '" + syncBalancesValues.PagesColor + "'," +
                                                "Value = '" + syncBalancesValues.Value.ToString(CultureInfo.InvariantCulture) + "'"
                                            );

            query.Append(@"Where SyncBalancesValuesID = '" + syncBalancesValues.SyncBalancesValuesID + "' ");

            db.Update(query.ToString());
        }

        /// <summary>
        /// Obter todos os valores de informações de cotas
        /// </summary>
        /// <returns>Lista com objetos de valores de cotas</returns>
        public List<SyncBalancesValues> RetrieveAll()
        {
            DB db = new DB();

            return db.RetrieveAll<SyncBalancesValues>("Select * From SyncBalancesValues", Converter);
        }

        /// <summary>
        /// Obter balanço de dados
        /// </summary>
        /// <param name="userId">Identificador do usuário</param>
        /// <param name="isCorporative">Se de cota corporativa</param>
        /// <returns>Retornar balanço de valores</returns>
        public SyncBalancesValues RetrieveByUser(int userId, bool isCorporative)
        {
            DB db = new DB();

            // IsCorporative is compared as the text True or False, matching how Insert writes it.
            return db.Retrieve<SyncBalancesValues>("Select * From SyncBalancesValues Where UserID = '" + userId + "'  AND IsCorporative = '" + isCorporative + "'", Converter);
        }

        /// <summary>
        /// Recuperar pelo identificador do usuários
        /// </summary>
        /// <param name="userId">Identificador do usuário</param>
        /// <returns>Informações de balanço</returns>
        public SyncBalancesValues RetrieveByUserId(int userId)
        {
            DB db = new DB();

            // IsCorporative is ignored here, so when a user has both a corporate and a personal
            // row, either one may be returned.
            return db.Retrieve<SyncBalancesValues>("Select * From SyncBalancesValues Where UserID = '" +
                                                   userId + "'", Converter);
        }

        /// <summary>
        /// Remover pelo identificador do usuário
        /// </summary>
        /// <param name="userId">Identificador do usuário</param>
        public void RemoveByUserId(int userId)
        {
            DB db = new DB();

            // Removes both the corporate and personal rows for the user.
            db.Remove("DELETE From SyncBalancesValues WHERE UserID = '" + userId + "'");
        }


        /// <summary>
        /// Efetuar inserção em Bulk
        /// </summary>
        /// <param name="values">Lista com valores a serem inseridos</param>
        public void InsertAll(List<SyncBalancesValues> values)
        {
            // Column names must match the destination table, since the bulk copy maps them to
            // SyncBalancesValues. SyncBalancesValuesID is left out so the table assigns it.
            DataTable dt = new DataTable();

            dt.Columns.Add(new DataColumn("UserID", typeof(int)));
            dt.Columns.Add(new DataColumn("IsCorporative", typeof(bool)));
            dt.Columns.Add(new DataColumn("PagesMono", typeof(int)));
            dt.Columns.Add(new DataColumn("PagesColor", typeof(int)));
            // The column is typed double, so the Value from each item is converted when assigned,
            // and the row can lose decimal precision. An empty list writes no rows.
            dt.Columns.Add(new DataColumn("Value", typeof(double)));

            foreach (var value in values)
            {
                DataRow row = dt.NewRow();
                row["UserID"] = value.UserID;
                row["IsCorporative"] = value.IsCorporative;
                row["PagesMono"] = value.PagesMono;
                row["PagesColor"] = value.PagesColor;
                row["Value"] = value.Value;

                dt.Rows.Add(row);
            }

            // Uses the shared connection string directly, not DB. The bulk copy object is not
            // disposed here.
            var bulk = new ErikEJ.SqlCe.SqlCeBulkCopy(DataManager.ConnectionString)
                        {DestinationTableName = "SyncBalancesValues"};

            bulk.WriteToServer(dt);
        }

        /// <summary>
        /// Remover dados do repositório
        /// </summary>
        public void Remove()
        {
            DB db = new DB();

            db.Remove("DELETE From SyncBalancesValues");
        }

        /// <summary>
        /// Converter IDataReader para objeto de valores a serem usados da informação de cota
        /// </summary>
        /// <param name="reader">Origem</param>
        /// <returns>Destino</returns>
        public SyncBalancesValues Converter(IDataReader reader)
        {
            return new SyncBalancesValues
            {
                SyncBalancesValuesID = Convert.ToInt32(reader["SyncBalancesValuesID"]),
                UserID = Convert.ToInt32(reader["UserID"]),
                IsCorporative = Convert.ToBoolean(reader["IsCorporative"]),
                PagesMono = Convert.ToInt32(reader["PagesMono"]),
                PagesColor = Convert.ToInt32(reader["PagesColor"]),
                Value = Convert.ToDecimal(reader["Value"])
            };
        }

    }
}
