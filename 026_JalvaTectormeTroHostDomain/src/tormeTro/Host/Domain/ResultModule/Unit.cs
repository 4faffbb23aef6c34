/*
 * Empty value type standing for "no result"; Successful is just its default.
 */
namespace tormeTro.Host.Domain.ResultModule
{
    public struct Unit
    {
        public static Unit Successful => new Unit();
    }
}
