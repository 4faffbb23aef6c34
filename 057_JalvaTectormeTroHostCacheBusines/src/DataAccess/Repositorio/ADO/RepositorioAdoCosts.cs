/*
 * Reads and writes price rows in the Costs table, keyed by the pair PrinterDeviceGroupID and
 * PaperSizeID. Each method builds SQL text and runs it on a new DB instance. The four decimal
 * prices are formatted with the invariant culture, so the SQL does not depend on the machine's
 * regional settings. Converter turns a row back into a Costs object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoCosts : IRepositorioCosts, IRepositorio<Costs>
    {
        public Costs RetrieveByGroupIDAndPaperSizeID(int groupId, int paperSizeId)
        {
            DB banco = new DB();
            // Returns the first row for the group and paper size, or null when there is none.
            return banco.Retrieve("Select * From " + "Costs" +
                                  " Where " + "PrinterDeviceGroupID" + "    = '" + groupId.ToString() +
                                  "' AND " + "PaperSizeID" + "  ='" + paperSizeId.ToString() +
                                  "'", Converter);
        }

        public void Remove()
        {
            DB banco = new DB();

            // Deletes every cost row.
            banco.Remove("DELETE From " + "Costs");
        }

        public int Insert(Costs cost)
        {
            DB banco = new DB();
            StringBuilder sbQuery = new StringBuilder();

            sbQuery.Append("Insert Into " + "Costs" + " (" + "PrinterDeviceGroupID" + ", " + "PaperSizeID" + ", " + "CostMono" + ", " + "CostColor" + ", " + "CostDuplexMono" + ", " + "CostDuplexColor" + ")");

            // InvariantCulture keeps a dot as the decimal separator: 0.15m is written as '0.15'
            // even where the current culture would give '0,15' and split or break the value in the
            // SQL text.
            sbQuery.Append("Values('" + cost.PrinterDeviceGroupID.ToString() + "', '" + cost.PaperSizeID.ToString()
                                      + "' ,'" + cost.CostMono.ToString(CultureInfo.InvariantCulture) + "',"
                                      + "'" + cost.CostColor.ToString(CultureInfo.InvariantCulture) + "'," +
                                      "'" + cost.CostDuplexMono.ToString(CultureInfo.InvariantCulture) + "',"
                                      + "'" + cost.CostDuplexColor.ToString(CultureInfo.InvariantCulture) + "')");

            var insertedId = 0;
            try 
            {
                // Returns the identity DB.Insert reads after the insert, or 0 when it is DBNull.
                insertedId = banco.Insert(sbQuery.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
            }
            return insertedId;
        }

        public void Update(Costs costs)
        {
            DB banco = new DB();
            StringBuilder sbQuery = new StringBuilder();

            sbQuery.Append("Update " + "Costs" + " Set " + "CostMono" + " = '" + costs.CostMono.ToString(CultureInfo.InvariantCulture)
                                                                     + "' ," + "CostColor" + " = '" + costs.CostColor.ToString(CultureInfo.InvariantCulture)
                                                                     + "' ," + "CostDuplexMono" + " = '" + costs.CostDuplexMono.ToString(CultureInfo.InvariantCulture)
                                                                     + "',"+ "CostDuplexColor" + " = '" + costs.CostDuplexColor.ToString(CultureInfo.InvariantCulture) + "'");

            // The row is found by the key pair, and the keys themselves are never changed here.
            sbQuery.Append("Where " + "PaperSizeID" + "   = '" + costs.PaperSizeID.ToString() +
                           "' AND  " + "PrinterDeviceGroupID" + " ='" + costs.PrinterDeviceGroupID.ToString() + "'");

            banco.Update(sbQuery.ToString());
        }

        public List<Costs> RetrieveAll()
        {
            DB banco = new DB();
            return banco.RetrieveAll("Select * From " + "Costs", Converter);
        }

        public List<Costs> RetrieveByGroupId(int groupID)
        {
            DB banco = new DB();
            // Returns the rows for every paper size of one group, or an empty list when none
            // exist.
            return banco.RetrieveAll("Select * From " + "Costs" +
                                     " Where " + "PrinterDeviceGroupID" + "  = '" + groupID.ToString() + "'", Converter);
        }

        #region Converter

        /// <summary>
        /// Convert.ToDecimal and Convert.ToInt32 throw on a NULL column, so every key and price
        /// column must hold a value for a row to be read.
        /// </summary>
        public Costs Converter(IDataReader reader)
        {
            return new Costs
            {
                PrinterDeviceGroupID = Convert.ToInt32(reader["PrinterDeviceGroupID"]),
                PaperSizeID = Convert.ToInt32(reader["PaperSizeID"]),
                CostMono = Convert.ToDecimal(reader["CostMono"]),
                CostColor = Convert.ToDecimal(reader["CostColor"]),
                CostDuplexMono = Convert.ToDecimal(reader["CostDuplexMono"]),
                CostDuplexColor = Convert.ToDecimal(reader["CostDuplexColor"])
            };
        }

        #endregion

        /// <summary>
        /// Lookup by a single id is not supported, so callers use the group and paper-size pair
        /// instead.
        /// </summary>
        public Costs Retrieve(int id) { throw new NotSupportedException(); }
    }
}
