/*
 * Entry point of the Windows service. With a debugger attached it runs the service in-process and
 * blocks. Otherwise it registers a file log for unhandled exceptions and hands the service to the
 * Service Control Manager.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host.DS.SyncApi
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Service.Start sleeps forever, so under a debugger the handler below is never
            // registered and ServiceBase.Run is never reached.
            if (Debugger.IsAttached)
            {
                var service = new Service();
                service.Start();
            }

            AppDomain.CurrentDomain.UnhandledException += UnahdledExceptionHandler;

            ServiceBase.Run(new ServiceBase[] { new Service() });
        }

        static void UnahdledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            // Only logs the exception object. It does not stop the process from ending.
            Logger.GetLogger(LogType.FileLog).Error(string.Format("Falha não tratada: {0}", args.ExceptionObject));
        }
    }
}
