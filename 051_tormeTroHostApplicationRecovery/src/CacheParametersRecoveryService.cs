/*
 * Exports a fixed pair of parameters from the cache parameter store, and on import merges incoming
 * parameters into that store by name. Export reads each name through the repository and converts
 * every hit to the Parameter shape. Import reads the whole store once, updates matching rows and
 * inserts the rest, converting back to the cache shape.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using tormeTro.Host.Application.Recovery.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tormeTro.Host.Application.Recovery
{
    public class CacheParametersRecoveryService : ICacheParametersRecoveryService
    {
        private readonly IRepositorioParameters _cacheParametersRepository;

        public CacheParametersRecoveryService()
        {
            _cacheParametersRepository = new RepositorioAdoParameters();
        }

        /// <summary>
        /// Only the two names added below are read, and a name for which the repository returns
        /// null is left out, so the result holds zero to two entries.
        /// </summary>
        public List<Parameter> Export()
        {
            var cachedParameters = new List<Parameter>();
            var parametersNamesToExport = new List<string>();

            parametersNamesToExport.Add("HasDefaultEmail");
            parametersNamesToExport.Add("DefaultEmail");

            foreach (var parameterName in parametersNamesToExport)
            {
                var cacheParameter = _cacheParametersRepository.Retrieve(parameterName);

                if (cacheParameter != null)
                {
                    cachedParameters.Add(ParseCacheParameter(cacheParameter));
                }
            }

            return cachedParameters;
        }

        public void Import(List<Parameter> parametersToAdd)
        {
            var allCacheParameters = _cacheParametersRepository.RetrieveAll().ToList();

            foreach (var parameter in parametersToAdd)
            {
                // Matching ignores case under the invariant culture, so an incoming "defaultemail"
                // updates an existing "DefaultEmail" row instead of adding a second one. The
                // lookup runs against the snapshot read once above.
                var existingCacheParameter = allCacheParameters.Where(p => p.Name.Equals(parameter.ParameterName, StringComparison.InvariantCultureIgnoreCase))
                                                               .FirstOrDefault();

                if (existingCacheParameter == null)
                {
                    _cacheParametersRepository.Insert(ParseParameter(parameter));
                }
                else
                {
                    // Only the value is overwritten. The stored row object itself is passed to
                    // Update, so its name and any other fields stay as read.
                    existingCacheParameter.Value = parameter.ParameterValue;

                    _cacheParametersRepository.Update(existingCacheParameter);
                }
            }
        }

        private Parameter ParseCacheParameter(Parameters cacheParameter)
            => new Parameter
            {
                ParameterName = cacheParameter.Name,
                ParameterValue = cacheParameter.Value
            };

        private Parameters ParseParameter(Parameter parameter)
            => new Parameters
            {
                Name = parameter.ParameterName,
                Value = parameter.ParameterValue,
            };
    }
}
