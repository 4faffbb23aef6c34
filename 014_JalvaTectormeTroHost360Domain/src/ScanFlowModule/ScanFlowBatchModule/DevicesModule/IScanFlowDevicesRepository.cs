/*
 * Storage contract for scan flow devices: add or update one, find one by serial number and device
 * type, read all or all filtered by a date, and delete in bulk or all.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule
{
    public interface IScanFlowDevicesRepository
    {
        void Add(ScanFlowDevice scanFlowDevice);
        ScanFlowDevice RetrieveBySerialNumberAndDeviceType(string serialNumber, DeviceType deviceType);
        List<ScanFlowDevice> RetrieveAll();
        List<ScanFlowDevice> RetrieveAll(DateTime filterDate);
        void DeleteAll();
        void DeleteBulk(List<ScanFlowDevice> scanFlowDevices);
        void Update(ScanFlowDevice scanFlowDevice);
    }
}
