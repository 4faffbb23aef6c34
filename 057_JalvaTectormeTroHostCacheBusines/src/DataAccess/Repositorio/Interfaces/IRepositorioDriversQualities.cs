/*
 * DriversQualities repository contract that adds only a parameterless Remove to the base members.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioDriversQualities : IRepositorio<DriversQualities>
    {
        void Remove();
    }
}
