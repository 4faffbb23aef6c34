/*
 * PolicyFeatureParameter repository contract adding lookup by policy feature id, listing and
 * removal by policy id, and a parameterless Remove.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPolicyFeatureParameter : IRepositorio<PolicyFeatureParameter>
    {
        List<PolicyFeatureParameter> RetrieveAllByPolicyId(int policyId);
        PolicyFeatureParameter RetriveByPolicyFeatureID(int policyFeatureID);
        void Remove();
        void RemoveByPolicyId(int policyId);
    }
}
