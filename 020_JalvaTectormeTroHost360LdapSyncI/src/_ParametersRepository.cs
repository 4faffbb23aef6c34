/*
 * Stores named configuration parameters in the cache context and matches them by ParameterName.
 * Retrieve falls back to the default built by ParameterFactory when no stored row has that
 * default's name. Update copies the value onto an existing row with the same name, or adds the
 * parameter when none exists. None of these methods saves, so changes from Add, Remove and Update
 * stay pending on the ambient context.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF
{
    public class ParametersRepository : IParametersRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        private LdapSyncCacheContext DBContext
        {
            get { return _ambientDbContextLocator.Get<LdapSyncCacheContext>(); }
        }

        public ParametersRepository(
            IAmbientDbContextLocator ambientDbContextLocator)
        {
            this._ambientDbContextLocator = ambientDbContextLocator;
        }

        public void Add(Parameter parameter)
        {
            DBContext.Parameters.Add(parameter);
        }

        public void Remove(Parameter parameter)
        {
            // In EF6, Remove throws for an entity the context is not tracking, so a detached
            // instance is attached first.
            DBContext.Parameters.Attach(parameter);
            DBContext.Parameters.Remove(parameter);
        }

        public Parameter Retrieve(ParameterType parameterType)
        {
            Parameter defaultParameter = ParameterFactory.GetParameter(parameterType);

            // The fallback default is returned without being added to the context, so it is not
            // stored unless a caller adds it later.
            return DBContext.Parameters.Where(parameter => parameter.ParameterName == defaultParameter.ParameterName).FirstOrDefault() ?? defaultParameter;
        }

        public List<Parameter> RetrieveAll(bool trackEntities = false)
        {
            // By default AsNoTracking is used, so edits to the returned objects are not picked up
            // by a later save unless trackEntities is true.
            return (trackEntities ? DBContext.Parameters : DBContext.Parameters.AsNoTracking()).ToList();
        }

        public void Update(Parameter parameter)
        {
            Parameter existingParameter = DBContext.Parameters.Where(p => p.ParameterName == parameter.ParameterName).FirstOrDefault();

            if (existingParameter != null)
            {
                existingParameter.ParameterValue = parameter.ParameterValue;
                // Only ParameterValue is taken from the argument. Other properties on the passed
                // instance are ignored for an existing row.
                DBContext.Entry(existingParameter).State = EntityState.Modified;
            }
            else
            {
                DBContext.Parameters.Add(parameter);
            }
        }
    }
}
