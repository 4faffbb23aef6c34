/*
 * Bundles host and cache database parameters, domain connections, HTTP credentials, SNMP entries,
 * printer devices and key/value register settings, plus a product version string, into one
 * recovery snapshot.
 */
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Business;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Domain.RecoveryModule
{
    public class DataRecovery
    {
        public List<Parameter> HostDbParameters { get; set; }
        public List<Parameter> CacheDbParameters { get; set; }
        public List<DomainConnectionSettings> DomainConnections { get; set; }
        public List<HttpCredential> HttpCredentials { get; set; }
        public List<SnmpEntry> SnmpEntries { get; set; }
        public List<PrinterDevice> PrinterDevices { get; set; }
        public List<RegisterSettingsRecovery> RegisterSettings { get; set; }
        public string ProductVersion { get; set; }

        /// <summary>
        /// Every list starts empty rather than null, so a fresh instance can be filled or
        /// enumerated at once; ProductVersion is the only member left null.
        /// </summary>
        public DataRecovery()
        {
            HostDbParameters = new List<Parameter>();
            CacheDbParameters = new List<Parameter>();
            DomainConnections = new List<DomainConnectionSettings>();
            HttpCredentials = new List<HttpCredential>();
            SnmpEntries = new List<SnmpEntry>();
            PrinterDevices = new List<PrinterDevice>();
            RegisterSettings = new List<RegisterSettingsRecovery>();
        }
    }
}
