/*
 * Reads and writes scan-flow batch rows through whichever Host360Context the ambient locator
 * supplies when each call is made. Add and Update only stage changes in EF's change tracker, while
 * UpdateBulk and DeleteAll send SQL to the database right away. UpdateBulk picks its route from
 * the connection type: per-row parameterised UPDATE statements on SQL Server Compact, or
 * EFBatchOperation for any other provider. The retrieve methods return queries that run when the
 * caller enumerates them.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Data.SqlServerCe;
    using System.Linq;
    using System.Text;
    using global::JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
    using global::JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
    using global::JalvaTec.tormeTro.Host.Infra.EFManager;
    using ndd.EntityFramework.Extensions;

    public class ScanFlowBatchesRepository : IScanFlowBatchesRepository
    {
        /// <summary>
        /// Hands out the current ambient context on request; this repository never creates or
        /// disposes a context itself.
        /// </summary>
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        /// <summary>
        /// Resolved again on every access, so each call uses whatever context is ambient at that
        /// moment.
        /// </summary>
        private Host360Context DBContext => this._ambientDbContextLocator.Get<Host360Context>();

        public ScanFlowBatchesRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            this._ambientDbContextLocator = ambientDbContextLocator;
        }

        public void Add(ScanFlowBatch scanFlowBatchToAdd)
        {
            // Only marks the entity as Added; no row is written until changes are saved on the
            // context.
            this.DBContext.ScanFlowBatches.Add(scanFlowBatchToAdd);
        }

        public void Update(ScanFlowBatch scanFlowBatch)
        {
            // Setting the state attaches a detached entity and flags every mapped column for
            // writing on the next save.
            this.DBContext.Entry(scanFlowBatch).State = EntityState.Modified;
        }

        public void UpdateBulk(IEnumerable<ScanFlowBatch> scanFlowBatchesToUpdate)
        {
            // An empty sequence returns before the connection is touched. A lazily built sequence
            // is enumerated here and again by the update path.
            if (!scanFlowBatchesToUpdate.Any()) return;

            // Either route runs SQL at once and bypasses the change tracker, so entities the
            // context already tracks keep their old values.
            if (this.DBContext.Database.Connection is SqlCeConnection) this.UpdateBulkSqlCe(scanFlowBatchesToUpdate);
            else EFBatchOperation.For(this.DBContext, this.DBContext.ScanFlowBatches).UpdateAll(
                    scanFlowBatchesToUpdate,
                    spec =>
                        {
                            // Only these columns are written; the ScanFlow navigation and any
                            // other property are left as they are. The SQL CE path writes the same
                            // set and matches rows on ScanFlowBatchID.
                            spec.ColumnsToUpdate(
                                scanFlowBatch => scanFlowBatch.ScanFlowBatchID,
                                scanFlowBatch => scanFlowBatch.DomainName,
                                scanFlowBatch => scanFlowBatch.UserLogon,
                                scanFlowBatch => scanFlowBatch.PrinterSerialNumber,
                                scanFlowBatch => scanFlowBatch.Status,
                                scanFlowBatch => scanFlowBatch.ScanFlowID,
                                scanFlowBatch => scanFlowBatch.DestinationType,
                                scanFlowBatch => scanFlowBatch.DestinationPath,
                                scanFlowBatch => scanFlowBatch.EmailToSend,
                                scanFlowBatch => scanFlowBatch.FailureDescription);
                        });
        }

        /// <summary>
        /// Clears the table immediately, whatever changes are still pending on the context.
        /// </summary>
        public void DeleteAll() => this.DBContext.Database.ExecuteSqlCommand("DELETE FROM ScanFlowBatches");

        /// <summary>
        /// The IQueryable is typed as IEnumerable, so SQL runs only when the caller enumerates it,
        /// with ScanFlow loaded in the same query.
        /// </summary>
        public IEnumerable<ScanFlowBatch> RetrieveAll() =>
            this.DBContext.ScanFlowBatches.Include(sb => sb.ScanFlow);

        /// <summary>
        /// Both conditions are translated into the SQL WHERE clause rather than applied in memory.
        /// </summary>
        public IEnumerable<ScanFlowBatch> RetrieveByDestinationTypeAndStatus(BatchDestinationType destinationType, ScanFlowBatchStatus status) =>
            this.DBContext.ScanFlowBatches.Include(sb => sb.ScanFlow).Where(s => s.DestinationType == destinationType && s.Status == status);

        public IEnumerable<ScanFlowBatch> RetrieveWithSendingStatus() =>
            this.DBContext.ScanFlowBatches.Include(sb => sb.ScanFlow).Where(s => s.Status == ScanFlowBatchStatus.Sending);

        /// <summary>
        /// ScanFlow is not included here; returns null when no row has this ID.
        /// </summary>
        public ScanFlowBatch RetrieveByGuid(Guid guid) =>
            this.DBContext.ScanFlowBatches.FirstOrDefault(s => s.ScanFlowBatchID == guid);

        private void UpdateBulkSqlCe(IEnumerable<ScanFlowBatch> scanFlowBatchesToUpdate)
        {
            // Issues one UPDATE per batch, so three batches cost three round trips.
            foreach (ScanFlowBatch scanFlowBatch in scanFlowBatchesToUpdate)
            {
                StringBuilder sqlCommand = new StringBuilder();
                sqlCommand.Append("UPDATE ScanFlowBatches SET ");
                sqlCommand.Append("DomainName=@domainName, ");
                sqlCommand.Append("UserLogon=@userLogon, ");
                sqlCommand.Append("PrinterSerialNumber=@printerSerialNumber, ");
                sqlCommand.Append("Status=@status, ");
                sqlCommand.Append("ScanFlowID=@scanFlowID, ");
                sqlCommand.Append("DestinationType=@destinationType, ");
                sqlCommand.Append("DestinationPath=@destinationPath, ");
                sqlCommand.Append("EmailToSend=@emailToSend, ");
                sqlCommand.Append("FailureDescription=@failureDescription ");
                sqlCommand.Append("WHERE ScanFlowBatchID=@scanFlowBatchID");

                // Enum properties are cast to int to match the Int parameter type;
                // FailureDescription is sent as NText.
                SqlCeParameter idParameter = new SqlCeParameter("@scanFlowBatchID", SqlDbType.UniqueIdentifier) { Value = scanFlowBatch.ScanFlowBatchID };
                SqlCeParameter domainNameParameter = new SqlCeParameter("@domainName", SqlDbType.NVarChar) { Value = scanFlowBatch.DomainName };
                SqlCeParameter userLogonParameter = new SqlCeParameter("@userLogon", SqlDbType.NVarChar) { Value = scanFlowBatch.UserLogon };
                SqlCeParameter printerSerialNumberParameter = new SqlCeParameter("@printerSerialNumber", SqlDbType.NVarChar) { Value = scanFlowBatch.PrinterSerialNumber };
                SqlCeParameter statusParameter = new SqlCeParameter("@status", SqlDbType.Int) { Value = (int)scanFlowBatch.Status };
                SqlCeParameter scanFlowIDParameter = new SqlCeParameter("@scanFlowID", SqlDbType.Int) { Value = scanFlowBatch.ScanFlowID };
                SqlCeParameter destinationTypeParameter = new SqlCeParameter("@destinationType", SqlDbType.Int) { Value = (int)scanFlowBatch.DestinationType };
                SqlCeParameter destinationPathParameter = new SqlCeParameter("@destinationPath", SqlDbType.NVarChar) { Value = scanFlowBatch.DestinationPath };
                SqlCeParameter emailToSendParameter = new SqlCeParameter("@emailToSend", SqlDbType.NVarChar) { Value = scanFlowBatch.EmailToSend };
                SqlCeParameter failureDescriptionParameter = new SqlCeParameter("@failureDescription", SqlDbType.NText) { Value = scanFlowBatch.FailureDescription };

                // Parameters are bound by name, so their order in this list does not have to
                // follow the order in the SQL text.
                this.DBContext.Database.ExecuteSqlCommand(
                    sqlCommand.ToString(),
                    idParameter,
                    domainNameParameter,
                    userLogonParameter,
                    printerSerialNumberParameter,
                    statusParameter,
                    scanFlowIDParameter,
                    destinationTypeParameter,
                    destinationPathParameter,
                    emailToSendParameter,
                    failureDescriptionParameter);
            }
        }
    }
}
