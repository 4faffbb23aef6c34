/*
 * Reads and writes a last-used ID that is stored as text in a parameters-repository entry.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common
{
    public static class IDController
    {
        public static T GetLastID<T>(IParametersRepository parametersRepository, ParameterType parameterType)
        {
            var parameter = parametersRepository.Retrieve(parameterType);

            // A missing entry gives default(T), for example 0 for int.
            if (parameter == null)
                return default(T);

            // With T as int, stored text "42" becomes 42, while non-numeric text throws.
            return (T)Convert.ChangeType(parameter.ParameterValue, typeof(T));
        }
        public static void SetLastID<T>(IParametersRepository parametersRepository, ParameterType parameterType, T lastIDValue)
        {
            var parameter = parametersRepository.Retrieve(parameterType);

            // The entry must already exist, because SetLastID only updates it.
            parameter.ParameterValue = lastIDValue.ToString();
            
            parametersRepository.Save(parameter);
        }
    }
}
