using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using tormeTro.Host.Infra.Services.Manager.Interfaces;

namespace tormeTro.Host.Infra.Services.Manager
{
    /// <summary>
    /// Works through the Windows service control manager. Start and Stop never throw: callers run
    /// them in finally blocks and while closing windows, so a service that is missing, refuses or
    /// does not reach the state within the timeout is only written to the trace. IsEnabled,
    /// Enable and Disable throw on failure; where the runtime has no service control manager
    /// (Mono) they read and write the start type through RegistryStartTypes.
    /// </summary>
    public class ServicesManager : IServicesManager
    {
        private const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;
        private const uint SERVICE_AUTO_START = 0x00000002;
        private const uint SERVICE_DISABLED = 0x00000004;

        public bool IsEnabled(string serviceName)
        {
            if (RegistryStartTypes.NoServiceControlManager)
                return RegistryStartTypes.Read(serviceName) != SERVICE_DISABLED;

            return IsEnabledInServiceControlManager(serviceName);
        }

        /// <summary>
        /// Apart and never inlined: Mono cannot compile a method that names ServiceController.StartType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsEnabledInServiceControlManager(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
            {
                return service.StartType != ServiceStartMode.Disabled;
            }
        }

        public void Enable(string serviceName)
        {
            ChangeStartType(serviceName, SERVICE_AUTO_START);
        }

        public void Disable(string serviceName)
        {
            ChangeStartType(serviceName, SERVICE_DISABLED);
        }

        /// <summary>
        /// A service already running is left as it is; otherwise it is started and waited for up
        /// to timeoutMilliseconds.
        /// </summary>
        public void Start(string serviceName, int timeoutMilliseconds)
        {
            try
            {
                using (var service = new ServiceController(serviceName))
                {
                    if (service.Status == ServiceControllerStatus.Running)
                        return;

                    if (service.Status != ServiceControllerStatus.StartPending)
                        service.Start();

                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(timeoutMilliseconds));
                }
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("Falha ao iniciar o serviço {0}: {1}", serviceName, ex);
            }
        }

        /// <summary>
        /// A service already stopped is left as it is; otherwise it is stopped and waited for up
        /// to timeoutMilliseconds.
        /// </summary>
        public void Stop(string serviceName, int timeoutMilliseconds)
        {
            try
            {
                using (var service = new ServiceController(serviceName))
                {
                    if (service.Status == ServiceControllerStatus.Stopped)
                        return;

                    if (service.Status != ServiceControllerStatus.StopPending)
                        service.Stop();

                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(timeoutMilliseconds));
                }
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("Falha ao parar o serviço {0}: {1}", serviceName, ex);
            }
        }

        private static void ChangeStartType(string serviceName, uint startType)
        {
            if (RegistryStartTypes.NoServiceControlManager)
            {
                RegistryStartTypes.Write(serviceName, startType);
                return;
            }

            using (var service = new ServiceController(serviceName))
            {
                if (!ChangeServiceConfig(service.ServiceHandle, SERVICE_NO_CHANGE, startType, SERVICE_NO_CHANGE,
                        null, null, IntPtr.Zero, null, null, null, null))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool ChangeServiceConfig(SafeHandle hService, uint nServiceType, uint nStartType, uint nErrorControl,
            string lpBinaryPathName, string lpLoadOrderGroup, IntPtr lpdwTagId, string lpDependencies,
            string lpServiceStartName, string lpPassword, string lpDisplayName);
    }
}
