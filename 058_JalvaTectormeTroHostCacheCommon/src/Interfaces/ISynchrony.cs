/*
 * Contract for fetching changes and single-object data per enterprise key.
 */
namespace JalvaTec.tormeTro.Host.Cache.Common.Interfaces
{
    public interface ISynchrony
    {
        object GetChanges(string enterpriseKey, string listaDeIDs);
        object GetData(string enterpriseKey, int objectId, out string response);
    }
}
