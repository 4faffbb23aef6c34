/*
 * PolicyBehaviorParameter repository contract adding listing and removal keyed by policy id, plus
 * removal of all records.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPolicyBehaviorParameter: IRepositorio<PolicyBehaviorParameter>
    {
        new void RemoveAll();
        List<PolicyBehaviorParameter> RetrieveAllByPolicyId(int policyId);
        void RemoveByPolicyId(int policyId);
    }
}
