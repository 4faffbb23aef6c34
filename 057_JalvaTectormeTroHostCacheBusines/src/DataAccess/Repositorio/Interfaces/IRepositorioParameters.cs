/*
 * Parameters repository contract adding lookup by parameter name, plus a separate set of
 * tool-parameter operations that retrieve, list, insert and remove entries by name.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioParameters : IRepositorio<Parameters>
    {
        Parameters Retrieve(string parameterName);
        void RemoveToolParam(string parameterName);
        Parameters RetrieveToolParam (string parameterName);
        System.Collections.Generic.List<Parameters> RetrieveAlltoolsParam();

        int InsertToolParam(Parameters param);
    }
}
