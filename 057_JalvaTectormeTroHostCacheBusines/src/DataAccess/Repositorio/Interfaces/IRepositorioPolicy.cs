/*
 * Policy repository contract adding removal by policy id or in full, and a read-only
 * PoliciesEnabled flag.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPolicy : IRepositorio<Policy>
    {
        new void RemoveAll();
        void RemoveByPolicyId(int policyId);
        bool PoliciesEnabled { get; }
    }
}
