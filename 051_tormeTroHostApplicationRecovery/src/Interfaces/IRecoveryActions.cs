/*
 * Export yields a T that Import accepts back as its content.
 */
namespace tormeTro.Host.Application.Recovery.Interfaces
{
    public interface IRecoveryActions<T>
    {
        T Export();

        void Import(T content);
    }
}
