/*
 * Contract for turning a string into an object of unspecified type.
 */
namespace JalvaTec.tormeTro.Host.Cache.Common.Interfaces
{
    public interface IParse
    {
        object Parse(string stringToParse);
    }
}
