/*
 * Base class for the individual cache sync services. It gives each one a CORE logger, its own
 * execution-status service, the enterprise key for remote calls, a cancellation check and a way to
 * store the last synchronized ID. Subclasses override ExecuteSync, because the base version throws
 * NotSupportedException.
 */
using tormeTro.Host.CacheSyncManager.Contracts;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using System;
using System.Threading;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync
{
    public class CacheSyncService
    {
        protected Logger logger;

        protected readonly ICacheSyncExecutionInfoService cacheSyncExecutionInfoService;

        /// <summary>
        /// Worked out from the server type on every read: Cloud gives the cloud key, and Hybrid
        /// gives the 360 key only when its flag is set. Local, Hybrid without the flag, or any
        /// other type gives an empty string.
        /// </summary>
        protected string EnterpriseKey
        {
            get
            {
                switch (Host.Business.Settings.ServerType)
                {
                    case ServerType.Cloud:
                        return Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    case ServerType.Hybrid:
                        if (Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360)
                        {
                            return Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360;
                        }
                        return(string.Empty);
                    case ServerType.Local:
                        return(string.Empty);
                    default:
                        return(string.Empty);
                }


            }
        }

        public CacheSyncService()
        {
            logger = Logger.GetLogger(LogType.CORE);
            cacheSyncExecutionInfoService = new CacheSyncExecutionInfoService();
        }

        public virtual void ExecuteSync(CancellationToken token)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Logs and throws OperationCanceledException, so a caller's cancellation handler runs
        /// instead of its general error handler. It checks the token only at the moment it is
        /// called.
        /// </summary>
        protected void CheckForCancelationRequested(CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                logger.Info("Sincronia cancelada.");
                throw new OperationCanceledException();
            }
        }

        /// <summary>
        /// Updates the ControlUpdate row keyed by cacheName, or inserts one when none exists.
        /// lastId goes through Convert.ToInt32, so it must be a numeric string in int range: "1500"
        /// stores 1500, while other text throws before anything is saved.
        /// </summary>
        protected void SaveLastId(string lastId, string cacheName)
        {
            logger.Info("Atualizando LastID - sincronia: " + cacheName + " ID : " + lastId.ToString());
            ControlUpdate control = new ControlUpdate() { ControlIdName = cacheName, Value = Convert.ToInt32(lastId) };
            var repControlUpdate = new RepositorioAdoControlUpdate();
            var stringRecovered = repControlUpdate.RetrieveByControlIdName(cacheName);
            if (stringRecovered == null)
                repControlUpdate.Insert(control);
            else
                repControlUpdate.Update(control);
        }
    }
}
