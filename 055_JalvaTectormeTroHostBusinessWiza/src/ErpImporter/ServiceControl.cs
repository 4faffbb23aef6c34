/*
 * Manages Windows services for the importer. StopService and StartService drive a named service
 * through ServiceController and report the outcome as an ActionServiceStatus. The static helpers
 * query WMI Win32_Service instances for existence and start mode. SetServiceStartMode changes the
 * start mode by running ToolSI.exe from the application folder twice, once to remove the service
 * and once to reinstall it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Logs;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    using Application = System.Windows.Forms.Application;

    public class ServiceControl
    {
        #region ActionServices
        public enum ActionServiceStatus
        {
            Success = 0,
            Error = 1,
            NotInstalled = 2,
            NotStarted = 3

        }
        #endregion ActionServices

        #region ServiceStart
        public enum ServiceStart
        {
            Auto,
            Manual,
            Disable

        }
        #endregion ServiceStart

        public ServiceControl()
        {
        }

        /// <summary>
        /// Reading Status first detects a missing service: any exception there returns NotInstalled
        /// before a stop is tried. A service that is not exactly Running, including paused or
        /// pending, returns NotStarted. A stop that fails or does not reach Stopped within 30
        /// seconds returns Error.
        /// </summary>
        public ActionServiceStatus StopService(string serviceName)
        {
            ServiceController serviceController = new ServiceController(serviceName);
            try
            {
                ServiceControllerStatus status = serviceController.Status;
            }
            catch
            {
                return ActionServiceStatus.NotInstalled;
            }

            try
            {
                if (serviceController.Status != ServiceControllerStatus.Running)
                {
                    return ActionServiceStatus.NotStarted;
                }

                serviceController.Stop();
                serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));

                return ActionServiceStatus.Success;
            }
            catch
            {
                return ActionServiceStatus.Error;
            }
        }

        /// <summary>
        /// Any failure shows the same not-installed message box and returns Error. That includes
        /// the 30-second wait timing out or Start rejecting a service that is already running. The
        /// call blocks while it waits.
        /// </summary>
        public ActionServiceStatus StartService(string serviceName)
        {
            ServiceController serviceController = new ServiceController(serviceName);
            try
            {
                serviceController.Start();
                serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));

                return ActionServiceStatus.Success;
            }
            catch
            {
                MessageBox.Show(ResourceHelper.GetString("TheServiceJalvaTec") + " " + serviceName + " " + ResourceHelper.GetString("NotBeInstalledPleaseToInstallBeforeToUserThisProgram"), "Avisos", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                
                return ActionServiceStatus.Error;
            }
        }

        /// <summary>
        /// The name and startmode keys must be present, because ToString is called on them
        /// directly. Display, account and path may be missing and then become empty inside their
        /// quotes. Double quotes are stripped from every value so none can end a quoted argument
        /// early. Both ToolSI runs are awaited, so the removal finishes before the reinstall
        /// starts.
        /// </summary>
        public static void SetServiceStartMode(Hashtable htService)
        {
            //Delete Service
            string newArgs = "/Name:\"" + htService["name"].ToString().Replace("\"", "") + "\" /s /u";
            Process fileName;
            fileName = Process.Start(Application.StartupPath + @"\ToolSI.exe", newArgs);
            fileName.WaitForExit();

            //New Service
            string startMode = "2";

            // Only the exact text Auto selects 2; Manual, Disable or any other value selects 3.
            if (htService["startmode"].ToString() == "Auto")
            {
                startMode = "2";
            }
            else
            {
                startMode = "3";
            }

            newArgs = "/s /t:" + startMode + " /Name:\"" + htService["name"]?.ToString().Replace("\"", "") + "\" /Display:\"" + htService["display"]?.ToString().Replace("\"", "")  +
                "\" /Account:\"" + htService["account"]?.ToString().Replace("\"", "") + "\" /FilePath:\"" + htService["path"]?.ToString().Replace("\"", "") + "\"";
            fileName = Process.Start(Application.StartupPath + @"\ToolSI.exe", newArgs);
            fileName.WaitForExit();
        }

        /// <summary>
        /// Matches the service by exact, case-sensitive name and maps a StartMode of Auto or
        /// Manual. Any other value or no matching service gives Disable. A WMI error also gives
        /// Disable and is logged.
        /// </summary>
        public static ServiceStart GetServiceStartMode(string serviceName)
        {
            ServiceStart svcStarup = ServiceStart.Disable;
            try
            {
                ManagementClass systemServices = new ManagementClass("Win32_Service");

                ManagementObjectCollection services = systemServices.GetInstances();

                foreach (ManagementObject service in services.Cast<ManagementObject>().Where(service=> service.GetPropertyValue("Name").ToString() == serviceName))
                {
                    //StartMode "Auto", "Manual", "Disable",
                    switch (service.GetPropertyValue("StartMode").ToString())
                    {
                        case "Auto":
                            svcStarup = ServiceStart.Auto;
                            break;
                        case "Manual":
                            svcStarup = ServiceStart.Manual;
                            break;
                        default:
                            svcStarup = ServiceStart.Disable;
                            break;
                    }
                }
            }
            catch
            {

                LogHelper.Publish("Exceção no metodo GetServiceStartMode(string serviceName)");
                svcStarup = ServiceStart.Disable;

            }

            return svcStarup;
        }

        /// <summary>
        /// Returns true on the first exact, case-sensitive name match among all Win32_Service
        /// instances. A WMI failure returns false, the same as no match.
        /// </summary>
        public static bool ServiceExists(string serviceName)
        {
            ActionServiceStatus rs = ActionServiceStatus.NotInstalled;

            try
            {
                ManagementClass systemServices = new ManagementClass("Win32_Service");

                ManagementObjectCollection services = systemServices.GetInstances();

                foreach (ManagementObject service in services)
                {
                    if (service.GetPropertyValue("Name").ToString() == serviceName)
                    {
                        rs = ActionServiceStatus.Success;
                        break;
                    }
                }
            }
            catch
            {
                rs = ActionServiceStatus.NotInstalled;
            }

            if (rs == ActionServiceStatus.NotInstalled)
            {
                return false;
            }

            return true;
        }
    }
}
