/*
 * Reads and writes print queues in the PrintersQueues table, where each queue is tied to a machine
 * and a printer device. Insert and Update double apostrophes in the four text fields before
 * splicing them into SQL, and take the device ID from the nested PrinterDevice object. Lookups by
 * ID, by share name plus machine name, or by queue name all map rows through Converter. Converter
 * fills the queue's scalar fields and then loads its PrinterDevice through
 * RepositorioAdoPrinterDevice. Each method works on its own DB instance.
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
    public class RepositorioAdoPrinterQueue : IRepositorioPrinterQueue
    {
        public PrinterQueue Retrieve(int id)
        {
            DB db = new DB();
            return db.Retrieve<PrinterQueue>("Select * From PrintersQueues Where PrinterQueueID  = '" + id.ToString() + "'", Converter);
        }

        public int Insert(PrinterQueue printerQueue)
        {
            // ShareName, Name, Driver and Port are each escaped the same way, so a name like Lab's
            // becomes Lab''s; a null value stays null and concatenates as an empty string.
            string shareName = printerQueue.ShareName;
            if (printerQueue.ShareName != null)
                if (printerQueue.ShareName.Contains("'"))
                    shareName = printerQueue.ShareName.Replace("'", "''");
            string name = printerQueue.Name;
            if (printerQueue.Name != null)
                if (printerQueue.Name.Contains("'"))
                    name = printerQueue.Name.Replace("'", "''");
            string driver = printerQueue.Driver;
            if (printerQueue.Driver != null)
                if (printerQueue.Driver.Contains("'"))
                    driver = printerQueue.Driver.Replace("'", "''");
            string port = printerQueue.Port;
            if (printerQueue.Port != null)
                if (printerQueue.Port.Contains("'"))
                    port = printerQueue.Port.Replace("'", "''");
            DB db = new DB();
            StringBuilder query = new StringBuilder();
            query.Append("Insert Into PrintersQueues (PrinterQueueID,PrinterDeviceID, MachineID, TypeID, Name, Driver, Port, ShareName, KeyIdentication, Removed)");
            // PrinterDevice must be set before the call: its PrinterDeviceID is read directly, and
            // a null object throws NullReferenceException. The column is spelled KeyIdentication
            // while the property is KeyIdentification, and Removed is written as True or False
            // text.
            query.Append("Values('" + printerQueue.PrinterQueueID + "','" + printerQueue.PrinterDevice.PrinterDeviceID + "', '" + printerQueue.MachineID + "' ,'" + printerQueue.TypeID + "','" + name + "','" + driver + "','" + port + "','" + shareName + "','" + printerQueue.KeyIdentification + "','" + printerQueue.Removed.ToString() + "')");

            int result = 0;
            try
            {
                result = db.Insert(query.ToString());
            }
            catch (Exception ex)
            {

                // Any failure is wrapped in a plain Exception that keeps only the original
                // message.
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
            }

            return result;
        }

        public void Update(PrinterQueue printerQueue)
        {

            string shareName = printerQueue.ShareName;
            if (printerQueue.ShareName != null)
                if (printerQueue.ShareName.Contains("'"))
                    shareName = printerQueue.ShareName.Replace("'", "''");
            string name = printerQueue.Name;
            if (printerQueue.Name != null)
                if (printerQueue.Name.Contains("'"))
                    name = printerQueue.Name.Replace("'", "''");
            string driver = printerQueue.Driver;
            if (printerQueue.Driver != null)
                if (printerQueue.Driver.Contains("'"))
                    driver = printerQueue.Driver.Replace("'", "''");
            string port = printerQueue.Port;
            if (printerQueue.Port != null)
                if (printerQueue.Port.Contains("'"))
                    port = printerQueue.Port.Replace("'", "''");
           
            DB db = new DB();
            StringBuilder query = new StringBuilder();
            // Every column except PrinterQueueID is rewritten from the object, so fields left
            // unset on the instance overwrite stored values. The same PrinterDevice requirement as
            // Insert applies.
            query.Append("Update PrintersQueues Set PrinterDeviceID = '" + printerQueue.PrinterDevice.PrinterDeviceID.ToString() + "' " +
                                                  ",MachineID = '" + printerQueue.MachineID.ToString() + "' " +
                                                  ",TypeID = '" + printerQueue.TypeID.ToString() + "' " +
                                                  ",Name = '" + name + "' " +
                                                  ",Driver = '" + driver + "'" +
                                                  ",Port = '" + port + "'" +
                                                  ",ShareName = '" + shareName + "'" +
                                                  ",KeyIdentication = '" + printerQueue.KeyIdentification.ToString() + "'" +
                                                  ",Removed = '" + printerQueue.Removed.ToString() + "' ");
            // PrinterQueueID selects the row and is not itself updated.
            query.Append("Where PrinterQueueID = '" + printerQueue.PrinterQueueID.ToString() + "' ");
            db.Update(query.ToString());
        }

        public void RemoveAll()
        {
            DB db = new DB();
            db.Remove("DELETE  From PrintersQueues");
        }

        public List<PrinterQueue> RetrieveAll()
        {
            throw new NotImplementedException();
        }

        public PrinterQueue RetrieveByShareNameAndServer(string shared, string server)
        {
            // Both inputs are escaped separately; a null share or server becomes an empty literal
            // and so matches only an empty ShareName or MachineName.
            string filter = shared;
            if (shared != null)
                if (shared.Contains("'"))
                    filter = shared.Replace("'", "''");
            string serverFilter = server;
            if (server != null)
                if (server.Contains("'"))
                    serverFilter = server.Replace("'", "''");
            DB db = new DB();

            // The machine-name and share-name tests sit in the INNER JOIN's ON clause, so only
            // queues whose machine row has that name and whose ShareName matches come back, and
            // queues with no Machines row are dropped. The column list names every field Converter
            // reads, including PrinterDeviceID for the nested lookup.
            string sqlQuery = "SELECT  PrintersQueues.PrinterQueueID" +
                              ", PrintersQueues.PrinterDeviceID" +
                              ", PrintersQueues.MachineID" +
                              ", PrintersQueues.Port" +
                              ", PrintersQueues.KeyIdentication" +
                              ", PrintersQueues.Removed" +
                              ", PrintersQueues.ShareName" +
                              ", PrintersQueues.TypeID" +                         
                              ", PrintersQueues.Name" +
                              ", PrintersQueues.Driver" +
                              " FROM  PrintersQueues INNER JOIN Machines ON Machines.MachineID = PrintersQueues.MachineID AND Machines.MachineName = '" + serverFilter + "' " +
                              "AND PrintersQueues.ShareName = '" + filter + "'";

            return db.Retrieve<PrinterQueue>(sqlQuery, Converter);

        }

        public PrinterQueue RetrieveByClusterName(string cluesterName)
        {
            string filter = cluesterName;
            if (cluesterName != null)
                if (cluesterName.Contains("'"))
                    filter = cluesterName.Replace("'", "''");
            DB db = new DB();

            // Filters on the queue's Name column alone, with no join to Machines, so a name shared
            // by queues on several machines gives more than one candidate row.
            string sqlQuery = "SELECT  PrintersQueues.PrinterQueueID" +
                              ", PrintersQueues.PrinterDeviceID" +
                              ", PrintersQueues.MachineID" +
                              ", PrintersQueues.Port" +
                              ", PrintersQueues.KeyIdentication" +
                              ", PrintersQueues.Removed" +
                              ", PrintersQueues.ShareName" +
                              ", PrintersQueues.TypeID" +                         
                              ", PrintersQueues.Name" +
                              ", PrintersQueues.Driver" +
                              " FROM  PrintersQueues WHERE PrintersQueues.Name = '" + filter + "'";

            return db.Retrieve<PrinterQueue>(sqlQuery, Converter);

        }

        public PrinterQueue Converter(IDataReader reader)
        {
            PrinterQueue printerQueue = new PrinterQueue()
            {
                PrinterQueueID = Convert.ToInt32(reader["PrinterQueueID"]),
                MachineID = Convert.ToInt32(reader["MachineID"]),
                TypeID = Convert.ToInt32(reader["TypeID"]),
                Name = Convert.ToString(reader["Name"]),
                Driver = Convert.ToString(reader["Driver"]),
                Port = Convert.ToString(reader["Port"]),
                ShareName = Convert.ToString(reader["ShareName"]),
                KeyIdentification = Convert.ToInt32(reader["KeyIdentication"]),
                Removed = Convert.ToBoolean(reader["Removed"])

            };
            // The device is not joined in SQL: each mapped queue makes a separate
            // RepositorioAdoPrinterDevice.Retrieve call with the PrinterDeviceID column, so
            // reading a queue also runs the device repository's lookup, and PrinterDevice is
            // whatever that call returns.
            RepositorioAdoPrinterDevice repositorioAdoPrinterDevice = new RepositorioAdoPrinterDevice();
            int deviceID = Convert.ToInt32(reader["PrinterDeviceID"]);
            printerQueue.PrinterDevice = repositorioAdoPrinterDevice.Retrieve(deviceID);
            return printerQueue;
        }
    }
}
