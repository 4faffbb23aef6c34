/*
 * Local store of server parameters. It looks up a single parameter by name and supports single and
 * bulk add, update, full read and full wipe.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule
{
    public interface IServerParametersRepository
    {
        ServerParameter RetrieveByName(string parameterName);
        IEnumerable<ServerParameter> RetrieveAll();
        void DeleteAll();
        void Add(ServerParameter serverParameterToAdd);
        void Update(ServerParameter serverParameterToUpdate);
        void AddBulk(IEnumerable<ServerParameter> serverParametersToAdd);
    }
}
