/*
 * Stops or starts a Windows service by name through ServiceController and reports the outcome as
 * an ActionServiceStatus. Each call creates its own controller and waits at most 30 seconds for
 * the target state.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync
{
    using System;
    using System.ServiceProcess;
    using System.Windows.Forms;

    using JalvaTec.Core.Globalization;

    public class ServiceControl
    {

        #region [ Constructor. ]
        public ServiceControl()
        { }
        #endregion

        #region [ Methods. ]
        public ActionServiceStatus StopService(string serviceName)
        {
            var sc = new ServiceController(serviceName);

            try
            {
                var op = sc.Status;
            }
            catch
            {
                // Reading Status throws when no service of that name can be reached, so this catch
                // is treated as the not-installed case.
                return ActionServiceStatus.NotInstalled;
            }
     
            try
            {
                if (sc.Status != ServiceControllerStatus.Running)
                {
                    // Any state other than Running, including paused or pending states, is
                    // reported as NotStarted without stopping anything.
                    return ActionServiceStatus.NotStarted;
                }

                sc.Stop();

                // If the service has not stopped within 30 seconds, WaitForStatus throws, and the
                // catch below returns Error.
                sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));

                return ActionServiceStatus.Success;
            }
            catch
            {
                return ActionServiceStatus.Error;
            }
        }

        public ActionServiceStatus StartService(string serviceName)
        {
            var sc = new ServiceController(serviceName);

            try
            {
                sc.Start();

                sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));

                return ActionServiceStatus.Success;
            }
            catch
            {
                // Every start failure shows the not-installed warning before returning Error,
                // including a service that is already running or one that times out.
                MessageBox.Show(ResourceHelper.GetString("TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ActionServiceStatus.Error;
            }
        }
        #endregion

        #region [ Public enums. ]

        /// <summary>
        /// NotInstalled and NotStarted are returned only by StopService.
        /// </summary>
        public enum ActionServiceStatus
        {
            Success,
            Error,
            NotInstalled,
            NotStarted
        }

        #endregion
    }
}
