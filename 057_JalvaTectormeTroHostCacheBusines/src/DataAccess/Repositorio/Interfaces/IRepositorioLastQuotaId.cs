/*
 * Standalone LastQuotaId repository, not derived from IRepositorio, whose Retrieve and Insert use
 * long ids.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioLastQuotaId
    {
        LastQuotaId Retrieve(long id);
        long Insert(LastQuotaId obj);
    }
}
