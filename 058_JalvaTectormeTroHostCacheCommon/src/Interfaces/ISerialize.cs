/*
 * Contract for turning an object into its string form.
 */
namespace JalvaTec.tormeTro.Host.Cache.Common.Interfaces
{
    public interface ISerialize
    {
        string Serializer(object bejctToSerializer);
    }
}
