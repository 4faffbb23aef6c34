/*
 * Declares a worker contract with a single parameterless Process method that returns nothing.
 */
namespace JalvaTec.tormeTro.Host.Business.Integrations
{
    public interface IWorker
    {
        void Process();
    }
}
