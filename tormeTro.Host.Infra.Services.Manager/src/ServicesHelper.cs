using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceProcess;

namespace tormeTro.Host.Infra.Services.Manager
{
    public static class ServicesHelper
    {
        /// <summary>
        /// The product's service executables and the names they are installed under.
        /// </summary>
        private static readonly Dictionary<string, string> ServiceNamesByProcess = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "JalvaTec.tormeTro.Host.DS.SyncApi", "tormeTro.Host.ApiService" },
            { "JalvaTec.tormeTro.Host.Service.AuthenticatorHelper", "tormeTro.Host.AuthenticatorHelper" },
            { "JalvaTec.tormeTro.Host.Cache.Policies.Service", "tormeTro.Host.Cache.Policies" },
            { "JalvaTec.tormeTro.Host.Cache.Sync.Service", "tormeTro.Host.Cache.Sync" },
            { "Jalvatec.tormetro.Host.Cache.Polices.NancyService", "tormeTro.Host.Cache.Polices.NancyService" },
            { "JalvaTec.tormeTro.Host.PrintersMonitor.Service", "tormeTro.Host.PrintersMonitor" }
        };

        /// <summary>
        /// When the process is a host that runs the service assembly (such as mono-service), the
        /// assembly's own name is looked up; a name not known is returned as it is.
        /// </summary>
        public static string GetServiceNameByProcess(string processName)
        {
            string serviceName;
            if (ServiceNamesByProcess.TryGetValue(processName, out serviceName))
                return serviceName;

            var entryAssemblyName = Assembly.GetEntryAssembly()?.GetName().Name;
            if (entryAssemblyName != null && ServiceNamesByProcess.TryGetValue(entryAssemblyName, out serviceName))
                return serviceName;

            return processName;
        }

        /// <summary>
        /// The display name the service is installed with; the service name itself when the
        /// service control manager cannot tell it.
        /// </summary>
        public static string GetDisplayNameByService(string serviceName)
        {
            try
            {
                using (var service = new ServiceController(serviceName))
                {
                    return service.DisplayName;
                }
            }
            catch (Exception)
            {
                return serviceName;
            }
        }
    }
}
