/*
 * Runs the cache policies Windows service, first hooking a process-wide handler so that any
 * unhandled exception is written to the Windows event log as an error.
 */
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Service
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        static void Main()
        {
            // The handler is registered before Run, so exceptions thrown while the service runs
            // are also recorded.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnahdledExceptionHandler);
            ServiceBase.Run(new Service());
        }

        private static void UnahdledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            TraceHelper.WriteInEventVwr($"tormeTroHost Cache Policies - Falha não tratada: " + args.ExceptionObject.ToString(), EventLogEntryType.Error);
        }
    }
}
