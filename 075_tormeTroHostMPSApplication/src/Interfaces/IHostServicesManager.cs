/*
 * Contract for running the host service status check and reconciliation.
 */
namespace tormeTro.Host.MPS.Application.Interfaces
{
    public interface IHostServicesManager
    {
        void ValidateHostServices();
    }
}
