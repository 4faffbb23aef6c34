/*
 * Contract for components that can be suspended.
 */
namespace dalvaLin.Agent.SDK.Common
{
    internal interface ISuspendable
    {
        void Suspend();
    }
}
