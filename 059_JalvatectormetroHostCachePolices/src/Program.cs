using System;
using System.ServiceProcess;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    static class Program
    {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main()
		{
			// Under a debugger the service is started in-process, because ServiceBase.Run cannot
			// run it outside the service control manager.
			if (System.Diagnostics.Debugger.IsAttached) {
				new Service().Start();
			}
			// The handler is subscribed only after the debug start, so failures during that start
			// are not logged to file.
			AppDomain.CurrentDomain.UnhandledException += UnahdledExceptionHandler;
			ServiceBase.Run(new ServiceBase[] {new Service() });
		}

		/// <summary>
		///     Gerencia os erros fatais da aplicação
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="args">A <see cref="UnhandledExceptionEventArgs" /> that contains the event data.</param>
		private static void UnahdledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			Logger.GetLogger(LogType.File).Error($"Falha não tratada: {args.ExceptionObject}");
		}
	}
}
