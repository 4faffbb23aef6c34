/*
 * Stores and queries scan-flow devices through the ambient Host360Context. Single-entity changes
 * are staged in the change tracker. DeleteAll and DeleteBulk run SQL at once, and DeleteBulk
 * splits its input into chunks sized by a stored parameter.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using global::JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
    using global::JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
    using global::JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;
    using global::JalvaTec.tormeTro.Host.Infra.EFManager;
    using global::JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;

    public class ScanFlowDevicesRepository : IScanFlowDevicesRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Used only to read the chunk size for DeleteBulk.
        /// </summary>
        private readonly IParametersRepository _parametersRepository;

        private Host360Context DBContext => this._ambientDbContextLocator.Get<Host360Context>();

        public ScanFlowDevicesRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            this._ambientDbContextLocator = ambientDbContextLocator;
            this._parametersRepository = parametersRepository;
        }

        public void Add(ScanFlowDevice scanFlowDevice)
        {
            this.DBContext.ScanFlowDevices.Add(scanFlowDevice);
        }

        /// <summary>
        /// Returns the first device matching both serial number and type, or null.
        /// </summary>
        public ScanFlowDevice RetrieveBySerialNumberAndDeviceType(string serialNumber, DeviceType deviceType) =>
            this.DBContext.ScanFlowDevices.FirstOrDefault(sd => sd.SerialNumber.Equals(serialNumber, StringComparison.InvariantCultureIgnoreCase) && sd.DeviceType == deviceType);

        public List<ScanFlowDevice> RetrieveAll() => this.DBContext.ScanFlowDevices.ToList();

        /// <summary>
        /// Keeps only devices whose EntryDateTime is strictly earlier than filterDate, and loads
        /// them into a list.
        /// </summary>
        public List<ScanFlowDevice> RetrieveAll(DateTime filterDate) =>
            this.DBContext.ScanFlowDevices.Where(sd => sd.EntryDateTime < filterDate).ToList();

        public void DeleteAll() => this.DBContext.Database.ExecuteSqlCommand("DELETE FROM ScanFlowDevices");

        public void Update(ScanFlowDevice scanFlowDevice)
        {
            // Staged only; written on the next save.
            this.DBContext.Entry(scanFlowDevice).State = System.Data.Entity.EntityState.Modified;
        }

        public void DeleteBulk(List<ScanFlowDevice> scanFlowDevices)
        {
            if (scanFlowDevices.Any())
            {
                // The chunk size comes from the parameters repository and is read once per call.
                int batchSize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(this._parametersRepository);
                int skipCount = 0;
                do
                {
                    // With 250 devices and a size of 100, the chunks are 100, 100 and 50, and
                    // skipCount goes 0, 100, 200, 250, which ends the loop.
                    var currentCount = scanFlowDevices.Skip(skipCount).Take(batchSize).ToList();
                    StringBuilder deleteQuery = new StringBuilder();
                    deleteQuery.Append("DELETE FROM ScanFlowDevices WHERE ScanFlowDeviceID IN (");
                    // The IDs are joined with commas and written straight into the SQL text
                    // instead of being sent as parameters.
                    deleteQuery.Append(string.Join(",", currentCount.Select(d => d.ScanFlowDeviceID)));
                    deleteQuery.Append(")");
                    this.DBContext.Database.ExecuteSqlCommand(deleteQuery.ToString());
                    skipCount += currentCount.Count;
                } 
                while (skipCount < scanFlowDevices.Count);
            }
        }
    }
}
