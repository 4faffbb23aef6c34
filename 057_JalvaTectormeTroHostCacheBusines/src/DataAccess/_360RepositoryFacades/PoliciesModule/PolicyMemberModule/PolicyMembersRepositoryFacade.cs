/*
 * Supplies the cache's policy-member repository with the policies for a user, user group, device
 * or device group, or for a user on a given device, all taken from the 360 store. Each call
 * creates a fresh unit of work from the factory resolved out of the IoC container at construction.
 * It then queries that unit of work's Policies repository and converts the result with
 * AsLegacyPolicies. The all-users and all-devices lookups share the RetrieveApplicableToEveryone
 * query and turn a null result into an empty list. The other lookups pass their results straight
 * to the converter.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyMemberModule
{
    public class PolicyMembersRepositoryFacade : IRepositorioPolicyMember
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        public PolicyMembersRepositoryFacade()
        {
            this._host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        public List<Policy> GetPoliciesByUser(int idUser)
        {
            return this._host360UnitOfWorkFactory.Create().Policies.RetrieveByUserPrimaryKeyDC(idUser).AsLegacyPolicies();
        }

        /// <summary>
        /// A null from the store becomes an empty list, so this method never returns null.
        /// </summary>
        public List<Policy> GetPoliciesAllUsers()
        {
            var ret = new List<Policy>();
            var _360Policies = this._host360UnitOfWorkFactory.Create().Policies.RetrieveApplicableToEveryone();;
            if(_360Policies != null)
                ret = _360Policies.AsLegacyPolicies();
            return ret;
        }

        public List<Policy> GetPoliciesByGroup(int idGroup)
        {
            return this._host360UnitOfWorkFactory.Create().Policies.RetrieveByUserGroupPrimaryKeyDC(idGroup).AsLegacyPolicies();
        }

        public List<Policy> GetPoliciesByDevice(int idDevice)
        {
            return this._host360UnitOfWorkFactory.Create().Policies.RetrieveByPrinterPrimaryKeyDC(idDevice).AsLegacyPolicies();
        }

        /// <summary>
        /// Runs the same query as GetPoliciesAllUsers, so both return the same policies for the
        /// same store state.
        /// </summary>
        public List<Policy> GetPoliciesByAllDevices()
        {
            var ret = new List<Policy>();
            var _360Policies = this._host360UnitOfWorkFactory.Create().Policies.RetrieveApplicableToEveryone();
            if (_360Policies != null)
                ret = _360Policies.AsLegacyPolicies();
            return ret;
        }

        public List<Policy> GetPoliciesByDeviceGroup(int idDeviceGroup)
        {
            return this._host360UnitOfWorkFactory.Create().Policies.RetrieveByPrinterCostGroupPrimaryKeyDC(idDeviceGroup).AsLegacyPolicies();
        }

        /// <summary>
        /// Both keys go to a single store query, and no merging of per-user and per-device results
        /// happens here.
        /// </summary>
        public List<Policy> GetPoliciesByUserOnDevice(int idUser, int idDevice)
        {
            return this._host360UnitOfWorkFactory.Create().Policies.RetrieveByUserOnPrinterPrimaryKeyDC(idUser, idDevice).AsLegacyPolicies();
        }

        /// <summary>
        /// Deletes every policy member through the PolicyMembers repository, not the Policies
        /// repository the lookups use, and takes no filter.
        /// </summary>
        public void Remove()
        {
            this._host360UnitOfWorkFactory.Create().PolicyMembers.DeleteAll();
        }

        public void RemoveByPolicyId(int policyId) { throw new NotImplementedException(); }

        public void Update(PolicyMember obj) { throw new NotImplementedException(); }

        public List<PolicyMember> RetrieveAll() { throw new NotImplementedException(); }

        public PolicyMember Retrieve(int id) { throw new NotImplementedException(); }

        public int Insert(PolicyMember obj) { throw new NotImplementedException(); }
    }
}
