/*
 * Stores per-driver DraftQuality values in the DriversQualities table, keyed by DriverID. Each
 * call builds SQL text with quoted inline values and runs it through a fresh DB helper. Insert and
 * Update double single quotes in DriverName on a local copy, and reads map each row through
 * Converter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoDriversQualities : IRepositorioDriversQualities
    {
        /// <summary>
        /// Looks up the row for one driver, with the id written as a quoted literal.
        /// </summary>
        public DriversQualities Retrieve(int id)
        {
            var db = new DB();
            return db.Retrieve("Select * From DriversQualities Where DriverID = '" + id.ToString() + "'", Converter);
        }
       

        /// <summary>
        /// Returns what DB.Insert yields. Failures are rethrown as a new Exception that carries
        /// only the original message.
        /// </summary>
        public int Insert(DriversQualities driversQualities)
        {
            var db = new DB();

            var sql = new StringBuilder();
            // handle scape para single quote
            string driverName = driversQualities.DriverName;
            if (driversQualities.DriverName != null && driversQualities.DriverName.Contains("'"))
            {
                // The escaped name goes into a local copy, so the caller's object is left as it
                // was.
                driverName = driversQualities.DriverName.Replace("'", "''");
            }

            sql.Append("Insert Into DriversQualities (DriverID, DriverName, DraftQuality)");
            sql.Append("Values('" + driversQualities.DriverID + "', '" + driverName + "', '" + driversQualities.DraftQuality + "')");



            try
            {
                return db.Insert(sql.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);

            }

        }

        /// <summary>
        /// Overwrites DriverName and DraftQuality for the matching DriverID. A name such as
        /// D'Angelo is written as D''Angelo in the statement and stored as D'Angelo.
        /// </summary>
        public void Update(DriversQualities driversQualities)
        {

            var db = new DB();

            var sql = new StringBuilder();
            // handle scape para single quote
            string driverName = driversQualities.DriverName;
            if (driversQualities.DriverName != null && driversQualities.DriverName.Contains("'"))
            {
                // Escaped on a local copy, as in Insert.
                driverName = driversQualities.DriverName.Replace("'", "''");
            }


            sql.Append("Update DriversQualities Set DriverName = '" + driverName + "' ,DraftQuality = '" + driversQualities.DraftQuality.ToString() + "'");
            sql.Append("Where DriverID = '" + driversQualities.DriverID.ToString() + "' ");





            db.Update(sql.ToString());


        }
        /// <summary>
        /// Returns every row in the table, each mapped by Converter.
        /// </summary>
        public List<DriversQualities> RetrieveAll()
        {
            var db = new DB();
            return db.RetrieveAll("Select * From DriversQualities", Converter);

        }

        public void Remove()
        {
            var db = new DB();
            db.Retrieve("DELETE From DriversQualities", Converter);
        }


        /// <summary>
        /// Because the queries use Select *, the column names read here must match the table's own:
        /// DriverID and DraftQuality are read as Int32, DriverName as text.
        /// </summary>
        public DriversQualities Converter(IDataReader reader)
        {
            return new DriversQualities
            {

                DriverID = Convert.ToInt32(reader["DriverID"]),
                DriverName = Convert.ToString(reader["DriverName"]),
                DraftQuality = Convert.ToInt32(reader["DraftQuality"])
            };
        }
    }

}
