/*
 * PolicyParameter repository contract adding lookup by parameter name and removal of all records.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPolicyParameter : IRepositorio<PolicyParameter>
    {
        PolicyParameter RetrieveByName(string policyParameterName);
        new void RemoveAll();
    }
}
