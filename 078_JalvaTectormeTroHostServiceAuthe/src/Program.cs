/*
 * Runs the authenticator helper as a Windows service, after registering a handler that writes any
 * unhandled exception to the event log.
 */
using System.ServiceProcess;
using System;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Service.AuthenticatorHelper
{
    static class Program
    {
        private static void Main()
        {
            // Registered before ServiceBase.Run, which blocks while the service runs, so failures
            // during the service's lifetime are logged.
            AppDomain.CurrentDomain.UnhandledException += UnahdledExceptionHandler;
            ServiceBase.Run(new ServiceBase[] { new AuthenticatorHelper.Service() });
        }

        private static void UnahdledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            TraceHelper.WriteInEventVwr("tormeTroHost AuthenticatorHelper - Falha não tratada: " + args.ExceptionObject.ToString(), EventLogEntryType.Error);
        }
    }
}
