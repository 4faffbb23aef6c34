/*
 * Contract of three parameterless void operations that each implementing process must provide.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter
{
    public interface IProcess
    {
        void Execute();
        void ShowDialog();
        void SaveLastExecutedScheduling();
    }
}
