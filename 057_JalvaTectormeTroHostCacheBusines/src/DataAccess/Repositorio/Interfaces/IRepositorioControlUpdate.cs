/*
 * ControlUpdate repository contract adding lookup by control name and removal of all records.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioControlUpdate : IRepositorio<ControlUpdate>
    {
        ControlUpdate RetrieveByControlIdName(string controlIdName);
        void RemoveAll();
        
    }
}
