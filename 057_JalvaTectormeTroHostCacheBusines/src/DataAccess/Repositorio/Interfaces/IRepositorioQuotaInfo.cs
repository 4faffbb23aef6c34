/*
 * QuotaInfo repository contract adding a parameterless Retrieve and removal of all records.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioQuotaInfo : IRepositorio<QuotaInfo>
    {
        QuotaInfo Retrieve();
        void RemoveAll();
    }
}
