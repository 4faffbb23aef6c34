/*
 * Creates a new IHost360UnitOfWork for each call. The caller disposes each instance it creates.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.UnitOfWork
{
    public interface IHost360UnitOfWorkFactory
    {
        IHost360UnitOfWork Create();
    }
}
