/*
 * Reads one parameter by its type, reads all parameters as a list, and saves a single parameter.
 */
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories
{
    public interface IParametersRepository
    {
        Parameter Retrieve(ParameterType parameterType);

        List<Parameter> RetrieveAll();

        void Save(Parameter parameter);
    }
}
