/*
 * Internal UserSearch repository contract adding lookup and removal keyed by domain id.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    internal interface IRepositorioUserSearch : IRepositorio<UserSearch>
    {
        UserSearch RetrieveByDomainId(int domainId);
        void Remove(int domainId);
    }
}
