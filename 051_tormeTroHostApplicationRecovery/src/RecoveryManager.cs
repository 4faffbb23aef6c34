/*
 * Gathers the output of seven recovery services into one DataRecovery object and writes it through
 * FileHelper, or reads such an object back and hands each section to its matching service. The
 * services are built in the constructor, so any that resolve from the IoC container do so when the
 * manager is created. A failure in either direction is rethrown as one exception with a localized
 * message, with the original exception as its inner exception.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Domain.RecoveryModule;
using tormeTro.Host.Application.Recovery.Interfaces;
using tormeTro.Host.Infra.Data.Recovery.Files;
using System;
using System.Text;

namespace tormeTro.Host.Application.Recovery
{
    public class RecoveryManager : IRecoveryManager, IDisposable
    {
        private IHostParametersRecoveryService _hostParametersRecoveryService;
        private ICacheParametersRecoveryService _cacheParametersRecoveryService;
        private IDomainConnectionsSettingRecoveryService _domainConnectionSettingRecoveryService;
        private IHttpCredentialsRecoveryService _httpCredentialsRecoveryService;
        private ISnmpEntriesRecoveryService _snmpEntriesRecoveryService;
        private IPrinterDeviceRecoveryService _printerDeviceRecoveryService;
        private IRegistersSettingsRecoveryService _registersSettingsRecoveryService;

        public RecoveryManager()
        {
            _hostParametersRecoveryService = new HostParametersRecoveryService();
            _cacheParametersRecoveryService = new CacheParametersRecoveryService();
            _domainConnectionSettingRecoveryService = new DomainConnectionSettingRecoveryService();
            _httpCredentialsRecoveryService = new HttpCredentialsRecoveryService();
            _snmpEntriesRecoveryService = new SnmpEntriesRecoveryService();
            _printerDeviceRecoveryService = new PrinterDeviceRecoveryService();
            _registersSettingsRecoveryService = new RegistersSettingsRecoveryService();
        }

        /// <summary>
        /// Every Export call runs while the object initializer is evaluated, before WriteConfig is
        /// called. A failure in any service therefore means no file is written.
        /// </summary>
        public void ExportData(string exportDirectory)
        {
            try
            {
                FileHelper.WriteConfig(new DataRecovery
                {
                    HostDbParameters = _hostParametersRecoveryService.Export(),
                    CacheDbParameters = _cacheParametersRecoveryService.Export(),
                    DomainConnections = _domainConnectionSettingRecoveryService.Export(),
                    HttpCredentials = _httpCredentialsRecoveryService.Export(),
                    SnmpEntries = _snmpEntriesRecoveryService.Export(),
                    PrinterDevices = _printerDeviceRecoveryService.Export(),
                    RegisterSettings = _registersSettingsRecoveryService.Export(),
                    ProductVersion = _registersSettingsRecoveryService.ProductVersion
                }, exportDirectory);
            }
            catch (Exception ex)
            {
                // The inner exception carries the real cause. The outer message comes from the
                // same resource key whichever step failed.
                throw new Exception(ResourceHelper.GetString("FileContentInvalid"), ex);
            }
        }

        /// <summary>
        /// Sections are imported in a fixed order: host parameters, cache parameters, domain
        /// connections, HTTP credentials, SNMP entries, printer devices, then register settings.
        /// Each service writes on its own. If one throws, this method does not undo the sections
        /// already imported, and the later sections are not attempted.
        /// </summary>
        public void ImportData(string importFileDirectory)
        {
            try
            {
                var dataRecovery = FileHelper.ReadConfig(importFileDirectory);

                _hostParametersRecoveryService.Import(dataRecovery.HostDbParameters);
                _cacheParametersRecoveryService.Import(dataRecovery.CacheDbParameters);
                _domainConnectionSettingRecoveryService.Import(dataRecovery.DomainConnections);
                _httpCredentialsRecoveryService.Import(dataRecovery.HttpCredentials);
                _snmpEntriesRecoveryService.Import(dataRecovery.SnmpEntries);
                _printerDeviceRecoveryService.Import(dataRecovery.PrinterDevices);
                _registersSettingsRecoveryService.Import(dataRecovery.RegisterSettings);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("FileContentInvalid"), ex);
            }
        }

        /// <summary>
        /// Only sets the service fields to null. After this, ExportData and ImportData have no
        /// services to call.
        /// </summary>
        public void Dispose()
        {
            _hostParametersRecoveryService = null;
            _cacheParametersRecoveryService = null;
            _domainConnectionSettingRecoveryService = null;
            _httpCredentialsRecoveryService = null;
            _snmpEntriesRecoveryService = null;
            _printerDeviceRecoveryService = null;
            _registersSettingsRecoveryService = null;
        }
    }
}
