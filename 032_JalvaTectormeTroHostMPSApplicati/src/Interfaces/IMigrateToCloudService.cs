/*
 * Declares one parameterless void operation, ExecuteMigration, with no result or input.
 */
namespace JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces
{
    public interface IMigrateToCloudService
    {
        void ExecuteMigration();
    }
}
