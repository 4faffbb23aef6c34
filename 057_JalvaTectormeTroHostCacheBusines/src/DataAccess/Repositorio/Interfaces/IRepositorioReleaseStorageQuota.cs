/*
 * ReleaseStorageQuota repository contract adding parameterless Retrieve and Remove, and lookup by
 * user id.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioReleaseStorageQuota : IRepositorio<ReleaseStorageQuota>
    {
        void Remove();
        ReleaseStorageQuota Retrieve();
        ReleaseStorageQuota RetrieveByUserId(int userID);
    }
}
