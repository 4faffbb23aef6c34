/*
 * Reads and writes the QuotaInfo table through the DB helper, mapping its rows to QuotaInfo
 * objects. Each method creates its own DB, builds the SQL text by concatenation and passes it to
 * DB.Retrieve, Insert, Update or Remove. Reads hand Converter to DB as the row mapper, so every
 * query that feeds it must return each column Converter reads by name. Writes embed values as
 * quoted literals: they double single quotes in the three message texts and format decimals with
 * the invariant culture. No state is kept between calls.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    /// <summary>
    /// Repositório de informações de cotas, cujo seu acesso é ADO 
    /// </summary>
    public class RepositorioAdoQuotaInfo : IRepositorioQuotaInfo
    {
        /// <summary>
        /// Retornar informações de cotas a partir do identificador
        /// </summary>
        /// <param name="id">Identificador das informações de cota</param>
        /// <returns>Objeto de informações de cotas</returns>
        public QuotaInfo Retrieve(int id)
        {
            // A new DB is made per call, so this class holds no connection or other state of its
            // own.
            DB db = new DB();

            // The id is written inside quotes, so id 7 gives the text QuotaInfoID = '7'. Converter
            // maps the row DB.Retrieve reads.
            return db.Retrieve<QuotaInfo>("Select * From QuotaInfo Where QuotaInfoID = '" + id + "'", Converter);
        }

        /// <summary>
        /// Retornar o primeiro registro de informações de cotas
        /// </summary>
        /// <returns>Objeto de informações de cotas</returns>
        public QuotaInfo Retrieve()
        {
            DB db = new DB();

            // The column list names every column Converter reads; a column later read in Converter
            // has to be added here too, or the lookup by name fails.
            return db.Retrieve<QuotaInfo>(@"SELECT TOP 1 QuotaInfoID, QuotaState, QuotasType, SharedQuotas, WarningValue,ColorWarningValue, WarningMessage, BlockMessage, WarnMessage,WarningEnabled, defaultCorporativeQuota, DefaultPersonalQuota,AllowAddPrepaidCard,IsCorporativePrepaidCard, QuotaObjectType FROM QuotaInfo ", Converter);
        }

        /// <summary>
        /// Inserir uma instância única de informações de cota
        /// </summary>
        /// <param name="quotaInfo">Objeto de informação de cota</param>
        /// <returns>Resultado</returns>
        public int Insert(QuotaInfo quotaInfo)
        {
            DB db = new DB();

            StringBuilder query = new StringBuilder();
            // The column list and the value list appended next must stay in the same order. The
            // closing parenthesis lets "Values" follow with no space.
            query.Append(@"INSERT INTO QuotaInfo (QuotaState,QuotasType,SharedQuotas,WarningMessage,WarningValue, BlockMessage,WarnMessage,defaultCorporativeQuota,DefaultPersonalQuota,AllowAddPrepaidCard,ColorWarningValue,WarningEnabled,IsCorporativePrepaidCard,QuotaObjectType)");
            // Booleans concatenate as True or False. Message texts get single quotes doubled, so
            // It's becomes It''s; a null message throws NullReferenceException before any SQL
            // runs. Decimals use InvariantCulture, so 10.5 is written with a dot under any thread
            // culture. QuotaObjectType alone is unquoted and stored as its integer; Converter
            // turns it back with Enum.Parse.
            query.Append(@"Values('" + quotaInfo.QuotasState + "', '" + quotaInfo.QuotasType + "','" +
                         quotaInfo.SharedQuotas + "','" +
                        quotaInfo.WarningMessage.Replace(@"'", @"''") + "','" +
                        quotaInfo.WarningValue.ToString(CultureInfo.InvariantCulture) + "','" +
                        quotaInfo.BlockMessage.Replace(@"'", @"''") + "','" +
                        quotaInfo.WarnMessage.Replace(@"'", @"''") + "','" +
                        quotaInfo.DefaultCorporativeQuota.ToString(CultureInfo.InvariantCulture) + "','" +
                        quotaInfo.DefaultPersonalQuota.ToString(CultureInfo.InvariantCulture) + "','" +
                        quotaInfo.AllowAddPrepaidCard + "','" +
                        quotaInfo.ColorWarningValue.ToString(CultureInfo.InvariantCulture) + "','" +
                        quotaInfo.WarningEnabled + "','" +
                        quotaInfo.IsCorporativePrepaidCard + "'," +
                        (int)quotaInfo.QuotaObjectType +
                        ")");

            try
            {
                return db.Insert(query.ToString());
            }
            catch (Exception exc)
            {
                // Only the inner message is kept: the new Exception has no InnerException, so the
                // original type and stack trace are lost to callers.
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + exc.Message);
            }
        }

        /// <summary>
        /// Atualizar objeto de informações de cota
        /// </summary>
        /// <param name="quotaInfo">Objeto de informações de cota</param>
        public void Update(QuotaInfo quotaInfo)
        {

            DB db = new DB();

            StringBuilder query = new StringBuilder();
            // Same quoting and culture rules as Insert, so a row written by either method is read
            // back alike by Converter.
            query.Append(@"Update QuotaInfo Set QuotaState = '" + quotaInfo.QuotasState + "'," +
                                                "QuotasType = '" + quotaInfo.QuotasType +"'," +
                                                "SharedQuotas = '" + quotaInfo.SharedQuotas + "'," +
                                                "WarningMessage = '" + quotaInfo.WarningMessage.Replace(@"'", @"''") + "'," +
                                                "WarningValue = '" + quotaInfo.WarningValue.ToString(CultureInfo.InvariantCulture) + "'," +
                                                "BlockMessage = '" + quotaInfo.BlockMessage.Replace(@"'", @"''") + "'," +
                                                "WarnMessage = '" + quotaInfo.WarnMessage.Replace(@"'", @"''") + "'," +
                                                "defaultCorporativeQuota = '" + quotaInfo.DefaultCorporativeQuota.ToString(CultureInfo.InvariantCulture) + "'," +
                                                "DefaultPersonalQuota = '" + quotaInfo.DefaultPersonalQuota.ToString(CultureInfo.InvariantCulture) + "'," +
                                                "AllowAddPrepaidCard = '" + quotaInfo.AllowAddPrepaidCard + "'," +
                                                "ColorWarningValue = '" + quotaInfo.ColorWarningValue.ToString(CultureInfo.InvariantCulture) + "'," +
                                                "WarningEnabled = '" + quotaInfo.WarningEnabled + "'," + 
                                                "IsCorporativePrepaidCard = '" + quotaInfo.IsCorporativePrepaidCard + "'," +
                                                "QuotaObjectType=" + (int)quotaInfo.QuotaObjectType
                                            );

            // The leading space separates WHERE from the last assignment. Only rows whose
            // QuotaInfoID matches the object's are changed.
            query.Append(@" Where QuotaInfoID = '" + quotaInfo.QuotaInfoID + "' ");

            db.Update(query.ToString());
        }

        /// <summary>
        /// REmover todos os registros do repositório
        /// </summary>
        public void RemoveAll()
        {
            DB db = new DB();

            // No WHERE clause, so every QuotaInfo row is deleted.
            db.Remove("DELETE  From QuotaInfo");
        }

        /// <summary>
        /// Converter IDataReader para objeto de informações de cotas
        /// </summary>
        /// <param name="reader">Origem</param>
        /// <returns>Destino</returns>
        public QuotaInfo Converter(IDataReader reader)
        {
            // Convert.ToString turns a DBNull column into an empty string, while Convert.ToInt32,
            // ToBoolean and ToDecimal throw InvalidCastException on DBNull. Enum.Parse accepts the
            // stored number as text, so "2" yields the member whose value is 2, or an unnamed
            // value 2 if no member has it.
            return new QuotaInfo
                {
                    QuotaInfoID = Convert.ToInt32(reader["QuotaInfoID"]),
                    QuotasState = Convert.ToInt32(reader["QuotaState"]),
                    QuotasType = Convert.ToInt32(reader["QuotasType"]), 
                    SharedQuotas = Convert.ToBoolean(reader["SharedQuotas"]),
                    AllowAddPrepaidCard = Convert.ToBoolean(reader["AllowAddPrepaidCard"]),
                    WarningMessage = Convert.ToString(reader["WarningMessage"]),
                    ColorWarningValue = Convert.ToDecimal(reader["ColorWarningValue"]),
                    WarningValue = Convert.ToDecimal(reader["WarningValue"]),
                    BlockMessage = Convert.ToString(reader["BlockMessage"]),
                    WarnMessage = Convert.ToString(reader["WarnMessage"]),
                    DefaultCorporativeQuota = Convert.ToString(reader["DefaultCorporativeQuota"]),
                    DefaultPersonalQuota = Convert.ToString(reader["DefaultPersonalQuota"]),
                    WarningEnabled = Convert.ToBoolean(reader["WarningEnabled"]),
                    IsCorporativePrepaidCard = Convert.ToBoolean(reader["IsCorporativePrepaidCard"]),
                    QuotaObjectType = (QuotaObjectTypes) Enum.Parse(typeof(QuotaObjectTypes), reader["QuotaObjectType"].ToString())
                };
        }

        /// <summary>
        /// Callers through IRepositorioQuotaInfo get NotSupportedException here; Retrieve() is how
        /// this class reads a row without an id.
        /// </summary>
        public System.Collections.Generic.List<QuotaInfo> RetrieveAll() { throw new NotSupportedException(); }
    }
}
