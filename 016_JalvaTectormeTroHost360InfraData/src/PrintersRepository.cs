/*
 * Stores and loads printer records, plain and consolidated, through the Entity Framework context
 * that is ambient at call time. Bulk inserts and updates choose a path by connection type. A SQL
 * Server Compact connection gets a DataTable bulk copy or one parameterized UPDATE per printer,
 * and any other connection gets batch operations from the EF extension library. Deletes and key
 * lookups are split into batches whose size comes from the parameters repository. Every
 * single-printer lookup that finds a consolidated printer then loads its main printer through
 * Retrieve, and bulk inserts end by saving shared names against the new printer IDs.
 */
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class PrintersRepository : IPrintersRepository
    {
        #region Members

        /// <summary>
        /// Supplies the current Host360Context on each access to DBContext; the repository holds no
        /// context of its own.
        /// </summary>
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Read only to get the batch size for the IN-list deletes and lookups.
        /// </summary>
        private readonly IParametersRepository _parametersRepository;
        /// <summary>
        /// Receives the shared names after AddBulk has inserted printers and reloaded them with
        /// their IDs.
        /// </summary>
        private readonly IPrinterSharedNamesRepository _printerSharedNamesRepository;
        
        #endregion
        #region Properties

        /// <summary>
        /// Resolved again on each access, so every statement runs in whatever ambient context scope
        /// is active when the method is called, not one captured at construction.
        /// </summary>
        private Host360Context DBContext
        {
            get
            {
                return _ambientDbContextLocator.Get<Host360Context>();
            }
        }

        #endregion
        #region Constructor

        public PrintersRepository(IAmbientDbContextLocator ambientDbContextLocator, 
            IParametersRepository parametersRepository,
            IPrinterSharedNamesRepository printerSharedNamesRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
            _printerSharedNamesRepository = printerSharedNamesRepository;
        }

        #endregion

        #region Methods

        #region IPrintersRepository Members

        /// <summary>
        /// Only stages the printer in the context; nothing reaches the database until the ambient
        /// context saves.
        /// </summary>
        public void Add(Printer printer)
        {
            DBContext.Printers.Add(printer);
        }

        /// <summary>
        /// Splits the input by exact runtime type and inserts each group. It then reloads the rows
        /// by PrimaryKeyDC so the shared names can be stored with their database-generated
        /// PrinterIDs. The input is enumerated several times, so a lazily built sequence is
        /// evaluated again on each pass.
        /// </summary>
        public void AddBulk(IEnumerable<Printer> printersToAdd)
        {
            // GetType equality is used rather than is, so a ConsolidatedPrinter does not fall into
            // this list, and an instance of any other subclass goes into neither list and is not
            // inserted.
            List<Printer> printers = printersToAdd.Where(printer => printer.GetType() == typeof(Printer)).ToList();
            List<ConsolidatedPrinter> consolidatedPrinters = printersToAdd.Where(printer => printer.GetType() == typeof(ConsolidatedPrinter)).Cast<ConsolidatedPrinter>().ToList();

            // SQL Server Compact takes the DataTable bulk-copy path below; any other provider uses
            // the EF batch insert.
            if (DBContext.Database.Connection is SqlCeConnection)
            {
                if (printers.Any())
                {
                    this.AddBulkSqlCe(printers);
                }

                if (consolidatedPrinters.Any())
                {
                    this.AddBulkSqlCe(consolidatedPrinters);
                }
            }
            else
            {
                if (printers.Any())
                {
                    EFBatchOperation.For(DBContext, DBContext.Printers).InsertAll(printers);
                }

                if (consolidatedPrinters.Any())
                {
                    // Both groups go through the Printers set; the consolidated group is inserted
                    // in its own call after the plain printers.
                    EFBatchOperation.For(DBContext, DBContext.Printers).InsertAll(consolidatedPrinters);
                }
            }

            // Distinct keeps each PrimaryKeyDC once in the IN lists, so keys 5, 5, 7 become one
            // lookup of 5 and 7. RetrieveManyByPrimaryKeyDC also returns rows whose PrimaryKeyDC
            // is 0.
            List<Printer> retrievedPrinters = this.RetrieveManyByPrimaryKeyDC(printersToAdd.Select(p => p.PrimaryKeyDC).Distinct().ToList()).ToList();

            // The service pairs the reloaded printers with the input printers to build shared-name
            // records that carry PrinterIDs, which are then bulk added.
            this._printerSharedNamesRepository.AddBulk(
                PrintersRepositoryService.GetPrinterSharedNamesWithPrinterIDsSet(retrievedPrinters, printersToAdd));
        }

        /// <summary>
        /// Deletes by PrinterID with raw SQL in batches sized by the IN-list parameter, bypassing
        /// the context's change tracking. With a batch size of 1000 and 2500 printers, three
        /// statements run for 1000, 1000 and 500 IDs. An empty input runs nothing.
        /// </summary>
        public void DeleteBulk(IEnumerable<Printer> printersToRemove)
        {
            if (printersToRemove.Any())
            {
                int printersCount = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(this._parametersRepository);
                int it = 0;
                do
                {
                    // Skip advances by the number already sent, so the last batch holds just the
                    // remainder.
                    List<Printer> currentPrintersToRemove = printersToRemove.Skip(it).Take(printersCount).ToList();

                    StringBuilder queryString = new StringBuilder();
                    queryString.Append("DELETE FROM Printers WHERE PrinterID IN (");
                    // PrinterID values are integers, so joining them gives a list such as 3,8,15
                    // inside the parentheses.
                    queryString.Append(string.Join(",", currentPrintersToRemove.Select(p => p.PrinterID)));
                    queryString.Append(")");
                    DBContext.Database.ExecuteSqlCommand(queryString.ToString());

                    // The loop condition counts the input again on every pass.
                    it = it + currentPrintersToRemove.Count;
                } while (it < printersToRemove.Count());
            }
        }

        #region Private

        /// <summary>
        /// SQL Server Compact path of UpdateBulk. It runs one parameterized UPDATE per printer,
        /// keyed by PrinterID, so n printers cost n round trips. Unlike the EF path, plain printers
        /// also get MainPrinterID written, set to NULL.
        /// </summary>
        private void UpdateBulkSqlCe(IEnumerable<Printer> printersToUpdate)
        {
            foreach (Printer printer in printersToUpdate)
            {
                StringBuilder queryString = new StringBuilder();

                queryString.Append("UPDATE Printers SET ");

                queryString.Append("PrimaryKeyDC=@primaryKeyDC, ");
                queryString.Append("SerialNumber=@serialNumber, ");
                queryString.Append("PrinterName=@printerName, ");
                queryString.Append("AddressPort=@addressPort, ");
                queryString.Append("AddressName=@addressName, ");
                queryString.Append("MacAddress=@macAddress, ");
                queryString.Append("ModelName=@modelName, ");
                queryString.Append("Manufacturer=@manufacturer, ");
                queryString.Append("IsUsb=@isUsb, ");
                queryString.Append("MainPrinterID=@mainPrinterID, ");
                queryString.Append("ForceColorConfiguration=@forceColorConfiguration, ");
                queryString.Append("PrinterCostGroupID=@printerCostGroupID, ");
                queryString.Append("AccountingEnabled=@accountingEnabled ");

                queryString.Append("WHERE PrinterID=@printerID");

                // Parameters are bound by name, so the order in which they are passed to
                // ExecuteSqlCommand need not match their order in the SQL text.
                SqlCeParameter printerIDParameter = new SqlCeParameter("@printerID", SqlDbType.Int);
                SqlCeParameter primaryKeyDCParameter = new SqlCeParameter("@primaryKeyDC", SqlDbType.Int);
                SqlCeParameter serialNumberParameter = new SqlCeParameter("@serialNumber", SqlDbType.NVarChar);
                SqlCeParameter printerNameParameter = new SqlCeParameter("@printerName", SqlDbType.NVarChar);
                SqlCeParameter addressPortParameter = new SqlCeParameter("@addressPort", SqlDbType.NVarChar);
                SqlCeParameter addressNameParameter = new SqlCeParameter("@addressName", SqlDbType.NVarChar);
                SqlCeParameter macAddressParameter = new SqlCeParameter("@macAddress", SqlDbType.NVarChar);
                SqlCeParameter isUsbParameter = new SqlCeParameter("@isUsb", SqlDbType.Bit);
                SqlCeParameter modelNameParameter = new SqlCeParameter("@modelName", SqlDbType.NVarChar);
                SqlCeParameter manufacturerParameter = new SqlCeParameter("@manufacturer", SqlDbType.NVarChar);
                SqlCeParameter mainPrinterIDParameter = new SqlCeParameter("@mainPrinterID", SqlDbType.Int);
                SqlCeParameter accoutingEnabledParameter = new SqlCeParameter("@accountingEnabled", SqlDbType.Bit);
                SqlCeParameter printerCostGroupIDParameter = new SqlCeParameter("@printerCostGroupID", SqlDbType.Int);
                SqlCeParameter forceColorConfigurationParameter = new SqlCeParameter("@forceColorConfiguration", SqlDbType.Int);

                printerIDParameter.Value = printer.PrinterID;
                primaryKeyDCParameter.Value = printer.PrimaryKeyDC;
                isUsbParameter.Value = printer.IsUsb;
                modelNameParameter.Value = printer.ModelName;
                manufacturerParameter.Value = printer.Manufacturer;
                accoutingEnabledParameter.Value = printer.AccountingEnabled;
                // The enum is stored as its integer value, matching the Int parameter type.
                forceColorConfigurationParameter.Value = (int)printer.ForceColorConfiguration;

                // Null strings are sent as DBNull.Value so the column is set to SQL NULL.
                if (printer.SerialNumber == null) { serialNumberParameter.Value = DBNull.Value; }
                else { serialNumberParameter.Value = printer.SerialNumber; }

                if (printer.PrinterName == null) { printerNameParameter.Value = DBNull.Value; }
                else { printerNameParameter.Value = printer.PrinterName; }

                if (printer.AddressPort == null) { addressPortParameter.Value = DBNull.Value; }
                else { addressPortParameter.Value = printer.AddressPort; }

                if (printer.AddressName == null) { addressNameParameter.Value = DBNull.Value; }
                else { addressNameParameter.Value = printer.AddressName; }

                if (printer.MacAddress == null) { macAddressParameter.Value = DBNull.Value; }
                else { macAddressParameter.Value = printer.MacAddress; }

                if (printer.ModelName == null) { modelNameParameter.Value = DBNull.Value; }
                else { modelNameParameter.Value = printer.ModelName; }

                if (printer.Manufacturer == null) { manufacturerParameter.Value = DBNull.Value; }
                else { manufacturerParameter.Value = printer.Manufacturer; }

                // Only consolidated printers carry a main printer; a plain printer has
                // MainPrinterID cleared to NULL.
                ConsolidatedPrinter consolidatedPrinter = printer as ConsolidatedPrinter;
                if (consolidatedPrinter != null)
                { mainPrinterIDParameter.Value = consolidatedPrinter.MainPrinterID; }
                else
                { mainPrinterIDParameter.Value = DBNull.Value; }


                // A missing cost group is written as NULL rather than leaving the previous value
                // in place.
                if (printer.CostGroupID.HasValue)
                { printerCostGroupIDParameter.Value = printer.CostGroupID; }
                else
                { printerCostGroupIDParameter.Value = DBNull.Value; }

                DBContext.Database.ExecuteSqlCommand(
                    queryString.ToString(),
                    printerIDParameter,
                    primaryKeyDCParameter,
                    serialNumberParameter,
                    printerNameParameter,
                    addressPortParameter,
                    addressNameParameter,
                    macAddressParameter,
                    isUsbParameter,
                    manufacturerParameter,
                    modelNameParameter,
                    mainPrinterIDParameter,
                    accoutingEnabledParameter,
                    printerCostGroupIDParameter,
                    forceColorConfigurationParameter);
            }
        }

        /// <summary>
        /// Builds an in-memory table shaped like the Printers table and hands it to the bulk
        /// utility in one call, so the rows are inserted without going through the EF context.
        /// PrinterID is absent, which leaves it to the database; AddBulk reloads the rows to learn
        /// the new IDs.
        /// </summary>
        private void AddBulkSqlCe(IEnumerable<Printer> printersToAdd)
        {
            DataTable printers = new DataTable();

            printers.Columns.Add(new DataColumn("PrimaryKeyDC", typeof(int)));
            printers.Columns.Add(new DataColumn("SerialNumber", typeof(string)));
            printers.Columns.Add(new DataColumn("PrinterName", typeof(string)));
            printers.Columns.Add(new DataColumn("AddressPort", typeof(string)));
            printers.Columns.Add(new DataColumn("AddressName", typeof(string)));
            printers.Columns.Add(new DataColumn("ModelName", typeof(string)));
            printers.Columns.Add(new DataColumn("Manufacturer", typeof(string)));
            printers.Columns.Add(new DataColumn("MacAddress", typeof(string)));
            printers.Columns.Add(new DataColumn("IsUsb", typeof(bool)));
            // PrinterType holds the text that tells plain and consolidated rows apart in the
            // shared Printers table.
            printers.Columns.Add(new DataColumn("PrinterType", typeof(string)));
            printers.Columns.Add(new DataColumn("AccountingEnabled", typeof(bool)));
            printers.Columns.Add(new DataColumn("MainPrinterID", typeof(int)));
            printers.Columns.Add(new DataColumn("PrinterCostGroupID", typeof(int)));
            printers.Columns.Add(new DataColumn("ForceColorConfiguration", typeof(int)));

            foreach (Printer printer in printersToAdd)
            {
                DataRow dr = printers.NewRow();

                dr["PrimaryKeyDC"] = printer.PrimaryKeyDC;
                dr["SerialNumber"] = printer.SerialNumber;
                dr["PrinterName"] = printer.PrinterName;
                dr["AddressPort"] = printer.AddressPort;
                dr["AddressName"] = printer.AddressName;
                dr["MacAddress"] = printer.MacAddress;
                dr["IsUsb"] = printer.IsUsb;
                dr["ModelName"] = printer.ModelName;
                dr["Manufacturer"] = printer.Manufacturer;
                dr["AccountingEnabled"] = printer.AccountingEnabled;
                dr["ForceColorConfiguration"] = (int)printer.ForceColorConfiguration;

                // An empty nullable cost group maps to DBNull.Value, since a DataRow cell takes
                // DBNull for a missing value.
                if (printer.CostGroupID.HasValue)
                {
                    dr["PrinterCostGroupID"] = printer.CostGroupID;
                }
                else
                {
                    dr["PrinterCostGroupID"] = DBNull.Value;
                }

                ConsolidatedPrinter consolidatedPrinter = printer as ConsolidatedPrinter;
                
                // A consolidated printer with MainPrinterID 4 becomes a row with PrinterType
                // Consolidated and MainPrinterID 4; a plain printer gets Printer and NULL.
                if (consolidatedPrinter != null)
                {
                    dr["PrinterType"] = "Consolidated";
                    dr["MainPrinterID"] = consolidatedPrinter.MainPrinterID;
                }
                else
                {
                    dr["PrinterType"] = "Printer";
                    dr["MainPrinterID"] = DBNull.Value;
                }

                printers.Rows.Add(dr);
            }

            // The bulk utility is given the context's connection string and targets the Printers
            // table by name.
            Common.SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, printers, "Printers");
        }

        /// <summary>
        /// Empties the table with two raw statements that bypass change tracking, so entities
        /// already loaded in the ambient context do not reflect the change.
        /// </summary>
        public void DeleteAll()
        {
            //First we must remove the reference to the main printer to not be blocked by the foreing key restriction
            this.DBContext.Database.ExecuteSqlCommand("UPDATE Printers SET MainPrinterID = NULL");
            //Now the real cleaning may continue
            this.DBContext.Database.ExecuteSqlCommand("DELETE FROM Printers");
        }

        #endregion

        /// <summary>
        /// Returns an unexecuted query with Shares and CostGroup included. It runs each time the
        /// caller enumerates it, against the context active at that point. Main printers of
        /// consolidated printers are not loaded here.
        /// </summary>
        public IEnumerable<Printer> RetrieveAll()
        {
            return this.DBContext.Printers
                            .Include(p => p.Shares)
                            .Include(p => p.CostGroup);
        }
        /// <summary>
        /// Selects printers whose PrimaryKeyDC is zero or negative. The result is a deferred query,
        /// as in RetrieveAll.
        /// </summary>
        public IEnumerable<Printer> RetrieveAllPrintersUnregisteredOnDC()
        {
            return this.DBContext.Printers
                            .Include(p => p.Shares)
                            .Include(p => p.CostGroup)
                            .Where(p => p.PrimaryKeyDC <= 0);
        }
        /// <summary>
        /// Deferred query for printers whose AccountingEnabled flag is false.
        /// </summary>
        public IEnumerable<Printer> RetrieveDisabledPrinters()
        {
            return this.DBContext.Printers
                            .Include(p => p.Shares)
                            .Include(p => p.CostGroup)
                            .Where(p => p.AccountingEnabled == false);
        }

        /// <summary>
        /// Returns null when no row matches. A consolidated result gets MainPrinter filled by
        /// Retrieve, which expects MainPrinterID to hold a value, because .Value throws
        /// InvalidOperationException when it is null.
        /// </summary>
        public Printer RetrieveByPrimaryKeyDC(int primaryKeyDC)
        {
            Printer printer = this.DBContext.Printers
                            .Include(p => p.Shares)
                            .Include(p => p.CostGroup)
                            .FirstOrDefault(p => p.PrimaryKeyDC == primaryKeyDC);

            ConsolidatedPrinter consolidatedPrinter = (printer as ConsolidatedPrinter);
            if (consolidatedPrinter != null)
            {
                consolidatedPrinter.MainPrinter = this.Retrieve(consolidatedPrinter.MainPrinterID.Value);
            }

            return printer;
        }

        /// <summary>
        /// Looks up by PrinterID and follows the main-printer link recursively. Each consolidated
        /// printer in the chain costs one more query, until a plain printer or an ID with no row
        /// ends it.
        /// </summary>
        public Printer Retrieve(int printerID)
        {
            Printer printer = this.DBContext.Printers
                            .Include(p => p.Shares)
                            .Include(p => p.CostGroup)
                            .FirstOrDefault(p => p.PrinterID == printerID);

            ConsolidatedPrinter consolidatedPrinter = (printer as ConsolidatedPrinter);
            if (consolidatedPrinter != null)
            {
                consolidatedPrinter.MainPrinter = this.Retrieve(consolidatedPrinter.MainPrinterID.Value);
            }

            return printer;
        }

        /// <summary>
        /// Matches the serial number with a case-insensitive comparison expression and returns the
        /// first match or null. A consolidated match has its main printer loaded as in Retrieve.
        /// </summary>
        public Printer RetrieveBySerialNumber(string serialNumber)
        {
            Printer printer = this.DBContext.Printers
                .Include(p => p.Shares)
                .Include(p => p.CostGroup)
                .FirstOrDefault(p => p.SerialNumber.Equals(serialNumber, StringComparison.InvariantCultureIgnoreCase));

            ConsolidatedPrinter consolidatedPrinter = (printer as ConsolidatedPrinter);
            if (consolidatedPrinter != null)
            {
                consolidatedPrinter.MainPrinter = this.Retrieve(consolidatedPrinter.MainPrinterID.Value);
            }

            return printer;
        }

        /// <summary>
        /// Same shape as RetrieveBySerialNumber, keyed on MacAddress; the first match wins if
        /// several rows share an address.
        /// </summary>
        public Printer RetrieveByMacAddress(string macAddress)
        {
            Printer printer = this.DBContext.Printers
                .Include(p => p.Shares)
                .Include(p => p.CostGroup)
                .FirstOrDefault(p => p.MacAddress.Equals(macAddress, StringComparison.InvariantCultureIgnoreCase));

            ConsolidatedPrinter consolidatedPrinter = (printer as ConsolidatedPrinter);
            if (consolidatedPrinter != null)
            {
                consolidatedPrinter.MainPrinter = this.Retrieve(consolidatedPrinter.MainPrinterID.Value);
            }

            return printer;
        }

        /// <summary>
        /// Returns the first printer whose AddressName matches, or null; consolidated results get
        /// MainPrinter loaded.
        /// </summary>
        public Printer RetrieveByAddressName(string addressName)
        {
            Printer printer = this.DBContext.Printers
                .Include(p => p.Shares)
                .Include(p => p.CostGroup)
                .FirstOrDefault(p => p.AddressName.Equals(addressName, StringComparison.InvariantCultureIgnoreCase));

            ConsolidatedPrinter consolidatedPrinter = (printer as ConsolidatedPrinter);
            if (consolidatedPrinter != null)
            {
                consolidatedPrinter.MainPrinter = this.Retrieve(consolidatedPrinter.MainPrinterID.Value);
            }

            return printer;
        }

        /// <summary>
        /// Starts from the shared-names set and projects each match to its printer, so a printer is
        /// found through any of its share names. Include is applied after the projection.
        /// </summary>
        public Printer RetrieveBySharedName(string sharedName)
        {
            Printer printer =
                this.DBContext.PrinterSharedNames
                .Where(shared => shared.SharedName.Equals(sharedName, StringComparison.InvariantCultureIgnoreCase))
                .Select(shared => shared.Printer)
                .Include(p => p.Shares)
                .Include(p => p.CostGroup)
                .FirstOrDefault();

            ConsolidatedPrinter consolidatedPrinter = (printer as ConsolidatedPrinter);
            if (consolidatedPrinter != null)
            {
                consolidatedPrinter.MainPrinter = this.Retrieve(consolidatedPrinter.MainPrinterID.Value);
            }

            return printer;
        }

        /// <summary>
        /// Returns early on empty input. Otherwise it runs one UPDATE per printer on SQL Server
        /// Compact, or two EF batch updates, one per exact type.
        /// </summary>
        public void UpdateBulk(IEnumerable<Printer> printersToUpdate)
        {
            if (!printersToUpdate.Any())
            { return; }

            if (DBContext.Database.Connection is SqlCeConnection)
            {
                this.UpdateBulkSqlCe(printersToUpdate);
            }
            else
            {
                // The exact-type filter keeps consolidated printers out of this pass; their update
                // spec below adds MainPrinterID.
                IEnumerable<Printer> printers = printersToUpdate.Where(cp =>
                    cp.GetType().Equals(typeof(Printer)));
                // Only the listed columns are written, so MainPrinterID is left untouched for
                // plain printers on this path.
                EFBatchOperation.For(this.DBContext, this.DBContext.Printers).UpdateAll(printers, spec => spec
                .ColumnsToUpdate(printer => printer.PrimaryKeyDC,
                    printer => printer.SerialNumber,
                    printer => printer.PrinterName,
                    printer => printer.MacAddress,
                    printer => printer.AddressName,
                    printer => printer.AddressPort,
                    printer => printer.IsUsb,
                    printer => printer.Manufacturer,
                    printer => printer.ModelName,
                    printer => printer.AccountingEnabled,
                    printer => printer.CostGroupID,
                    printer => printer.ForceColorConfiguration
                ));

                // The consolidated pass also writes MainPrinterID, the one column the plain pass
                // leaves out.
                IEnumerable<ConsolidatedPrinter> consolidatedPrinters = printersToUpdate.Where(cp =>
                    cp.GetType().Equals(typeof(ConsolidatedPrinter))).Cast<ConsolidatedPrinter>();

                EFBatchOperation.For(this.DBContext, this.DBContext.Printers).UpdateAll(consolidatedPrinters, spec => spec
                .ColumnsToUpdate(printer => printer.PrimaryKeyDC,
                    printer => printer.SerialNumber,
                    printer => printer.PrinterName,
                    printer => printer.MacAddress,
                    printer => printer.AddressName,
                    printer => printer.AddressPort,
                    printer => printer.IsUsb,
                    printer => printer.Manufacturer,
                    printer => printer.ModelName,
                    printer => printer.AccountingEnabled,
                    printer => printer.MainPrinterID,
                    printer => printer.CostGroupID,
                    printer => printer.ForceColorConfiguration
                ));
            }
        }

        /// <summary>
        /// Marks the whole entity modified in the ambient context so every mapped column is written
        /// on the next save; nothing is sent here.
        /// </summary>
        public void Update(Printer printer)
        {
            this.DBContext.Entry(printer).State = EntityState.Modified;
        }

        /// <summary>
        /// Looks printers up in batches of the IN-list size and concatenates the results, and each
        /// batch query also returns every row whose PrimaryKeyDC is 0. For example, 2500 keys with
        /// a batch size of 1000 give three queries over 1000, 1000 and 500 keys. With an empty list
        /// the do-while still runs once, with an empty batch.
        /// </summary>
        public IEnumerable<Printer> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve)
        {
            int retrieveCount = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(this._parametersRepository);
            List<Printer> returnValue = new List<Printer>();
            int it = 0;

            do
            {
                // Skip advances by the keys already sent, so the final batch holds only the
                // remainder.
                List<int> batchToRetrieve = primaryKeyDCsToRetrieve.Skip(it).Take(retrieveCount).ToList();

                List<Printer> retrievedPrinters = this.DBContext.Printers
                    .Include(p => p.CostGroup)
                    .Include(p => p.Shares)
                    .Where(p => batchToRetrieve.Contains(p.PrimaryKeyDC) || (p.PrimaryKeyDC == 0))
                    .ToList();

                // Advancing by the batch size actually taken ends the loop once every key has been
                // sent.
                it = it + batchToRetrieve.Count();

                returnValue.AddRange(retrievedPrinters);

            } while (it < primaryKeyDCsToRetrieve.Count);

            return returnValue;
        }

        /// <summary>
        /// Deferred query for rows where the serial number, MAC address or address name is an empty
        /// string; NULL values do not match these equality tests.
        /// </summary>
        public IEnumerable<Printer> RetrieveInconsistentPrinters()
        {
            return this.DBContext.Printers
                .Include(p => p.Shares)
                .Include(p => p.CostGroup)
                .Where(p => p.SerialNumber == string.Empty || p.MacAddress == string.Empty || p.AddressName == string.Empty);
        }

        /// <summary>
        /// Unlike the single-printer lookups, this includes only CostGroup, not Shares.
        /// </summary>
        public IEnumerable<Printer> RetrieveByAddressNameAndAddressPort(string address, string addressPort)
        {
            IEnumerable<Printer> printers = this.DBContext.Printers
                .Include(p => p.CostGroup)
                .Where(p => p.AddressName.Equals(address, StringComparison.InvariantCultureIgnoreCase) &&
                    p.AddressPort.Equals(addressPort, StringComparison.InvariantCultureIgnoreCase));

            // The foreach runs the query to load main printers, and the query itself is returned,
            // so enumerating the result runs it again.
            foreach (Printer printer in printers)
            {
                if (printer is ConsolidatedPrinter)
                {
                    ConsolidatedPrinter consolidatedPrinter = (printer as ConsolidatedPrinter);
                    consolidatedPrinter.MainPrinter = this.Retrieve(consolidatedPrinter.MainPrinterID.Value);
                }
            }

            return printers;
        }

        /// <summary>
        /// Both the MAC address and the serial number must match. Shares is not included, and a
        /// consolidated result gets its main printer loaded.
        /// </summary>
        public Printer RetrieveByMacAddressAndSerialNumber(string macAddress, string serialNumber)
        {
            Printer printer = this.DBContext.Printers
                .Include(p => p.CostGroup)
                .FirstOrDefault(p => p.MacAddress.Equals(macAddress, StringComparison.InvariantCultureIgnoreCase) &&
                    p.SerialNumber.Equals(serialNumber, StringComparison.InvariantCultureIgnoreCase));

            ConsolidatedPrinter consolidatedPrinter = (printer as ConsolidatedPrinter);
            if (consolidatedPrinter != null)
            {
                consolidatedPrinter.MainPrinter = this.Retrieve(consolidatedPrinter.MainPrinterID.Value);
            }

            return printer;
        }

        #endregion
        #endregion
    }
}
