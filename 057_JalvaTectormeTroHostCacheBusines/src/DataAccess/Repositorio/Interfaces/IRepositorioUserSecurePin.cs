/*
 * UserSecurePin repository contract that adds only a parameterless Remove.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioUserSecurePin : IRepositorio<UserSecurePin>
    {
        void Remove();
    }
}
