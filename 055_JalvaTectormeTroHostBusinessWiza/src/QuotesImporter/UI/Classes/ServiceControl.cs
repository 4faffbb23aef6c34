/*
 * Stops or starts a Windows service by name with ServiceController, waiting up to 30 seconds for
 * the target status. The outcome is reported as an ActionServiceStatus instead of being thrown.
 */
using JalvaTec.Core.Globalization;
using System;
using System.Text;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter.UI.Classes
{
    public class ServiceControl
    {
        public enum ActionServiceStatus
        {
            Success,
            Error,
            NotInstalled,
            /// <summary>
            /// Returned by StopService when the service exists but is not running.
            /// </summary>
            NotStarted,
        }
                            
        public ServiceControl(){
        }
                
        public ActionServiceStatus StopService(string serviceName)
        {
            System.ServiceProcess.ServiceController scService = new System.ServiceProcess.ServiceController(serviceName);
            // The first read of Status only probes that the service exists. An exception there,
            // such as for an unknown name, is reported as NotInstalled.
            try
            {
                if (scService.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                }
            }
            catch
            {
                return ActionServiceStatus.NotInstalled;
            }

            // A timeout while waiting for Stopped, or any other exception while stopping, gives
            // Error.
            try
            {
                if (scService.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    return ActionServiceStatus.NotStarted;
                }

                scService.Stop();
                scService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                return ActionServiceStatus.Success;
            }
            catch
            {
                return ActionServiceStatus.Error;
            }
        }
                   
        public ActionServiceStatus StartService(string serviceName)
        {
            System.ServiceProcess.ServiceController scService = new System.ServiceProcess.ServiceController(serviceName);

            // Any exception from Start or from the 30-second wait, whatever its cause, shows a
            // modal error box with the localized not-installed text and returns Error. This method
            // must therefore run where UI may be shown.
            try
            {
                scService.Start();
                scService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));

                return ActionServiceStatus.Success;
            }
            catch
            {
                MessageBox.Show(ResourceHelper.GetString("TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);                
                return ActionServiceStatus.Error;
            }
        }
    }
}
