/*
 * Creates host units of work, which are IDisposable and should be disposed after use.
 */
namespace JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories
{
    public interface IHostUnitOfWorkFactory
    {
        IHostUnitOfWork Create();
    }
}
