/*
 * Persists printer device groups, each with a name, a default flag and a set of cost figures, in
 * the PrintersDevicesGroups table. Insert and Update build SQL by concatenating values, doubling
 * apostrophes in the name and formatting every decimal cost with the invariant culture. Reads pass
 * Converter to DB so each row becomes a PrinterDeviceGroup. RetrieveDefault finds the flagged
 * default group, and RetrieveAll returns every row.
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
    public class RepositorioAdoPrinterDeviceGroup : IRepositorioPrinterDeviceGroup
    {

        public PrinterDeviceGroup Retrieve(int id)
        {
            DB db = new DB();
            return db.Retrieve<PrinterDeviceGroup>("Select * From PrintersDevicesGroups Where PrinterDeviceGroupID  = '" + id.ToString() + "'", Converter);
        }

        public PrinterDeviceGroup RetrieveDefault()
        {
            DB db = new DB();
            // Insert and Update write the flag as bool.ToString text (True or False), and this
            // query selects the rows where it is set. When several rows are flagged, which one
            // comes back is left to DB.Retrieve and the database.
            return db.Retrieve<PrinterDeviceGroup>("Select * From PrintersDevicesGroups Where IsDefault = 'true'", Converter);
        }

        public void RemoveAll()
        {
            DB db = new DB();
            db.Remove("DELETE From PrintersDevicesGroups");
        }

        public int Insert(PrinterDeviceGroup printerDeviceGroup)
        {

            // Only the name needs escaping, done by doubling apostrophes; every other value is a
            // number or a bool, and their text holds no quote.
            string printerDeviceGroupName = printerDeviceGroup.PrinterDeviceGroupName;
            if (printerDeviceGroup.PrinterDeviceGroupName != null)
                if (printerDeviceGroup.PrinterDeviceGroupName.Contains("'"))
                    printerDeviceGroupName = printerDeviceGroup.PrinterDeviceGroupName.Replace("'", "''");
            
            DB db = new DB();
            StringBuilder query = new StringBuilder();
            query.Append("Insert Into PrintersDevicesGroups (PrinterDeviceGroupID, PrinterDeviceGroupName,  IsDefault,CostScan, CostSentFax, CostColorLevelID , CostLevel1, CostLevel2, CostLevel3)");
            // Decimal costs use the invariant culture so the separator is a dot: a CostScan of
            // 0.25 is written as 0.25, not 0,25, when the thread culture uses a comma.
            // CostColorLevelID is an integer and needs no culture.
            query.Append("Values('" + printerDeviceGroup.PrinterDeviceGroupID + "','" + printerDeviceGroupName + "','" + printerDeviceGroup.IsDefault.ToString() + "','" + printerDeviceGroup.CostScan.ToString(System.Globalization.CultureInfo.InvariantCulture) + "','" + printerDeviceGroup.CostSentFax.ToString(System.Globalization.CultureInfo.InvariantCulture) + "','" + printerDeviceGroup.CostColorLevelID + "','" + printerDeviceGroup.CostLevel1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "','" + printerDeviceGroup.CostLevel2.ToString(System.Globalization.CultureInfo.InvariantCulture) + "','" + printerDeviceGroup.CostLevel3.ToString(System.Globalization.CultureInfo.InvariantCulture) + "')");

            int result = 0;
            try
            {
                result = db.Insert(query.ToString());
            }
            catch (Exception ex)
            {

                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
            }

            return result;
        }

        public void Update(PrinterDeviceGroup printerDeviceGroup)
        {
            string printerDeviceGroupName = printerDeviceGroup.PrinterDeviceGroupName;
            if (printerDeviceGroup.PrinterDeviceGroupName != null)
                if (printerDeviceGroup.PrinterDeviceGroupName.Contains("'"))
                    printerDeviceGroupName = printerDeviceGroup.PrinterDeviceGroupName.Replace("'", "''");
           
            DB db = new DB();
            StringBuilder query = new StringBuilder();
            query.Append("Update PrintersDevicesGroups Set PrinterDeviceGroupName = '" + printerDeviceGroupName + "',IsDefault = '" + printerDeviceGroup.IsDefault.ToString() + "',CostScan = '" + printerDeviceGroup.CostScan.ToString(System.Globalization.CultureInfo.InvariantCulture) + "',CostSentFax = '" + printerDeviceGroup.CostSentFax.ToString(System.Globalization.CultureInfo.InvariantCulture) + "',CostColorLevelID = '" + printerDeviceGroup.CostColorLevelID.ToString() + "',CostLevel1 = '" + printerDeviceGroup.CostLevel1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "',CostLevel2 = '" + printerDeviceGroup.CostLevel2.ToString(System.Globalization.CultureInfo.InvariantCulture) + "',CostLevel3 = '" + printerDeviceGroup.CostLevel3.ToString(System.Globalization.CultureInfo.InvariantCulture) + "'");
            // The WHERE clause keys on the group ID, so Update never changes the ID itself; when
            // no row has that ID, nothing is changed.
            query.Append("Where PrinterDeviceGroupID = '" + printerDeviceGroup.PrinterDeviceGroupID.ToString() + "' ");
           
            db.Update(query.ToString());
        }

        public List<PrinterDeviceGroup> RetrieveAll()
        {
            DB db = new DB();
            // Returns every group, with no ordering clause.
            return db.RetrieveAll<PrinterDeviceGroup>("Select * From PrintersDevicesGroups ", Converter);
        }

        public PrinterDeviceGroup Converter(IDataReader reader)
        {
            // Each cost goes through Convert.ToDecimal, and IsDefault through Convert.ToBoolean,
            // which accepts either a boolean value or True/False text, so the mapping works
            // whichever form the column returns.
            PrinterDeviceGroup printerDeviceGroup = new PrinterDeviceGroup()
            {
                PrinterDeviceGroupID = Convert.ToInt32(reader["PrinterDeviceGroupID"]),
                PrinterDeviceGroupName = Convert.ToString(reader["PrinterDeviceGroupName"]),
                IsDefault = Convert.ToBoolean(reader["IsDefault"]),
                CostScan = Convert.ToDecimal(reader["CostScan"]),
                CostSentFax = Convert.ToDecimal(reader["CostSentFax"]),
                CostColorLevelID = Convert.ToInt32(reader["CostColorLevelID"]),
                CostLevel1 = Convert.ToDecimal(reader["CostLevel1"]),
                CostLevel2 = Convert.ToDecimal(reader["CostLevel2"]),
                CostLevel3 = Convert.ToDecimal(reader["CostLevel3"])

            };
            return printerDeviceGroup;
        }
    }
}
