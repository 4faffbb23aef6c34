/*
 * Sets up Nancy on the shared Ninject kernel taken from the IoC singleton, with FactoryModule
 * loaded into it, then adds sync service bindings, the JSON serializer and singleton sync
 * managers. At startup it stores the cache-sync-running parameter as false. It then adds pipeline
 * hooks that file-log each request with its body, each error and each response body. The Nancy
 * environment is bound as a constant in that kernel and read back from it, so later lookups get
 * the same instance.
 */
using System;
using Nancy;
using Nancy.Bootstrapper;
using Nancy.Bootstrappers.Ninject;
using Nancy.Configuration;
using Nancy.IO;
using tormeTro.Host.CacheSyncManager.Contracts;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Application.SyncManager;
using JalvaTec.tormeTro.Host.Application.SyncManager._360Sync;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.QuotaSyncServices;
using JalvaTec.tormeTro.Host.Domain;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Formatting;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.DS.SyncApi.Utils;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using Ninject;
using Ninject.Parameters;
using Nancy.Extensions;
using JalvaTec.tormeTro.Host._360.Application.ScanFlows;
using Environment = System.Environment;

namespace JalvaTec.tormeTro.Host.DS.SyncApi
{
    public class CustomNinjectBootstrapper : NinjectNancyBootstrapper
    {
        private Logger _logger;

        protected override void ApplicationStartup(IKernel container, IPipelines pipelines)
        {
            base.ApplicationStartup(container, pipelines);

            // The logger is set here and used inside the pipeline lambdas, so the hooks must not
            // run before ApplicationStartup.
            _logger = Logger.GetLogger(LogType.FileLog);

            // The unit of work is committed and then disposed. Convert.ToString(false) stores the
            // text "False", so the flag reads as not running each time the application starts.
            using (var hostUnitOfWork = IoC.GetInstance().Get<IHostUnitOfWorkFactory>().Create())
            {
                var cacheSyncRunningParameter = ParameterFactory.GetParameter(ParameterType.IsCacheSyncRunning);
                cacheSyncRunningParameter.ParameterValue = Convert.ToString(false);
                hostUnitOfWork.Parameters.Save(cacheSyncRunningParameter);
                hostUnitOfWork.Commit();
            }

            // Put at the start of the before-request pipeline, so it runs ahead of other before
            // hooks. Returning null lets the request go on to its route.
            pipelines.BeforeRequest.AddItemToStartOfPipeline(ctx =>
            {
                try
                {
                    _logger.DebugFormat("{0} - {1}", ctx.Request.Method, ctx.Request.UserHostAddress + ctx.Request.Path);

                    // Takes the first uploaded file, or else the whole body, as text.
                    var content = NancyUtils.GetRawPostContent(ctx.Request);

                    // The payload is logged only when it is not blank. It is logged pretty-printed
                    // by JsonFormatHelper.
                    if (!String.IsNullOrWhiteSpace(content))
                        _logger.DebugFormat("{0} - {1} Content: {2}{3}", ctx.Request.Method, 
                            ctx.Request.UserHostAddress + ctx.Request.Path, 
                            Environment.NewLine, 
                            JsonFormatHelper.FormatJson(content));
                }
                catch (Exception)
                {
                    // ignored
                }
                return null;
            });

            // Logs method, client address, path, message and stack trace. Returning null leaves
            // building the error response to the rest of the OnError pipeline.
            pipelines.OnError.AddItemToStartOfPipeline((ctx, ex) =>
            {
                try
                {
                    if (ex != null) _logger.ErrorFormat("Erro em {0} - {1}: \r\nMensagem de erro: {2} \r\nStack Trace: {3} ", ctx.Request.Method,
                        ctx.Request.UserHostAddress + ctx.Request.Path, ex.Message, ex.StackTrace);
                }
                catch (Exception)
                {
                    // ignored
                }
                return null;
            });

            // Added at the end of the after-request pipeline. It runs the response's content
            // delegate into a memory stream to get the body text for the log.
            pipelines.AfterRequest.AddItemToEndOfPipeline(ctx =>
            {
                try
                {
                    using (var memoryStream = new System.IO.MemoryStream())
                    {
                        ctx.Response.Contents.Invoke(memoryStream);

                        var content = RequestStream.FromStream(memoryStream).AsString();

                        if (!String.IsNullOrWhiteSpace(content)) _logger.DebugFormat("{0} - {1} Resposta: {2}{3}", ctx.Request.Method,
                            ctx.Request.UserHostAddress + ctx.Request.Path, Environment.NewLine, JsonFormatHelper.FormatJson(content));
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            });
        }

        protected override void ConfigureApplicationContainer(IKernel existingContainer)
        {
            base.ConfigureApplicationContainer(existingContainer);

            // These interface bindings have no scope, so under Ninject's default each resolution
            // creates a new instance.
            existingContainer.Bind<ICacheSynchronizationManager>().To<CacheSynchronizationManager>();
            
            existingContainer.Bind<ICacheSyncExecutionInfoService>().To<CacheSyncExecutionInfoService>();

            existingContainer.Bind<IQuotasBalanceSyncService>().To<QuotasBalanceSyncService>();

            existingContainer.Bind<ISyncQuotasDebits>().To<SyncQuotasDebits>();

            existingContainer.Bind<ISyncUsersPhysicalAccess>().To<SyncUsersPhysicalAccess>();

            existingContainer.Bind<ISyncReleaserLicensePrinters>().To<SyncReleaserLicensePrinters>();

            // Registers CustomJsonSerializer as the ISerializer in the container.
            existingContainer.Bind<ISerializer>().To<CustomJsonSerializer>();

            // Singleton scope gives every module and caller one shared manager, so any state it
            // keeps lasts across requests.
            existingContainer.Bind<LdapSyncManager>().ToSelf().InSingletonScope();
            
            existingContainer.Bind<CacheSyncManager>().ToSelf().InSingletonScope();
            
            existingContainer.Bind<_360SyncManager>().ToSelf().InSingletonScope();

            existingContainer.Bind<ScanFlowsAbortService>().ToSelf().InSingletonScope();

            GlobalizationSettings.InitializeCulture();
        }

        protected override IKernel GetApplicationContainer()
        {
            // Uses the application-wide kernel instead of a fresh one, so Nancy modules and
            // IoC.GetInstance() callers resolve from the same bindings.
            IoC.GetInstance().Kernel.Load(new FactoryModule());

            return IoC.GetInstance().Kernel;
        }

        protected override INancyEnvironmentConfigurator GetEnvironmentConfigurator()
        {
            return ApplicationContainer.Get<INancyEnvironmentConfigurator>();
        }
        
        /// <summary>
        /// Bound as a constant so that GetEnvironment returns this same instance.
        /// </summary>
        protected override void RegisterNancyEnvironment(IKernel container, INancyEnvironment environment)
        {
            container.Bind<INancyEnvironment>().ToConstant(environment);
        }
        
        public override INancyEnvironment GetEnvironment()
        {
            return ApplicationContainer.Get<INancyEnvironment>();
        }
        
    }
}
