/*
 * PrintApplication repository contract that adds only removal of all records.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPrintApplication : IRepositorio<PrintApplication>
    {
        void RemoveAll();
    }
}
