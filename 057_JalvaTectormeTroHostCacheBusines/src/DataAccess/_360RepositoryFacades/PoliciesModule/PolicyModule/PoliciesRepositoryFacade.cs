/*
 * Exposes 360 policies through the legacy policy repository interface. A unit of work factory is
 * resolved from the IoC container once, in the constructor. Each read then creates a fresh unit of
 * work from that factory, loads domain policies and converts them with the PoliciesExtensions
 * mappers. The enabled flag is read live from server settings on every access.
 */
#region

using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

#endregion

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyModule
{
    public class PoliciesRepositoryFacade : IRepositorioPolicy
    {
        #region Private Members

        /// <summary>
        /// Set once in the constructor and shared by every method, and each method calls Create on
        /// it for its own unit of work.
        /// </summary>
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        #endregion

        #region Public Properties
        public bool PoliciesEnabled
        {
            get
            {
                // The settings service is resolved and queried on every read, so the returned flag
                // follows the current server settings rather than a value captured earlier.
                IServerSettingsService serverSettingsService = IoC.GetInstance().Get<IServerSettingsService>();

                return serverSettingsService.RetrieveServerSettings().PoliciesEnabled;
            }
        }
        #endregion

        #region Ctor

        public PoliciesRepositoryFacade()
        {
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns null when no policy has this primary key, and otherwise returns the converted
        /// legacy policy.
        /// </summary>
        public Policy Retrieve( int id )
        {
            Policy policy = null;

            JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.Policy policyToLoad = _host360UnitOfWorkFactory.Create().Policies.RetrieveByPrimaryKeyDC( id );

            if (policyToLoad != null)
                policy = policyToLoad.AsLegacyPolicy();

            return policy;
        }
        public List<Policy> RetrieveAll()
        {
            List<Policy> policies = null;
            // Null from the repository is passed through as null, while an empty list becomes an
            // empty legacy list, so callers must tell the two apart.
            List<JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.Policy> policiesToLoad = _host360UnitOfWorkFactory.Create().Policies.RetrieveAll();

            if (policiesToLoad != null)
                policies = policiesToLoad.AsLegacyPolicies();

            return policies;
        }

        public void RemoveAll()
        {
            // Deletes every policy through a newly created unit of work.
            _host360UnitOfWorkFactory.Create().Policies.DeleteAll();
        }
        public int Insert( Policy obj ) {throw new NotImplementedException();}

        public void RemoveByPolicyId( int policyId ) {throw new NotImplementedException();}

        public void Update( Policy obj ) {throw new NotImplementedException();}
        #endregion
    }
}
