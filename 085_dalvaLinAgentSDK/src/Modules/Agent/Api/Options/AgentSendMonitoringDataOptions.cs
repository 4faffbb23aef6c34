/*
 * One monitoring sample posted by SendMonitoringDataTask: the UTC reading time, disk, CPU and RAM
 * usage strings, and the dynamic data list, all given to the constructor.
 */
using System;
using System.Collections.Generic;

namespace dalvaLin.Agent.SDK.Modules.Agent.Api.Options
{
    internal class AgentSendMonitoringDataOptions
    {
        /// <summary>
        /// Get-only, so the reading time is fixed once built, while the other values stay settable.
        /// </summary>
        public DateTime ReadingDateUTC { get; }
        public string DiskUsage { get; set; }
        public string Processing { get; set; }
        public string RamMemory { get; set; }
        public List<DynamicData> MonitoringDynamicData { get; set; }

        public AgentSendMonitoringDataOptions(DateTime readingDateUTC, string diskUsage, string processing,
            string ramMemory, List<DynamicData> dynamicData)
        {
            ReadingDateUTC = readingDateUTC;
            DiskUsage = diskUsage;
            Processing = processing;
            RamMemory = ramMemory;
            MonitoringDynamicData = dynamicData;
        }
    }
}
