/*
 * Answers the cache's policy-feature repository lookups from the 360 store. The constructor
 * resolves a unit-of-work factory from the IoC container. RetrieveAllByPolicyId opens a fresh unit
 * of work and loads the policy by its PrimaryKeyDC. It then flattens the policy's job-filter rules
 * through AsLegacyPolicyFeatureParameters.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyFeaturesModule
{
    public class PolicyFeaturesRepositoryFacade : IRepositorioPolicyFeatureParameter
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        public PolicyFeaturesRepositoryFacade()
        {
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        public List<PolicyFeatureParameter> RetrieveAllByPolicyId(int policyId)
        {
            // Starts as null, so an unknown policy ID returns null, while a found policy with no
            // filter rules returns an empty list; callers must handle both.
            List<PolicyFeatureParameter> parsedPolicyFeatureParameters = null;

            JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.Policy _360Policy = this._host360UnitOfWorkFactory.Create().Policies.RetrieveByPrimaryKeyDC(policyId);
            if (_360Policy != null)
                parsedPolicyFeatureParameters = _360Policy.AsLegacyPolicyFeatureParameters();
            return parsedPolicyFeatureParameters;
        }

        public PolicyFeatureParameter RetriveByPolicyFeatureID(int policyFeatureID)
        {
            return null;
        }

        public void RemoveByPolicyId(int policyId) { throw new NotImplementedException(); }

        public void Remove() { throw new NotImplementedException(); }

        public void Update(PolicyFeatureParameter obj) { throw new NotImplementedException(); }

        public List<PolicyFeatureParameter> RetrieveAll() { throw new NotImplementedException(); }

        public PolicyFeatureParameter Retrieve(int id) { throw new NotImplementedException(); }

        public int Insert(PolicyFeatureParameter obj) { throw new NotImplementedException(); }
    }
}
