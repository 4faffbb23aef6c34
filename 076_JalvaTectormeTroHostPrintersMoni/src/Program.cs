/*
 * Runs the printers monitor as a Windows service, after hooking an app-domain handler that writes
 * any unhandled exception to the event log.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Service
{
    static class Program
    {
        static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += UnahdledExceptionHandler;
            ServiceBase[] ServicesToRun = new ServiceBase[] 
			{ 
				new JalvaTec.tormeTro.Host.PrintersMonitor.Service.Service() 
			};
            ServiceBase.Run(ServicesToRun);

        }

        /// <summary>
        /// Only logs; the runtime still ends the process after an unhandled exception.
        /// </summary>
        private static void UnahdledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            TraceHelper.WriteInEventVwr($@"tormeTroHost PrintersMonitor - Falha não tratada: {args.ExceptionObject}", EventLogEntryType.Error);
        }

    }
}
