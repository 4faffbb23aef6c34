/*
 * Stores and reads links between a consolidated printer device ID and its main device ID in the
 * PrintersDevicesConsolidation table. Each call opens its own DB instance. Insert writes both
 * integers as quoted literals, and Retrieve maps a row back through Converter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Business.Entities;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoPrinterDeviceConsolidation : IRepositorioPrinterDeviceConsolidation
    {
        public PrinterDeviceConsolidation Retrieve(int id)
        {
            DB db = new DB();
            // Filters on the consolidated ID, so that column is the lookup key for a link.
            return db.Retrieve<PrinterDeviceConsolidation>("Select * From PrintersDevicesConsolidation Where PrinterDeviceConsolidatedID = '" + id.ToString() + "'", Converter);
        }

        public int Insert(PrinterDeviceConsolidation printerDeviceConsolidation)
        {
            DB db = new DB();
            StringBuilder query = new StringBuilder();

            query.Append("Insert Into PrintersDevicesConsolidation (PrinterDeviceConsolidatedID, PrinterDeviceMainID) ");
            query.Append("Values('" + printerDeviceConsolidation.PrinterDeviceConsolidatedID + "', '" + printerDeviceConsolidation.PrinterDeviceMainID + "')");

            int result = 0;
            try
            {
                // Errors are rewrapped as a plain Exception holding only the original message, so
                // callers see one exception type for every insert failure.
                result = db.Insert(query.ToString());
            }
            catch (Exception ex)
            {

                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
            }

            return result;
        }

        public void Update(PrinterDeviceConsolidation printerDeviceConsolidation)
        {
        }

        public void RemoveAll()
        {
            DB db = new DB();
            // Clears the whole table, with no filter.
            db.Remove("DELETE From PrintersDevicesConsolidation");
        }

        public List<PrinterDeviceConsolidation> RetrieveAll()
        {

            throw new NotImplementedException();
        }



        public PrinterDeviceConsolidation Converter(IDataReader reader)
        {
            PrinterDeviceConsolidation printerDeviceConsolidation = new PrinterDeviceConsolidation()
            {
                PrinterDeviceConsolidatedID = Convert.ToInt32(reader["PrinterDeviceConsolidatedID"]),
                PrinterDeviceMainID = Convert.ToInt32(reader["PrinterDeviceMainID"])
            };


            return printerDeviceConsolidation;
        }
    }
}
