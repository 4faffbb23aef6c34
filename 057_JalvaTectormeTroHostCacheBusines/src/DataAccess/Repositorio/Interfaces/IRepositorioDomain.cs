/*
 * Domain repository contract adding lookup and update by name, and removal by id or in full.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioDomain : IRepositorio<Domain>
    {
        Domain RetrieveByName(string name);
        void UpdateByName(Domain domain);
        void Remove(int domainId);
        new void RemoveAll();
    }
}
