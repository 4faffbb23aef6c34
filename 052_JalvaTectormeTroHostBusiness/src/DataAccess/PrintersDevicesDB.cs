/*
 * Reads and writes rows of the PrintersDevices table and turns them into PrinterDevice objects.
 * All methods share the inherited _provider connection. Each read query is mapped by one of two
 * helpers: ProcessReader builds a single device from the first row, and ProcessAllReader builds a
 * list from every row. In memory, a NULL date column is held as DateTime.MinValue, and Insert and
 * Update write that value back as NULL. Removal is either physical or a soft flag (IsRemoved = 1),
 * and only some queries filter on that flag. Every public method catches any exception and throws
 * a new Exception whose message is a prefix followed by the inner message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core;
using JalvaTec.Core.Globalization;
using System.Data.SqlTypes;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    /// <summary>
    /// Classe que lida diretamente com a base de dados na tabela de impressoras
    /// </summary>
    internal class PrintersDevicesDB : DB
    {
        /// <summary>
        /// Counts only rows whose IsRemoved flag is off; SQL Server converts the literal 'false' to
        /// bit 0 for the comparison. The connection is closed right after the scalar is read, and
        /// the finally block closes it again only if it is still open, so it ends closed whether
        /// the call succeeds or fails.
        /// </summary>
        internal int Count()
        {
            try
            {
                object result = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "SELECT COUNT (*) FROM PrintersDevices WHERE IsRemoved='false'");

                _provider.Connection.Close();

                // Convert.ToInt32 unboxes the scalar that COUNT returns; for example, 12
                // non-removed rows give 12.
                return Convert.ToInt32(result);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao identificar números de registros na tabela PrintersDevices" + ex.Message);
            }
            finally
            {
                if (_provider.Connection.State == ConnectionState.Open)
                {
                    _provider.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Persiste os dados de uma impressora na base de dados
        /// </summary>
        /// <param name="printerDevice">Objeto impressora</param>
        /// <returns>Código da impressora gerado na base de dados</returns>
        internal int Insert(PrinterDevice printerDevice)
        {
            // Declared outside the try so that the finally block can reach it.
            StringBuilder query = null;

            try
            {
                // Each p[i] index below is the position in which its parameter was added here. If
                // a column is added or reordered, the Add call and every index assignment after it
                // must move together, or values will land in the wrong parameters.
                DataBaseParameters p = new DataBaseParameters(_provider);

                p.Add("xAddressName", SqlDbType.NVarChar);
                p.Add("xMacaddress", SqlDbType.NVarChar);
                p.Add("xManufacturer", SqlDbType.NVarChar);
                p.Add("xModel", SqlDbType.NVarChar);
                p.Add("xSerialNumber", SqlDbType.NVarChar);
                p.Add("xTag", SqlDbType.NVarChar);
                p.Add("xLocation", SqlDbType.NVarChar);
                p.Add("xRegisteredDate", SqlDbType.DateTime);
                p.Add("xLastComunication", SqlDbType.DateTime);
                p.Add("xLastSync", SqlDbType.DateTime);
                p.Add("xSnmpEntryID", SqlDbType.Int);
                p.Add("xHttpCredentialID", SqlDbType.Int);

                p.Add("xPrinterDeviceNamed", SqlDbType.NVarChar);
                p.Add("xIsColored", SqlDbType.Bit);
                p.Add("xIsDuplex", SqlDbType.Bit);
                p.Add("xIsFax", SqlDbType.Bit);
                p.Add("xIsCopier", SqlDbType.Bit);
                p.Add("xIsRemoved", SqlDbType.Bit);
                p.Add("xLastSupplyRead", SqlDbType.DateTime);
                p.Add("xLastCounterRead", SqlDbType.DateTime);

                p.Add("xContact", SqlDbType.NVarChar);
                p.Add("xIsScan", SqlDbType.Bit);
                p.Add("xFirmwareVersion", SqlDbType.NVarChar);
                p.Add("xIsUseMibPrinterDeviceName", SqlDbType.Bit);
                p.Add("xMibPrinterDeviceName", SqlDbType.NVarChar);

                p[0].Value = printerDevice.AddressName;
                p[1].Value = printerDevice.MacAddress;
                p[2].Value = printerDevice.Manufacturer;
                p[3].Value = printerDevice.Model;
                p[4].Value = printerDevice.SerialNumber;
                p[5].Value = printerDevice.Tag;
                p[6].Value = printerDevice.Location;
                p[7].Value = printerDevice.RegisteredDate;

                // DateTime.MinValue marks "never communicated" and is stored as SQL NULL. The
                // mappers turn NULL back into MinValue when reading, so the value survives a round
                // trip.
                if (printerDevice.LastComunication == DateTime.MinValue)
                {
                    p[8].Value = DBNull.Value;
                }
                else
                {
                    p[8].Value = printerDevice.LastComunication;
                }

                // LastSync is sent exactly as the object holds it; unlike LastComunication, it
                // gets no MinValue-to-NULL mapping here.
                p[9].Value = printerDevice.LastSync;
                // SnmpEntry must be set, because its Id is read without a null check; a null
                // SnmpEntry raises NullReferenceException, which the catch below wraps.
                p[10].Value = printerDevice.SnmpEntry.Id;
                // Only a null credential becomes NULL here. A credential object is stored with
                // whatever Id it carries, including 0; Update treats Id 0 differently.
                if (printerDevice.HttpCredential == null)
                {
                    p[11].Value = DBNull.Value;
                }
                else
                {
                    p[11].Value = printerDevice.HttpCredential.Id;
                }
                p[12].Value = printerDevice.PrinterDeviceNamed;
                p[13].Value = printerDevice.IsColor;
                p[14].Value = printerDevice.IsDuplex;
                p[15].Value = printerDevice.IsFax;
                p[16].Value = printerDevice.IsCopier;
                p[17].Value = printerDevice.IsRemoved;
                // New rows always start with NULL LastSupplyRead and LastCounterRead, whatever the
                // object holds, so the mappers read both back as DateTime.MinValue.
                p[18].Value = System.DBNull.Value;
                p[19].Value = System.DBNull.Value;

                p[20].Value = printerDevice.Contact;
                p[21].Value = printerDevice.IsScan;
                p[22].Value = printerDevice.FirmwareVersion;
                p[23].Value = printerDevice.IsUseMibPrinterDeviceName;
                p[24].Value = printerDevice.MibPrinterDeviceName;


                // Catch-all for any property left null, mostly strings. A parameter whose Value is
                // null is treated by ADO.NET as not supplied, whereas DBNull.Value sends SQL NULL.
                foreach (IDataParameter param in p)
                {
                    if (param.Value == null)
                    {
                        param.Value = DBNull.Value;
                    }
                }

                // The column list and the VALUES list must stay in the same order, and every @name
                // must match a name added above with the same spelling.
                query = new StringBuilder("INSERT INTO PrintersDevices(AddressName, Macaddress, Manufacturer, Model, SerialNumber, Tag, Location, RegisteredDate, LastComunication, LastSync, SnmpEntryID, HttpCredentialID, PrinterDeviceNamed, IsColored, IsDuplex, IsFax, IsCopier, IsRemoved, LastSupplyRead, LastCounterRead, Contact, IsScan, FirmwareVersion, IsUseMibPrinterDeviceName, MibPrinterDeviceName) VALUES ");
                query.Append("(@xAddressName, @xMacaddress, @xManufacturer, @xModel, @xSerialNumber, @xTag, @xLocation, @xRegisteredDate, @xLastComunication, @xLastSync, @xSnmpEntryID, @xHttpCredentialID, @xPrinterDeviceNamed, @xIsColored, @xIsDuplex, @xIsFax, @xIsCopier, @xIsRemoved, @xLastSupplyRead, @xLastCounterRead, @xContact, @xIsScan, @xFirmwareVersion, @xIsUseMibPrinterDeviceName, @xMibPrinterDeviceName)");

                // The connection is opened here and kept open across both commands so that the
                // INSERT and the @@Identity query run in the same session. @@Identity reports the
                // last identity value created in the current session, so running it on another
                // connection would not return this row's key.
                _provider.Connection.Open();

                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query.ToString(), p);

                // The new row's generated key; for example, if the insert created PrinterDeviceID
                // 57, the scalar is 57 and that is returned.
                object result = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [PrintersDevices]");

                _provider.Connection.Close();

                // This throw is inside the try, so the catch below wraps it. The caller then sees
                // the ErrorInsertPrinterDevice text followed by the TheObjectIsNull text.
                if (result != null)
                    return Convert.ToInt32(result);
                else
                    throw new Exception(ResourceHelper.GetString("TheObjectIsNull"));
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorInsertPrinterDevice") + ex.Message);
            }
            finally
            {
                query = null;

                // Covers a failure between Open and the explicit Close above, so the connection is
                // not left open after an exception.
                if (_provider.Connection.State == ConnectionState.Open)
                {
                    _provider.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Atualiza os dados de uma impressora na base de dados
        /// </summary>
        /// <param name="printerDevice">Objeto impressora</param>
        internal void Update(PrinterDevice printerDevice)
        {
            StringBuilder query = null;

            try
            {

                // These parameter names have no "x" prefix and match the @names in the SET clause.
                // PrinterDeviceID is added at position 22, between FirmwareVersion and
                // IsUseMibPrinterDeviceName, and the indexes below follow that Add order. The SQL
                // binds the parameters by name, so their position in the statement does not
                // matter.
                DataBaseParameters p = new DataBaseParameters(_provider);

                p.Add("AddressName", SqlDbType.NVarChar);
                p.Add("Macaddress", SqlDbType.NVarChar);
                p.Add("Manufacturer", SqlDbType.NVarChar);
                p.Add("Model", SqlDbType.NVarChar);
                p.Add("SerialNumber", SqlDbType.NVarChar);
                p.Add("Tag", SqlDbType.NVarChar);
                p.Add("Location", SqlDbType.NVarChar);
                p.Add("LastComunication", SqlDbType.DateTime);
                p.Add("LastSync", SqlDbType.DateTime);
                p.Add("SnmpEntryID", SqlDbType.Int);
                p.Add("HttpCredentialID", SqlDbType.Int);

                p.Add("PrinterDeviceNamed", SqlDbType.NVarChar);
                p.Add("IsColored", SqlDbType.Bit);
                p.Add("IsDuplex", SqlDbType.Bit);
                p.Add("IsFax", SqlDbType.Bit);
                p.Add("IsCopier", SqlDbType.Bit);
                p.Add("IsRemoved", SqlDbType.Bit);
                p.Add("LastSupplyRead", SqlDbType.DateTime);
                p.Add("LastCounterRead", SqlDbType.DateTime);

                p.Add("Contact", SqlDbType.NVarChar);
                p.Add("IsScan", SqlDbType.Bit);
                p.Add("FirmwareVersion", SqlDbType.NVarChar);

                p.Add("PrinterDeviceID", SqlDbType.Int);

                p.Add("IsUseMibPrinterDeviceName", SqlDbType.Bit);
                p.Add("MibPrinterDeviceName", SqlDbType.NVarChar);

                p[0].Value = printerDevice.AddressName;
                p[1].Value = printerDevice.MacAddress;
                p[2].Value = printerDevice.Manufacturer;
                p[3].Value = printerDevice.Model;
                p[4].Value = printerDevice.SerialNumber;

                if (printerDevice.Tag == null)
                {
                    p[5].Value = System.DBNull.Value;
                }
                else
                {
                    p[5].Value = printerDevice.Tag;
                }

                p[6].Value = printerDevice.Location;

                // The same MinValue-to-NULL rule used by Insert. Here it also applies to
                // LastSupplyRead and LastCounterRead further down.
                if (printerDevice.LastComunication == DateTime.MinValue)
                {
                    p[7].Value = DBNull.Value;
                }
                else
                {
                    p[7].Value = printerDevice.LastComunication;
                }

                p[8].Value = printerDevice.LastSync;
                p[9].Value = printerDevice.SnmpEntry.Id;
                // A credential object with Id 0 counts as absent and becomes NULL, just like a
                // null reference. This matters because ProcessAllReader builds a new
                // HttpCredential object even when the column is NULL.
                if (printerDevice.HttpCredential == null || printerDevice.HttpCredential.Id == 0)
                {
                    p[10].Value = System.DBNull.Value;
                }
                else
                {
                    p[10].Value = printerDevice.HttpCredential.Id;
                }
                p[11].Value = printerDevice.PrinterDeviceNamed;
                p[12].Value = printerDevice.IsColor;
                p[13].Value = printerDevice.IsDuplex;
                p[14].Value = printerDevice.IsFax;
                p[15].Value = printerDevice.IsCopier;
                p[16].Value = printerDevice.IsRemoved;

                // Matches the mappers, which read a NULL LastSupplyRead or LastCounterRead as
                // DateTime.MinValue, so an object that was read and then saved keeps NULL.
                if (printerDevice.LastSupplyRead == DateTime.MinValue)
                {
                    p[17].Value = System.DBNull.Value;
                }
                else
                {
                    p[17].Value = printerDevice.LastSupplyRead;
                }

                if (printerDevice.LastCounterRead == DateTime.MinValue)
                {
                    p[18].Value = System.DBNull.Value;
                }
                else
                {
                    p[18].Value = printerDevice.LastCounterRead;
                }

                p[19].Value = printerDevice.Contact;
                p[20].Value = printerDevice.IsScan;

                if (printerDevice.FirmwareVersion == null)
                {
                    p[21].Value = System.DBNull.Value;
                }
                else
                {
                    p[21].Value = printerDevice.FirmwareVersion;
                }

                // The key that selects the row in the WHERE clause. It is not in the SET list, so
                // the key itself never changes.
                p[22].Value = printerDevice.Id;
                p[23].Value = printerDevice.IsUseMibPrinterDeviceName;
                p[24].Value = printerDevice.MibPrinterDeviceName;

                foreach (IDataParameter param in p)
                {
                    if (param.Value == null)
                    {
                        param.Value = DBNull.Value;
                    }
                }

                // Every column except PrinterDeviceID and RegisteredDate is overwritten, so
                // RegisteredDate keeps its value from the insert. The row count returned by
                // ExecuteNonQuery is not checked, so an Id that matches no row updates nothing and
                // raises no error.
                query = new StringBuilder("Update PrintersDevices Set AddressName = @AddressName, Macaddress = @Macaddress, Manufacturer = @Manufacturer, Model = @Model, SerialNumber = @SerialNumber, Tag = @Tag, Location = @Location, LastComunication = @LastComunication, LastSync = @LastSync, SnmpEntryID = @SnmpEntryID, HttpCredentialID = @HttpCredentialID, PrinterDeviceNamed = @PrinterDeviceNamed, IsColored = @IsColored, IsDuplex = @IsDuplex, IsFax = @IsFax, IsCopier = @IsCopier, IsRemoved = @IsRemoved, LastSupplyRead = @LastSupplyRead, LastCounterRead = @LastCounterRead, Contact = @Contact, IsScan = @IsScan, FirmwareVersion = @FirmwareVersion, IsUseMibPrinterDeviceName = @IsUseMibPrinterDeviceName, MibPrinterDeviceName = @MibPrinterDeviceName");
                query.Append(" Where PrinterDeviceID = @PrinterDeviceID");

                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query.ToString(), p);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorUpdatePrinterDevice") + ex.Message);
            }
            finally
            {
                query = null;
            }
        }

        /// <summary>
        /// Atualiza as impressoras para utilizar o snmpEntry padrão informado
        /// </summary>
        /// <param name="defaultSnmpEntry"></param>
        internal void SetAllPrintersToDefaultSnmpEntry(SnmpEntry defaultSnmpEntry)
        {
            try
            {
                // There is no WHERE clause, so every row is repointed, soft-removed rows included.
                // The Id is an int, so only digits are concatenated into the statement.
                string query = "Update PrintersDevices Set SnmpEntryID = " + defaultSnmpEntry.Id.ToString();
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorUpdatePrinterDevice") + ex.Message);
            }
        }


        /// <summary>
        /// Atualiza as impressoras removendo a referência às credenciais HTTP
        /// </summary>
        internal void SetAllPrintersHttpCredentialsToNull()
        {
            try
            {
                // Clears the credential reference on every row, soft-removed rows included. The
                // mappers then give null (ProcessReader) or a new empty HttpCredential
                // (ProcessAllReader).
                string query = "Update PrintersDevices Set HttpCredentialID = NULL";
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorUpdatePrinterDevice") + ex.Message);
            }
        }

        /// <summary>
        /// Busca todas as impressoras da base de dados
        /// </summary>
        /// <returns>Lista de impressoras</returns>
        internal List<PrinterDevice> RetrieveAll(bool withRemovedPrinters)
        {
            IDataReader reader = null;

            try
            {
                // The IsRemoved filter is appended before the whole text goes through
                // string.Format. Passing true drops the filter and returns soft-removed rows as
                // well. The text has no format items, so any literal brace added to it would need
                // to be doubled.
                string query = string.Format(@"SELECT [PrinterDeviceID]
								   ,[AddressName]
								   ,[Macaddress]
								   ,[Manufacturer]
								   ,[Model]
								   ,[SerialNumber]
								   ,[Tag]
								   ,[Location]
								   ,[RegisteredDate]
								   ,[LastComunication]
								   ,[LastSync]
								   ,[SnmpEntryID]
								   ,[HttpCredentialID]
								   ,[PrinterDeviceNamed]
								   ,[IsColored]
								   ,[IsDuplex]
								   ,[IsFax]
								   ,[IsCopier]
								   ,[IsScan]
								   ,[Contact]
								   ,[IsRemoved]
								   ,[LastSupplyRead]
								   ,[LastCounterRead]
								   ,[FirmwareVersion]
                                   ,[IsUseMibPrinterDeviceName]
                                   ,[MibPrinterDeviceName]
								FROM [PrintersDevices] " + (withRemovedPrinters ? "" : "Where IsRemoved = 0"));

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, query);

                // ProcessAllReader reads every row before the finally block closes the reader, so
                // the returned list is complete and holds no reference to the reader.
                return ProcessAllReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingWhileFetchingListPrintersDevices") + ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Busca todas as impressoras da base de dados ordenadas pela ultima comunicação
        /// </summary>
        /// <returns>Lista de impressoras</returns>
        internal List<PrinterDevice> RetrieveAllOrderByAsc()
        {
            IDataReader reader = null;

            try
            {
                // Only non-removed rows are returned. SQL Server sorts NULL first in ascending
                // order, so printers with no LastComunication come first, and they are read back
                // with DateTime.MinValue.
                string query = string.Format(@"SELECT [PrinterDeviceID]
								   ,[AddressName]
								   ,[Macaddress]
								   ,[Manufacturer]
								   ,[Model]
								   ,[SerialNumber]
								   ,[Tag]
								   ,[Location]
								   ,[RegisteredDate]
								   ,[LastComunication]
								   ,[LastSync]
								   ,[SnmpEntryID]
								   ,[HttpCredentialID]
								   ,[PrinterDeviceNamed]
								   ,[IsColored]
								   ,[IsDuplex]
								   ,[IsFax]
								   ,[IsCopier]
								   ,[IsScan]
								   ,[Contact]
								   ,[IsRemoved]
								   ,[LastSupplyRead]
								   ,[LastCounterRead]
								   ,[FirmwareVersion]
                                   ,[IsUseMibPrinterDeviceName]
                                   ,[MibPrinterDeviceName]
								FROM [PrintersDevices] Where IsRemoved = 0 Order by [LastComunication] Asc");

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, query);

                return ProcessAllReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingWhileFetchingListPrintersDevices") + ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Remove todas as impressoras da base de dados
        /// </summary>
        internal void DeleteAll()
        {
            try
            {
                // A physical delete of every row, including soft-removed ones; nothing is kept.
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "DELETE FROM [PrintersDevices]");
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao remover todas as impressoras do banaco de daados. Detalhes: " + ex.Message);
            }
        }

        /// <summary>
        /// Marca uma impressora deletada ou remove da base de dados
        /// </summary>
        /// <param name="printerDeviceID">ID da impressora</param>
        /// <param name="isPhysicalRemove">Indica se o registro da impressora deve ser removido ou marcado como removido</param>
        internal void Delete(int printerDeviceID, bool isPhysicalRemove)
        {
            // true deletes the row. false keeps it with IsRemoved = 1, which hides it from Count,
            // RetrieveAll(false) and RetrieveAllOrderByAsc. The Retrieve overloads and
            // GetOnlinePrintersCount do not filter on IsRemoved, so they still find or count a
            // soft-removed row.
            if (isPhysicalRemove)
            {
                try
                {
                    // printerDeviceID is an int, so the formatted text holds only digits; for
                    // example, 42 gives "... where [PrinterDeviceID] = 42".
                    string query = string.Format("DELETE FROM [PrintersDevices] where [PrinterDeviceID] = {0}",
                        printerDeviceID);

                    DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao remover fisicamente obj printerDevice" + ex.Message);
                }
            }
            else
            {
                try
                {
                    string query = string.Format("Update [PrintersDevices] Set IsRemoved = 1 where [PrinterDeviceID] = {0}",
                        printerDeviceID);

                    DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao marcar como removido obj printerDevice: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Busca uma impressora na base de dados
        /// </summary>
        /// <param name="printerDeviceID">Código da impressora</param>
        /// <returns>Objeto com os dados da impressora</returns>
        internal PrinterDevice Retrieve(int printerDeviceID)
        {
            IDataReader reader = null;

            try
            {
                // The id is placed inside quotes, for example '42'. SQL Server converts that
                // string to the int key column's type for the comparison.
                string query = string.Format(@"SELECT [PrinterDeviceID]
								   ,[AddressName]
								   ,[Macaddress]
								   ,[Manufacturer]
								   ,[Model]
								   ,[SerialNumber]
								   ,[Tag]
								   ,[Location]
								   ,[RegisteredDate]
								   ,[LastComunication]
								   ,[LastSync]
								   ,[SnmpEntryID]
								   ,[HttpCredentialID]
								   ,[PrinterDeviceNamed]
								   ,[IsColored]
								   ,[IsDuplex]
								   ,[IsFax]
								   ,[IsCopier]
								   ,[IsScan]
								   ,[Contact]
								   ,[IsRemoved]
								   ,[LastSupplyRead]
								   ,[LastCounterRead]
								   ,[FirmwareVersion]
                                   ,[IsUseMibPrinterDeviceName]
                                   ,[MibPrinterDeviceName]
								FROM [PrintersDevices]
								 where [PrinterDeviceID] = '{0}'",
                  printerDeviceID);

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, query);

                // ProcessReader gives the first row or null when no row matches. Soft-removed
                // printers are returned as well, because the query has no IsRemoved filter.
                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingWhileFetchingListPrintersDevices") + ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Busca uma impressora na base de dados através do AddressName
        /// </summary>
        /// <param name="addressName">Ip da impressora</param>
        /// <returns>Objeto impressora</returns>
        internal PrinterDevice Retrieve(string addressName)
        {
            IDataReader reader = null;

            try
            {
                DataBaseParameters p = new DataBaseParameters(_provider);

                p.Add("xAddressName", SqlDbType.NVarChar);
                // A null addressName is not turned into DBNull here, unlike the other lookups by
                // value.
                p[0].Value = addressName;

                StringBuilder query = new StringBuilder("SELECT [PrinterDeviceID],[AddressName],[Macaddress],[Manufacturer],[Model],[SerialNumber],[Tag],[Location],[RegisteredDate],[LastComunication],[LastSync],[SnmpEntryID],[HttpCredentialID],[PrinterDeviceNamed],[IsColored],[IsDuplex],[IsFax],[IsCopier],[IsScan],[Contact],[IsRemoved],[LastSupplyRead],[LastCounterRead],[FirmwareVersion],[IsUseMibPrinterDeviceName],[MibPrinterDeviceName]");
                query.Append(" FROM [PrintersDevices] where [AddressName] = @xAddressName");

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, query.ToString(), p);

                // The query has no ORDER BY, so if several rows share an address, the first row
                // the server returns is the one mapped.
                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingWhileFetchingListPrintersDevices") + ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Busca uma impressora na base de dados através do SerialNumber
        /// </summary>
        /// <param name="serialNumber">Serial Number da impressora</param>
        /// <returns>Objeto impressora</returns>
        internal PrinterDevice RetrieveBySerialNumber(string serialNumber)
        {
            IDataReader reader = null;
            // Declared outside the try so that the catch can append the query text to its message;
            // it stays empty if the failure happens before the assignment below.
            string queryFialTry = "";

            try
            {
                DataBaseParameters p = new DataBaseParameters(_provider);

                p.Add("xSerialNumber", SqlDbType.NVarChar);
                p[0].Value = serialNumber;

                // SELECT * works with ProcessReader because the mapper reads columns by name, not
                // by position. Every column it reads must still exist in the table.
                string query = "SELECT * FROM [PrintersDevices] WHERE SerialNumber =  @xSerialNumber";

                queryFialTry = query;

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, query, p);

                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingWhileFetchingListPrintersDevices") + ex.Message + "query: " + queryFialTry);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Busca uma impressora na base de dados através do MacAddress
        /// </summary>
        /// <param name="macAddress">MacAddress da impressora</param> 
        /// <returns>Objeto impressora</returns>
        internal PrinterDevice RetrieveByMacAddress(string macAddress)
        {
            IDataReader reader = null;

            try
            {
                DataBaseParameters p = new DataBaseParameters(_provider);

                p.Add("xMacaddress", SqlDbType.NVarChar);
                // null is sent as SQL NULL. Under the default ANSI_NULLS setting, "= NULL" matches
                // no row, so a null MAC address yields null.
                p[0].Value = (object)macAddress ?? DBNull.Value;

                string query = @"SELECT [PrinterDeviceID]
								   ,[AddressName]
								   ,[Macaddress]
								   ,[Manufacturer]
								   ,[Model]
								   ,[SerialNumber]
								   ,[Tag]
								   ,[Location]
								   ,[RegisteredDate]
								   ,[LastComunication]
								   ,[LastSync]
								   ,[SnmpEntryID]
								   ,[HttpCredentialID]
								   ,[PrinterDeviceNamed]
								   ,[IsColored]
								   ,[IsDuplex]
								   ,[IsFax]
								   ,[IsCopier]
								   ,[IsScan]
								   ,[Contact]
								   ,[IsRemoved]
								   ,[LastSupplyRead]
								   ,[LastCounterRead]
								   ,[FirmwareVersion]
                                   ,[IsUseMibPrinterDeviceName]
                                   ,[MibPrinterDeviceName]
								FROM [PrintersDevices]
								WHERE [Macaddress] = @xMacaddress";

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, query, p);

                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingWhileFetchingListPrintersDevices") + ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Maps every remaining row to a new PrinterDevice. It calls SnmpEntry.GetSnmpEntry once
        /// per row, and HttpCredential.GetHttpCredential once per row whose credential is set. With
        /// no rows it returns an empty list, never null.
        /// </summary>
        private static List<PrinterDevice> ProcessAllReader(IDataReader reader)
        {
            List<PrinterDevice> list = new List<PrinterDevice>();

            while (reader.Read())
            {
                PrinterDevice printerDevice1 = new PrinterDevice();
                // The names here must match the column names in the SELECT. Convert.ToString turns
                // DBNull into an empty string, so nullable text columns such as Tag and Location
                // come back as "" rather than null.
                printerDevice1.Id = Convert.ToInt32(reader["PrinterDeviceID"]);
                printerDevice1.AddressName = Convert.ToString(reader["AddressName"]);
                printerDevice1.MacAddress = Convert.ToString(reader["MacAddress"]);
                printerDevice1.Manufacturer = Convert.ToString(reader["Manufacturer"]);
                if (reader["FirmwareVersion"] != DBNull.Value)
                {
                    printerDevice1.FirmwareVersion = Convert.ToString(reader["FirmwareVersion"]);
                }
                else
                {
                    printerDevice1.FirmwareVersion = "";
                }

                printerDevice1.Model = Convert.ToString(reader["Model"]);
                printerDevice1.SerialNumber = Convert.ToString(reader["SerialNumber"]);
                printerDevice1.Tag = Convert.ToString(reader["Tag"]);
                printerDevice1.Location = Convert.ToString(reader["Location"]);
                printerDevice1.RegisteredDate = Convert.ToDateTime(reader["RegisteredDate"]);

                // A NULL date becomes DateTime.MinValue, which Insert and Update write back as
                // NULL.
                if (reader["LastComunication"] != DBNull.Value)
                {
                    printerDevice1.LastComunication = Convert.ToDateTime(reader["LastComunication"]);
                }
                else
                {
                    printerDevice1.LastComunication = DateTime.MinValue;
                }

                if (reader["LastSync"] != DBNull.Value)
                {
                    printerDevice1.LastSync = Convert.ToDateTime(reader["LastSync"]);
                }
                else
                {
                    printerDevice1.LastSync = DateTime.MinValue; ;
                }

                // SnmpEntryID must be non-NULL. Convert.ToInt32 on DBNull throws
                // InvalidCastException, which stops the whole list, and the calling method's catch
                // wraps the error.
                printerDevice1.SnmpEntry = SnmpEntry.GetSnmpEntry(Convert.ToInt32(reader["SnmpEntryID"]));
                // Unlike ProcessReader, which leaves null here, a NULL credential column becomes a
                // new HttpCredential object. List callers therefore always get a non-null
                // credential, while single-row callers can get null.
                printerDevice1.HttpCredential = (reader["HttpCredentialID"] != DBNull.Value ? HttpCredential.GetHttpCredential(Convert.ToInt32(reader["HttpCredentialID"])) : new HttpCredential());
                printerDevice1.PrinterDeviceNamed = Convert.ToString(reader["PrinterDeviceNamed"]);
                printerDevice1.IsColor = Convert.ToBoolean(reader["IsColored"]);
                printerDevice1.IsDuplex = Convert.ToBoolean(reader["IsDuplex"]);
                printerDevice1.IsFax = Convert.ToBoolean(reader["IsFax"]);
                printerDevice1.IsCopier = Convert.ToBoolean(reader["IsCopier"]);
                printerDevice1.Contact = Convert.ToString(reader["Contact"]);
                printerDevice1.IsRemoved = Convert.ToBoolean(reader["IsRemoved"]);
                printerDevice1.IsScan = Convert.ToBoolean(reader["IsScan"]);

                if (reader["LastSupplyRead"] != DBNull.Value)
                {
                    printerDevice1.LastSupplyRead = Convert.ToDateTime(reader["LastSupplyRead"]);
                }
                else
                {
                    printerDevice1.LastSupplyRead = DateTime.MinValue;
                }

                if (reader["LastCounterRead"] != DBNull.Value)
                {
                    printerDevice1.LastCounterRead = Convert.ToDateTime(reader["LastCounterRead"]);
                }
                else
                {
                    printerDevice1.LastCounterRead = DateTime.MinValue;
                }

                // Bit columns arrive as bool and Convert.ToBoolean passes them through. A NULL in
                // any bit column would throw, because Convert.ToBoolean on DBNull raises
                // InvalidCastException.
                printerDevice1.IsUseMibPrinterDeviceName = Convert.ToBoolean(reader["IsUseMibPrinterDeviceName"]);

                if (reader["MibPrinterDeviceName"] != DBNull.Value)
                {
                    printerDevice1.MibPrinterDeviceName = Convert.ToString(reader["MibPrinterDeviceName"]);
                }
                else
                {
                    printerDevice1.MibPrinterDeviceName = "";
                }

                list.Add(printerDevice1);
            }

            return list;
        }


        /// <summary>
        /// Remove impressoras baseando-se nos addressNames informados
        /// </summary>
        /// <param name="addressNames">Lista de addressNames a serem removidos</param>
        internal void DeleteBulkByAddressName(List<string> addressNames)
        {
            try
            {
                // Builds one named parameter per value. For example, the names "a", "b", "c" give
                // "DELETE ... WHERE [AddressName] IN
                // (@xAddressName0,@xAddressName1,@xAddressName2)".
                StringBuilder query = new StringBuilder();
                DataBaseParameters p = new DataBaseParameters(_provider);
                int index = 0;

                query.Append("DELETE FROM [PrintersDevices] WHERE [AddressName] IN (");

                // Callers should pass at least one value. With an empty list, the trailing-comma
                // removal below strips the opening parenthesis instead, and the database rejects
                // the statement, so the error arrives through the catch.
                foreach (string addressName in addressNames)
                {
                    // p starts empty, so the parameter just added sits at position index, and
                    // p[index] refers to it.
                    p.Add("xAddressName" + index, SqlDbType.NVarChar);
                    // A null entry is sent as NULL, and an IN list never matches a NULL value, so
                    // that entry deletes nothing.
                    p[index].Value = (object)addressName ?? DBNull.Value;
                    query.AppendFormat("@xAddressName{0},", index);
                    index++;
                }

                //remove a ultima virgula da string de ids
                query.Remove(query.Length - 1, 1);

                query.Append(")");

                // Rows are deleted physically and regardless of IsRemoved. Every row whose address
                // is in the list goes, including duplicates that share an address.
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query.ToString(), p);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao remover range de impressoras através de AddressName" + ex.Message);
            }
        }

        /// <summary>
        /// Remove impressoras baseando-se nos serialNumbers informados
        /// </summary>
        /// <param name="serialNumbers">Lista de serialNumbers a serem removidos</param>
        internal void DeleteBulkBySerialNumber(List<string> serialNumbers)
        {
            try
            {
                StringBuilder query = new StringBuilder();
                DataBaseParameters p = new DataBaseParameters(_provider);
                int index = 0;

                // Built the same way as DeleteBulkByAddressName, with @xSerialNumber0,
                // @xSerialNumber1 and so on, and with the same need for at least one value.
                query.Append("DELETE FROM [PrintersDevices] WHERE [SerialNumber] IN (");

                foreach (string serialNumber in serialNumbers)
                {
                    p.Add("xSerialNumber" + index, SqlDbType.NVarChar);
                    p[index].Value = (object)serialNumber ?? DBNull.Value;
                    query.AppendFormat("@xSerialNumber{0},", index);
                    index++;
                }

                //remove a ultima virgula da string de ids
                query.Remove(query.Length - 1, 1);

                query.Append(")");

                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query.ToString(), p);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao remover range de impressoras através de serialNumber" + ex.Message);
            }
        }

        /// <summary>
        /// Reads at most one row; any further rows are ignored. Returns null when the reader is
        /// empty, which is how the Retrieve methods report "not found".
        /// </summary>
        private static PrinterDevice ProcessReader(IDataReader reader)
        {
            if (reader.Read())
            {
                PrinterDevice printerDevice = new PrinterDevice();
                printerDevice.Id = Convert.ToInt32(reader["PrinterDeviceID"]);
                printerDevice.AddressName = Convert.ToString(reader["AddressName"]);
                printerDevice.MacAddress = Convert.ToString(reader["MacAddress"]);
                printerDevice.Manufacturer = Convert.ToString(reader["Manufacturer"]);

                if (reader["FirmwareVersion"] != DBNull.Value)
                {
                    printerDevice.FirmwareVersion = Convert.ToString(reader["FirmwareVersion"]);
                }
                else
                {
                    printerDevice.FirmwareVersion = "";
                }

                printerDevice.Model = Convert.ToString(reader["Model"]);
                printerDevice.SerialNumber = Convert.ToString(reader["SerialNumber"]);
                printerDevice.Tag = Convert.ToString(reader["Tag"]);
                printerDevice.Location = Convert.ToString(reader["Location"]);
                // RegisteredDate is converted without a NULL check, so a NULL there throws.
                printerDevice.RegisteredDate = Convert.ToDateTime(reader["RegisteredDate"]);

                if (reader["LastComunication"] != DBNull.Value)
                {
                    printerDevice.LastComunication = Convert.ToDateTime(reader["LastComunication"]);
                }
                else
                {
                    printerDevice.LastComunication = DateTime.MinValue;
                }

                if (reader["LastSync"] != DBNull.Value)
                {
                    printerDevice.LastSync = Convert.ToDateTime(reader["LastSync"]);
                }
                else
                {
                    printerDevice.LastSync = DateTime.MinValue; ;
                }

                printerDevice.SnmpEntry = SnmpEntry.GetSnmpEntry(Convert.ToInt32(reader["SnmpEntryID"]));
                // A NULL credential column gives a null reference here, not an empty object as in
                // ProcessAllReader.
                printerDevice.HttpCredential = (reader["HttpCredentialID"] != DBNull.Value ? HttpCredential.GetHttpCredential(Convert.ToInt32(reader["HttpCredentialID"])) : null);
                printerDevice.PrinterDeviceNamed = Convert.ToString(reader["PrinterDeviceNamed"]);
                printerDevice.IsColor = Convert.ToBoolean(reader["IsColored"]);
                printerDevice.IsDuplex = Convert.ToBoolean(reader["IsDuplex"]);
                printerDevice.IsFax = Convert.ToBoolean(reader["IsFax"]);
                printerDevice.IsCopier = Convert.ToBoolean(reader["IsCopier"]);
                printerDevice.IsScan = Convert.ToBoolean(reader["IsScan"]);
                printerDevice.Contact = Convert.ToString(reader["Contact"]);
                printerDevice.IsRemoved = Convert.ToBoolean(reader["IsRemoved"]);

                if (reader["LastSupplyRead"] != DBNull.Value)
                {
                    printerDevice.LastSupplyRead = Convert.ToDateTime(reader["LastSupplyRead"]);
                }
                else
                {
                    printerDevice.LastSupplyRead = DateTime.MinValue;
                }

                if (reader["LastCounterRead"] != DBNull.Value)
                {
                    printerDevice.LastCounterRead = Convert.ToDateTime(reader["LastCounterRead"]);
                }
                else
                {
                    printerDevice.LastCounterRead = DateTime.MinValue;
                }

                printerDevice.IsUseMibPrinterDeviceName = Convert.ToBoolean(reader["IsUseMibPrinterDeviceName"]);

                if (reader["MibPrinterDeviceName"] != DBNull.Value)
                {
                    printerDevice.MibPrinterDeviceName = Convert.ToString(reader["MibPrinterDeviceName"]);
                }
                else
                {
                    printerDevice.MibPrinterDeviceName = "";
                }

                return printerDevice;
            }

            return null;
        }


        /// <summary>
        /// Writes only LastSupplyRead for one row. Unlike Update, DateTime.MinValue is not turned
        /// into NULL. The date is written as a literal, so it must be one the database accepts for
        /// that column.
        /// </summary>
        internal void UpdateLastSupplyRead(PrinterDevice printerDevice)
        {
            StringBuilder query = new StringBuilder();

            query.Append("Update PrintersDevices Set ");
            // The date is written as a literal with the "yyyy/MM/dd HH:mm:ss" pattern; for example
            // 5 March 2024 14:07:09 becomes '2024/03/05 14:07:09'. The invariant culture keeps the
            // "/" whatever the host culture, and seconds fractions are dropped.
            query.Append("LastSupplyRead = '" + printerDevice.LastSupplyRead.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "' ");
            // The Id is an int, so only digits are concatenated. An Id that matches no row changes
            // nothing and raises no error.
            query.Append("WHERE PrinterDeviceID = " + printerDevice.Id.ToString());

            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorUpdatePrinterDevice") + ex.Message);
            }
            finally
            {
                query = null;
            }

        }

        /// <summary>
        /// Writes only LastCounterRead for one row, with the same literal and the same MinValue
        /// rule as UpdateLastSupplyRead.
        /// </summary>
        internal void UpdateLastCounterRead(PrinterDevice printerDevice)
        {
            StringBuilder query = new StringBuilder();

            query.Append("Update PrintersDevices Set ");
            // Same literal format as UpdateLastSupplyRead.
            query.Append("LastCounterRead = '" + printerDevice.LastCounterRead.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "' ");
            query.Append("WHERE PrinterDeviceID = " + printerDevice.Id.ToString());

            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorUpdatePrinterDevice") + ex.Message);
            }
            finally
            {
                query = null;
            }
        }

        /// <summary>
        /// Busca uma impressora na base de dados através do PrinterNamed
        /// </summary>
        /// <param name="printerName">Nome da impressora</param>
        /// <returns>Objeto com os dados da impressora</returns>
        internal PrinterDevice RetrieveByPrinterName(string printerName)
        {
            IDataReader reader = null;

            try
            {
                DataBaseParameters p = new DataBaseParameters(_provider);

                p.Add("xPrinterDeviceNamed", SqlDbType.NVarChar);
                // null is sent as SQL NULL, which under the default ANSI_NULLS setting matches no
                // row, so the result is null.
                p[0].Value = (object)printerName ?? DBNull.Value;

                string query = @"SELECT [PrinterDeviceID]
								   ,[AddressName]
								   ,[Macaddress]
								   ,[Manufacturer]
								   ,[Model]
								   ,[SerialNumber]
								   ,[Tag]
								   ,[Location]
								   ,[RegisteredDate]
								   ,[LastComunication]
								   ,[LastSync]
								   ,[SnmpEntryID]
								   ,[HttpCredentialID]
								   ,[PrinterDeviceNamed]
								   ,[IsColored]
								   ,[IsDuplex]
								   ,[IsFax]
								   ,[IsCopier]
								   ,[IsScan]
								   ,[Contact]
								   ,[IsRemoved]
								   ,[LastSupplyRead]
								   ,[LastCounterRead]
								   ,[FirmwareVersion]
                                   ,[IsUseMibPrinterDeviceName]
                                   ,[MibPrinterDeviceName]
								 FROM [PrintersDevices]
								 WHERE PrinterDeviceNamed = @xPrinterDeviceNamed";

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, query, p);

                // Only the first matching row is mapped; there is no ORDER BY to choose between
                // duplicate names.
                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingWhileFetchingListPrintersDevices") + ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Updates only PrinterDeviceNamed for one row. The name is a parameter, while the Id is
        /// concatenated as digits.
        /// </summary>
        internal void UpdatePrinterDeviceNamed(PrinterDevice printerDevice)
        {
            StringBuilder query = new StringBuilder();
            DataBaseParameters p = new DataBaseParameters(_provider);

            p.Add("xPrinterDeviceNamed", SqlDbType.NVarChar);
            // A null name is stored as an empty string, not NULL, so such a row can later be found
            // by RetrieveByPrinterName("").
            p[0].Value = printerDevice.PrinterDeviceNamed ?? "";

            query.Append("Update PrintersDevices Set ");
            query.Append("PrinterDeviceNamed = @xPrinterDeviceNamed ");
            query.Append("WHERE PrinterDeviceID = " + printerDevice.Id.ToString());

            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query.ToString(), p);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorUpdatePrinterDevice") + ex.Message);
            }
            finally
            {
                query = null;
            }
        }

        /// <summary>
        /// Força LastSupplyRead e LastCounterRead como NULL para todos os dispositivos.
        /// </summary>
        internal void ExecuteForceMonitoration()
        {
            // Clears both reading timestamps on every row, soft-removed rows included. Afterwards
            // the mappers return DateTime.MinValue for both fields on every device.
            StringBuilder query = new StringBuilder();
            query.Append("Update PrintersDevices Set LastCounterRead = null, LastSupplyRead = null ");
            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar forceMonitoration: " + ex.Message);
            }
            finally
            {
                query = null;
            }
        }

        /// <summary>
        /// Zera apenas o campo LastCounterRead para reavaliar a contagem de impressões e cópias.
        /// </summary>
        internal void ClearLastCounterRead()
        {
            // Clears only LastCounterRead on every row; LastSupplyRead is left as it is.
            StringBuilder query = new StringBuilder();
            query.Append("Update PrintersDevices Set LastCounterRead = null ");
            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar ClearLastCounterRead: " + ex.Message);
            }
            finally
            {
                query = null;
            }
        }

        /// <summary>
        /// Counts rows whose LastComunication is at or after the given time. Rows with a NULL
        /// LastComunication are never counted, and soft-removed rows are not excluded.
        /// </summary>
        internal int GetOnlinePrintersCount(DateTime lastCommunicationDateTime)
        {
            IDataReader reader = null;

            try
            {
                #region verifica data minima
                // SqlDbType.DateTime cannot hold dates before 1 January 1753, so earlier values
                // are raised to that minimum. For example, DateTime.MinValue (year 1) becomes
                // 1753-01-01 00:00:00, and the query then counts every row with a non-NULL
                // LastComunication.
                if (lastCommunicationDateTime < SqlDateTime.MinValue.Value)
                {
                    lastCommunicationDateTime = SqlDateTime.MinValue.Value;
                }
                #endregion

                DataBaseParameters p = new DataBaseParameters(_provider);

                p.Add("LastComunication", SqlDbType.DateTime);

                p[0].Value = lastCommunicationDateTime;

                string query = "SELECT COUNT(*) FROM [PrintersDevices] WHERE [LastComunication] >= @LastComunication";

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, query, p);

                // COUNT(*) returns exactly one row even when nothing matches, so this branch
                // normally runs and reads the count from column 0. The else branch is only a
                // fallback for a reader with no rows.
                if (reader.Read())
                {
                    return Convert.ToInt32(reader[0]);
                }
                else
                {
                    return 0;
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingWhileFetchingListPrintersDevices") + ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }
}
