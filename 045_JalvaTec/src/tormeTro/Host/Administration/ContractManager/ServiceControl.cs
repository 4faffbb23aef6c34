/*
 * Stops or starts a Windows service by name through ServiceController, turning results and
 * exceptions raised inside its try blocks into ActionServiceStatus values instead of letting them
 * propagate.
 */
using System;
using System.ServiceProcess;

namespace tormeTro.Host.Administration.ContractManager
{
	public class ServiceControl
	{
		#region PUBLIC ENUMS

		public enum ActionServiceStatus { Success, Error, NotInstalled, NotStarted }

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public ServiceControl()
		{
		}

		/// <summary>
		/// Stop service
		/// </summary>
		public ActionServiceStatus StopService(string serviceName)
		{
			ServiceController sc = new ServiceController(serviceName);
			try
			{
				// Reading Status throws when no service has this name, and that failure is how
				// NotInstalled is detected.
				ServiceControllerStatus st = sc.Status;
			}
			catch
			{
				return ServiceControl.ActionServiceStatus.NotInstalled;
			}

			try
			{
				// Only Running leads to a stop, so paused or pending states also return
				// NotStarted.
				if (sc.Status == ServiceControllerStatus.Running)
				{
					sc.Stop();
					// wait 30 seconds
					sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 30));
					return ServiceControl.ActionServiceStatus.Success;
				}
				else
				{
					return ServiceControl.ActionServiceStatus.NotStarted;
				}
			}
			catch
			{
				return ServiceControl.ActionServiceStatus.Error;
			}
		}

		/// <summary>
		/// Start service
		/// </summary>
		public ActionServiceStatus StartService(string serviceName)
		{
			ServiceController sc = new ServiceController(serviceName);
			try
			{
				// There is no installed check here, so a missing or already running service ends
				// up as Error through the catch, as does a 30-second timeout.
				sc.Start();
				// wait 30 seconds
				sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 30));
				return ServiceControl.ActionServiceStatus.Success;
			}
			catch
			{
				return ServiceControl.ActionServiceStatus.Error;
			}
		}
	}
}
