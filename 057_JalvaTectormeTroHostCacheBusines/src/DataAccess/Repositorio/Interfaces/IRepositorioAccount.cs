/*
 * Account repository contract adding last-record retrieval and removal by id or all.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioAccount : IRepositorio<Account>
    {
        Account RetrieveLast();
        void RemoveById(int Id);
        void RemoveAll();
    }
}
