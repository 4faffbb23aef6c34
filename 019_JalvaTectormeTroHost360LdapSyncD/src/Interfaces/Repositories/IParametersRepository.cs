/*
 * Storage contract for Parameter records: add, remove, update, fetch one by ParameterType, or
 * fetch all, with entity tracking off unless requested.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface IParametersRepository
    {
        void Add(Parameter parameter);
        void Remove(Parameter parameter);
        void Update(Parameter parameter);
        Parameter Retrieve(ParameterType parameterType);
        List<Parameter> RetrieveAll(bool trackEntities = false);
    }
}
