/*
 * Store of print qualities: the IRepositorio operations for PrintQualities, plus RemoveAll.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPrintQualities : IRepositorio<PrintQualities>
    {
        void RemoveAll();
    }
}
