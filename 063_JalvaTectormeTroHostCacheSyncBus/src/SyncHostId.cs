/*
 * Returns this host's numeric id, reading the stored "HostID" parameter when it exists and
 * otherwise requesting one from the sync service. On that first-time path it returns 0 when the
 * HostOffline registry value is "true". Otherwise it takes a strong name from a registry value, or
 * generates one from the local IP address and machine name. It sends that name with the enterprise
 * key to SyncQuotas.GetHostID, parses the reply, stores it as the HostID parameter and returns it.
 * Any exception on this path is logged.
 */
using System;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using Parameters = JalvaTec.tormeTro.Host.Cache.Business.Parameters;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public class SyncHostId
    {
        public int GetHostId()
        {
            Parameters parameters = (new RepositorioAdoParameters()).Retrieve("HostID");
            if (parameters == null)
            {
                Logger.Debug(" GetHostId Inicio");
                
                try
                {
                    var strong = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "HostOffline", "");
                    // ToLower makes the check case-insensitive, so "True" or "TRUE" also count as
                    // offline. Nothing is stored in that case, so every call checks the registry
                    // again.
                    if (((string)strong).ToLower() == "true")
                        return 0;

                    string localStrongName ="";
                    
                    string strongName = (string)Registry.Read(RegistryRoot.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion\Print\Printers", "JalvaTecSN", "");

                    // Registry.Read is given "" as its default, so an empty result means no strong
                    // name is stored and a new one is generated.
                    if (strongName == "")
                    {
                        localStrongName = MiscUtils.GenereteNewStrongName(MiscUtils.LocalIPAddress(), Environment.MachineName);
                    }
                    else
                    {
                        localStrongName = strongName;
                    }

                    string enterpriseKey = "";

                    // Local, or any type not listed, sends an empty key; Cloud sends the cloud
                    // key, and Hybrid sends the 360 key only when its flag is set.
                    switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
                    {
                        case (ServerSettings.ServerType.Local):
                            enterpriseKey = string.Empty;
                            break;
                        case (ServerSettings.ServerType.Cloud):
                            enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                            break;
                        case (ServerSettings.ServerType.Hybrid):
                            enterpriseKey = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                            break;
                    }

                    Logger.Debug("GetHostId", enterpriseKey);

                    var syncData = new SyncQuotas();
                    var syncResults = (string)syncData.GetHostID(enterpriseKey, localStrongName);
                    var hostId = (string) new HostIdResultParser().Parse(syncResults);

                    // Once saved, later calls find the HostID parameter and return it without
                    // contacting the service.
                    SalveHostID(hostId);

                    Logger.Debug(" GetHostId Final ");

                    return Convert.ToInt32(hostId);
                }
                catch(Exception e)
                {
                    Logger.Debug( " GetHostId Error" , e.Message);
                    
                }
            }
            
            return Convert.ToInt32(parameters.Value);
        }
        /// <summary>
        /// Always inserts a new row; it is reached only after the HostID lookup found nothing.
        /// </summary>
        private void SalveHostID(string id)
        {
            Logger.Debug("GetHostId SalveHostID");
            var hostId = new Parameters { Name = "HostID", Value = id };
            new RepositorioAdoParameters().Insert(hostId);
        }
    }
}
