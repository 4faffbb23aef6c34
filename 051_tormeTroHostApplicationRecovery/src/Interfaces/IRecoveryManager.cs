/*
 * Contract for exporting recovery data to a given path and importing it from one.
 */
namespace tormeTro.Host.Application.Recovery.Interfaces
{
    public interface IRecoveryManager
    {
        void ExportData(string exportDirectory);

        void ImportData(string importFileDirectory);
    }
}
