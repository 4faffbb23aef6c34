/*
 * Starts the Windows service that runs cache synchronization, and logs any exception that nothing
 * else catches to the cache-sync log.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.ServiceProcess;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Service
{
    static class Program
    {
        /// <summary>
        /// Main entry point for the application. 
        /// </summary>
        static void Main()
        {
            // Registered before ServiceBase.Run, so it also covers exceptions raised on the
            // service's timer threads.
            AppDomain.CurrentDomain.UnhandledException += UnahdledExceptionHandler;

            ServiceBase.Run(new ServiceBase[]{
            new Service() });
        }

        static void UnahdledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Logger.GetLogger(LogType.CacheSync).Error("Falha não tratada: " + args.ExceptionObject.ToString());
        }
    }
}
