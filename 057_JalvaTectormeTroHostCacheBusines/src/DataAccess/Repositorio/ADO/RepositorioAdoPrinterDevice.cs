/*
 * Maps printers between the PrintersDevices table and PrinterDevice objects. Most reads join
 * PrintersDevicesGroups, so each device comes back with its group and cost fields filled. Each
 * method builds its SQL by concatenation, runs it on a new DB and passes one of two row callbacks:
 * Converter for the joined column set, or ConverterPrinter for a bare PrintersDevices row. The
 * lookup methods differ only in their WHERE clause. For a device flagged as consolidated, both
 * callbacks load its consolidation record and then the main device through Retrieve, so one read
 * can trigger several more queries.
 */
using System; 
using System.Collections.Generic; 
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoPrinterDevice : IRepositorioPrinterDevice
    {
        /// <summary>
        /// Loads one device by ID together with its group. Because of the inner join, a device
        /// whose PrinterDeviceGroupID has no matching group row is not found by this method or by
        /// any other joined query here.
        /// </summary>
        public PrinterDevice Retrieve(int id)
        {
            DB db = new DB();

            // The select list names PrinterDeviceGroupID from both tables. The join condition
            // makes the two values equal, so Converter reading that name once gets the same group
            // ID from either side.
            PrinterDevice printerDevice = db.Retrieve<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber,p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort,p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated,p.PrinterDeviceGroupID,
                                     pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID Where p.PrinterDeviceID  = '" + id + "'", Converter);

            return printerDevice;
        }
        

        /// <summary>
        /// Reads only the PrintersDevices row without the join, so a device is found even when it
        /// has no group row. ConverterPrinter does not assign PrinterDeviceGroup.
        /// </summary>
        public PrinterDevice RetrievePrinterDevice(int id)
        {
            DB db = new DB();

            return db.Retrieve<PrinterDevice>("Select * from PrintersDevices where  PrinterDeviceID  = '" + id + "'", ConverterPrinter);
        }

        /// <summary>
        /// Every column is written, including PrinterDeviceID, so the caller chooses the ID.
        /// PrinterDeviceGroup must be non-null, because its ID is read while the statement is
        /// built.
        /// </summary>
        public int Insert(PrinterDevice printerDevice)
        {
            DB db = new DB();

	        StringBuilder s = new StringBuilder();
	        s.Append("Insert Into PrintersDevices (PrinterDeviceID, Name, SerialNumber, MacAddress, AddressName, AddressPort, IsLocal, IsUSBPort, AccountID, Disabled, ForceColor, IsConsolidated,PrinterDeviceGroupID)");
	        // Booleans are written through ToString as 'True' or 'False', and numbers as quoted
	        // digits, e.g. IsLocal true and AccountID 3 give 'True','3'. Every string field goes
	        // through EscapeSql.
	        s.Append("Values('" + printerDevice.PrinterDeviceID + "', '" + EscapeSql(printerDevice.Name) + "', '" + EscapeSql(printerDevice.SerialNumber) + "' ,'" + EscapeSql(printerDevice.MacAddress) + "','"
                                + EscapeSql(printerDevice.AddressName) + "','" + EscapeSql(printerDevice.AddressPort) + "','" + printerDevice.IsLocal.ToString() + "','" + printerDevice.IsUSBPort.ToString() + "','" + printerDevice.AccountID + "','" + printerDevice.Disabled.ToString() + "','" +
                                printerDevice.ForceColor + "','" + printerDevice.IsConsolidated.ToString() + "','" + printerDevice.PrinterDeviceGroup.PrinterDeviceGroupID + "')");

          

            int id;

	        try
	        {
		        id = db.Insert(s.ToString());
	        }
	        catch (Exception ex)
	        {
		        // Only the message of the underlying failure is kept in the new plain Exception.
		        throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
	        }

            return id;
        }

        /// <summary>
        /// Rewrites the row matched by PrinterDeviceID. AddressName is not among the columns set,
        /// so an update leaves its stored value as it is. PrinterDeviceGroup must be non-null,
        /// because its ID is read for the SET list.
        /// </summary>
        public void Update(PrinterDevice printerDevice)
        {
            DB db = new DB();

            StringBuilder s = new StringBuilder();
            s.Append("Update PrintersDevices Set Name = '" + EscapeSql(printerDevice.Name) + "' ,SerialNumber = '" + EscapeSql(printerDevice.SerialNumber) + "' ,MacAddress = '" + EscapeSql(printerDevice.MacAddress) + "' ,AddressPort = '" + EscapeSql(printerDevice.AddressPort) + "' ,IsLocal = '" + printerDevice.IsLocal.ToString()+ "',IsUSBPort = '" + printerDevice.IsUSBPort.ToString()+ "',AccountID = '" + printerDevice.AccountID.ToString()+ "',Disabled = '" + printerDevice.Disabled.ToString()+ "',ForceColor = '" + printerDevice.ForceColor.ToString()+ "',IsConsolidated = '" + printerDevice.IsConsolidated.ToString()+ "',PrinterDeviceGroupID = '" + printerDevice.PrinterDeviceGroup.PrinterDeviceGroupID.ToString()+ "'");
            s.Append("Where PrinterDeviceID = '" + printerDevice.PrinterDeviceID + "' ");
	        db.Update(s.ToString());
        }

        public void RemoveAll()
        {
            DB db = new DB();
            // There is no filter, so every device row is deleted.
            db.Remove("DELETE  From PrintersDevices");
            
        }

        /// <summary>
        /// Returns every device that has a matching group row, each one built by Converter. A
        /// consolidated device adds its own consolidation and main-device queries for its row.
        /// </summary>
        public List<PrinterDevice> RetrieveAll()
        {
            DB db = new DB();
            List<PrinterDevice> printerDeviceList = db.RetrieveAll<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber,p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort,p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated,p.PrinterDeviceGroupID,
                                        pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID", Converter);

            return printerDeviceList;
        }

        #region RetrieveBy
    

        /// <summary>
        /// Looks up by serial number alone, with the value escaped like every string parameter in
        /// this class.
        /// </summary>
        public PrinterDevice RetrieveBySerialNumber(string serialNumber)
        {
            DB db = new DB();

            PrinterDevice printerDevice = db.Retrieve<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber, p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort, p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated, p.PrinterDeviceGroupID,
                                     pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID Where SerialNumber  = '" + EscapeSql(serialNumber) + "'", Converter);

            return printerDevice;
        }

        /// <summary>
        /// Address name and port must both match. Both are compared as text, so 9100 and ' 9100'
        /// are different values.
        /// </summary>
        public PrinterDevice RetrieveByAddress(string address, string addressPort)
        {
            DB db = new DB();

            PrinterDevice printerDevice = db.Retrieve<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber,p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort,p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated,p.PrinterDeviceGroupID,
                                     pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID Where AddressName  = '" + EscapeSql(address) + "' AND AddressPort='" + EscapeSql(addressPort) + "'", Converter);


            return printerDevice;
        }

        /// <summary>
        /// Narrows the address and port match with the serial number, and all three conditions must
        /// hold.
        /// </summary>
        public PrinterDevice RetrieveByAddressAndSerialNumber(string address, string addressPort, string serialNumber)
        {
            DB db = new DB();

            PrinterDevice printerDevice = db.Retrieve<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber,p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort,p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated,p.PrinterDeviceGroupID,
                                     pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID Where AddressName  = '" + EscapeSql(address) + "' AND AddressPort='" + EscapeSql(addressPort) + "' AND SerialNumber ='" + EscapeSql(serialNumber) + "'", Converter);

            return printerDevice;
        }

        /// <summary>
        /// Like the serial-number variant, but the third condition is the MAC address.
        /// </summary>
        public PrinterDevice RetrieveByAddressAndMacAddress(string address, string addressPort, string macAddress)
        {
            DB db = new DB();

            PrinterDevice printerDevice = db.Retrieve<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber,p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort,p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated,p.PrinterDeviceGroupID,
                                     pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID Where AddressName  = '" + EscapeSql(address) + "' AND AddressPort='" + EscapeSql(addressPort) + "' AND MacAddress ='" + EscapeSql(macAddress) + "'", Converter);

            return printerDevice;
        }

        /// <summary>
        /// The model is compared with the device's Name column.
        /// </summary>
        public PrinterDevice RetrieveByAddressAndModel(string address, string addressPort, string model)
        {
            string name = model;
            //Tratando Model do Dispositivo
            if (model != null && model.Contains("'"))
            {
                // The model is escaped here by hand, doubling quotes exactly as EscapeSql does,
                // e.g. HP 4' becomes HP 4''. The result, name, is spliced into the query instead
                // of the raw model.
                name = model.Replace("'", "''");
            }

            DB db = new DB();

            PrinterDevice printerDevice = db.Retrieve<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber, p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort, p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated, p.PrinterDeviceGroupID,
                                     pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID  Where AddressName  = '" + EscapeSql(address) + "' AND AddressPort='" + EscapeSql(addressPort) + "' AND Name ='" + name + "'", Converter);

            return printerDevice;
        }

        /// <summary>
        /// Here the model is escaped through EscapeSql directly, which gives the same text as the
        /// hand-made escape in the sibling methods. All four conditions must match.
        /// </summary>
        public PrinterDevice RetrieveByAddressModelAndSerialNumber(string address, string addressPort, string model, string serialNumber)
        {
            DB db = new DB();

            PrinterDevice printerDevice = db.Retrieve<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber, p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort, p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated, p.PrinterDeviceGroupID,
                                     pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID  Where AddressName  = '" + EscapeSql(address) + "' AND AddressPort='" + EscapeSql(addressPort) + "' AND Name ='" + EscapeSql(model) + "' AND  SerialNumber  = '" + EscapeSql(serialNumber) + "'", Converter);

            return printerDevice;
        }

        public PrinterDevice RetrieveByAddressModelAndMacAddress(string address, string addressPort, string model, string macAddress)
        {
            string name = model;
            //Tratando Model do Dispositivo
            if (model != null && model.Contains("'"))
            {
                // This is the same hand-made quote doubling as in RetrieveByAddressAndModel, and
                // name is then used in the Name comparison.
                name = model.Replace("'", "''");
            }

            DB db = new DB();

            PrinterDevice printerDevice = db.Retrieve<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber, p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort, p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated, p.PrinterDeviceGroupID,
                                     pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID  Where AddressName  = '" + EscapeSql(address) + "' AND AddressPort='" + EscapeSql(addressPort) + "' AND Name ='" + name + "' AND  MacAddress  = '" + EscapeSql(macAddress) + "'", Converter);

            return printerDevice;
        }

        public PrinterDevice RetrieveByMacAddress(string macAddress)
        {
            DB db = new DB();

            // The MAC column is qualified with p, and the match is exact text after escaping, so a
            // MAC written with another separator or letter case in the table may not match.
            PrinterDevice printerDevice = db.Retrieve<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber, p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort, p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated, p.PrinterDeviceGroupID,
                                     pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID Where p.MacAddress  = '" + EscapeSql(macAddress) + "'", Converter);

            return printerDevice;
        }

        public PrinterDevice RetrieveByMacAddressAndSerialNumber(string macAddress, string serialNumber)
        {
            DB db = new DB();

            // Both the MAC address and the serial number must match.
            PrinterDevice printerDevice = db.Retrieve<PrinterDevice>(@"select p.PrinterDeviceID, p.Name, p.SerialNumber, p.MacAddress, p.AddressName, p.AddressPort, p.IsLocal, p.IsUSBPort, p.AccountID, p.Disabled, p.ForceColor, p.IsConsolidated, p.PrinterDeviceGroupID,
                                     pd.PrinterDeviceGroupID, pd.PrinterDeviceGroupName, pd.IsDefault, pd.CostScan, pd.CostSentFax, pd.CostColorLevelID, pd.CostLevel1, pd.CostLevel2, pd.CostLevel3 from PrintersDevices as p inner join PrintersDevicesGroups as pd on p.PrinterDeviceGroupID = pd.PrinterDeviceGroupID Where p.MacAddress  = '" + EscapeSql(macAddress) + "' AND SerialNumber  = '" + EscapeSql(serialNumber) + "'", Converter);

            return printerDevice;
        }

        #endregion
        #region Converter
        /// <summary>
        /// Row callback for RetrievePrinterDevice. It fills only the device columns, because the
        /// bare query returns no group columns, and it leaves PrinterDeviceGroup unassigned.
        /// </summary>
        private PrinterDevice ConverterPrinter(IDataReader reader)
        {

            
            PrinterDevice printerDevice = new PrinterDevice();

            printerDevice.PrinterDeviceID = Convert.ToInt32(reader["PrinterDeviceID"]);
            printerDevice.Name = Convert.ToString(reader["Name"]);
            printerDevice.SerialNumber = Convert.ToString(reader["SerialNumber"]);
            printerDevice.MacAddress = Convert.ToString(reader["MacAddress"]);
            printerDevice.AddressName = Convert.ToString(reader["AddressName"]);
            printerDevice.AddressPort = Convert.ToString(reader["AddressPort"]);
            printerDevice.IsLocal = Convert.ToBoolean(reader["IsLocal"]);
            printerDevice.IsUSBPort = Convert.ToBoolean(reader["IsUSBPort"]);
            printerDevice.AccountID = Convert.ToInt32(reader["AccountID"]);
            printerDevice.Disabled = Convert.ToBoolean(reader["Disabled"]);
            printerDevice.ForceColor = Convert.ToInt32(reader["ForceColor"]);
            printerDevice.IsConsolidated = Convert.ToBoolean(reader["IsConsolidated"]);
            
            // The list is always created, so callers get an empty list rather than null when a
            // device is not consolidated or has no consolidation record.
            printerDevice.ConsolidatedPrintersDevicesList = new List<PrinterDevice>();

            if (printerDevice.IsConsolidated)
            {
                RepositorioAdoPrinterDeviceConsolidation repositorioAdoPrinterDeviceConsolidation = new RepositorioAdoPrinterDeviceConsolidation();

                // The consolidation record is looked up by this device's own ID, and if none is
                // found the list stays empty.
                PrinterDeviceConsolidation printerDeviceConsolidation = repositorioAdoPrinterDeviceConsolidation.Retrieve(printerDevice.PrinterDeviceID);

                if (printerDeviceConsolidation != null)
                {
                    // The main device is loaded through Retrieve, which uses the joined query and
                    // Converter, so it arrives with its group filled. If that main device is
                    // itself consolidated, its own main device is loaded the same way, and each
                    // further link adds another pair of queries.
                    PrinterDevice printerDeviceMainConsolidated = Retrieve(printerDeviceConsolidation.PrinterDeviceMainID);

                    printerDevice.ConsolidatedPrintersDevicesList.Add(printerDeviceMainConsolidated);

                }
            }

            return printerDevice;
        }

        /// <summary>
        /// Row callback for every joined query. It reads the device columns plus the group columns
        /// from the join, so any new query that uses Converter must select all of those names.
        /// </summary>
        public PrinterDevice Converter(IDataReader reader)
        {
            
            PrinterDevice printerDevice = new PrinterDevice();

            // A NULL in any of the integer or boolean columns makes Convert throw, while a NULL in
            // a text column becomes an empty string.
            printerDevice.PrinterDeviceID = Convert.ToInt32(reader["PrinterDeviceID"]);
            printerDevice.Name = Convert.ToString(reader["Name"]);
            printerDevice.SerialNumber = Convert.ToString(reader["SerialNumber"]);
            printerDevice.MacAddress = Convert.ToString(reader["MacAddress"]);
            printerDevice.AddressName = Convert.ToString(reader["AddressName"]);
            printerDevice.AddressPort = Convert.ToString(reader["AddressPort"]);
            printerDevice.IsLocal = Convert.ToBoolean(reader["IsLocal"]);
            printerDevice.IsUSBPort = Convert.ToBoolean(reader["IsUSBPort"]);
            printerDevice.AccountID = Convert.ToInt32(reader["AccountID"]);
            printerDevice.Disabled = Convert.ToBoolean(reader["Disabled"]);
            printerDevice.ForceColor = Convert.ToInt32(reader["ForceColor"]);
            printerDevice.IsConsolidated = Convert.ToBoolean(reader["IsConsolidated"]);
            RepositorioAdoPrinterDeviceGroup repositorioAdoPrinterDeviceGroup = new RepositorioAdoPrinterDeviceGroup();
            Convert.ToInt32(reader["PrinterDeviceGroupID"]);
            printerDevice.PrinterDeviceGroup = new PrinterDeviceGroup();

            printerDevice.PrinterDeviceGroup = new PrinterDeviceGroup();
            // The group is built from the joined group columns rather than by a separate group
            // query. The cost columns go through Convert.ToDecimal, so none of them may be NULL.
            printerDevice.PrinterDeviceGroup.PrinterDeviceGroupID = Convert.ToInt32(reader["PrinterDeviceGroupID"]);
            printerDevice.PrinterDeviceGroup.PrinterDeviceGroupName = Convert.ToString(reader["PrinterDeviceGroupName"]);
            printerDevice.PrinterDeviceGroup.IsDefault = Convert.ToBoolean(reader["IsDefault"]);
            printerDevice.PrinterDeviceGroup.CostScan = Convert.ToDecimal(reader["CostScan"]);
            printerDevice.PrinterDeviceGroup.CostSentFax = Convert.ToDecimal(reader["CostSentFax"]);
            printerDevice.PrinterDeviceGroup.CostColorLevelID = Convert.ToInt32(reader["CostColorLevelID"]);
            printerDevice.PrinterDeviceGroup.CostLevel1 = Convert.ToDecimal(reader["CostLevel1"]);
            printerDevice.PrinterDeviceGroup.CostLevel2 = Convert.ToDecimal(reader["CostLevel2"]);
            printerDevice.PrinterDeviceGroup.CostLevel3 = Convert.ToDecimal(reader["CostLevel3"]);
            // The list is created before the consolidation check, so it is never null, just as in
            // ConverterPrinter.
            printerDevice.ConsolidatedPrintersDevicesList = new List<PrinterDevice>();

            if (printerDevice.IsConsolidated)
            {
               RepositorioAdoPrinterDeviceConsolidation repositorioAdoPrinterDeviceConsolidation = new RepositorioAdoPrinterDeviceConsolidation();

               PrinterDeviceConsolidation printerDeviceConsolidation = repositorioAdoPrinterDeviceConsolidation.Retrieve(printerDevice.PrinterDeviceID);

               if (printerDeviceConsolidation != null)
               {
                   // This calls Retrieve, which calls Converter again, so a consolidated main
                   // device recurses one level further for each link in the chain.
                   PrinterDevice printerDeviceMainConsolidated = Retrieve(printerDeviceConsolidation.PrinterDeviceMainID);

                   printerDevice.ConsolidatedPrintersDevicesList.Add(printerDeviceMainConsolidated);
               }
            }

            return printerDevice;
        }
        #endregion

        /// <summary>
        /// Doubles single quotes, e.g. a'b becomes a''b, and returns null for null. A null then
        /// concatenates as an empty string, so the SQL compares against ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
