/*
 * Declares an empty public SDK module type with only a parameterless constructor.
 */
namespace dalvaLin.Agent.SDK
{
    using Agent;
    using Setup;

    public class SDKModule
    {
        public SDKModule()
        {
        }
    }
}
