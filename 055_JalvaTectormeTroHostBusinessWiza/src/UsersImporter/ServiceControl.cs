/*
 * Wraps ServiceController to stop or start a Windows service by name and turns the outcome into an
 * ActionServiceStatus. It catches the exceptions ServiceController throws instead of passing them
 * on. StopService can return all four statuses. StartService returns only Success or Error and
 * shows a warning message box on failure.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter
{
    using System.ServiceProcess;
    using System;
    using JalvaTec.Core.Globalization;
    public class ServiceControl
    {
        public enum ActionServiceStatus
        {
            Success,
            Error,
            NotInstalled,
            NotStarted
        }
        public ServiceControl()
        {
        }

        #region Metodos
        public ActionServiceStatus StopService(string serviceName)
        {
            ServiceController sc = new ServiceController(serviceName);
            //to throw an exception, the service didn't exist
            try
            {
                // Reading Status throws for a service that does not exist; the comparison itself
                // has no effect.
                if (sc.Status == 0) { };
            }
            catch
            {
                return ActionServiceStatus.NotInstalled;
            }

            try
            {
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    sc.Stop();
                    // WaitForStatus throws if Stopped is not reached within 30 seconds, and the
                    // catch turns that into Error.
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    return ActionServiceStatus.Success;
                }
                else
                {
                    // A service in any other state, such as Stopped or Paused, is left alone and
                    // reported as NotStarted.
                    return ActionServiceStatus.NotStarted;
                }
            }
            catch
            {
                return ActionServiceStatus.Error;
            }
        }
        public ActionServiceStatus StartService(string serviceName)
        {
            ServiceController sc = new ServiceController(serviceName);
            // There is no existence check here. A missing service, a service already running, or a
            // 30-second timeout all end in the catch.
            try
            {
                sc.Start();
                sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                return ActionServiceStatus.Success;
            }
            catch
            {
                // The message box appears on the calling thread before Error is returned.
                System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore"), ResourceHelper.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return ActionServiceStatus.Error;
            }
        }
        #endregion
    }
}
