/*
 * Reads and saves parameters keyed by ParameterType, lists them all, or deletes them all.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ParametersModule
{
    public interface IParametersRepository
    {
        Parameter Retrieve(ParameterType parameterType);
        void Save(Parameter parameter);
        void DeleteAll();

        List<Parameter> RetrieveAll();
    }
}
