/*
 * Repository for named parameters on the ambient HostContext; ParameterFactory supplies the
 * defaults, and stored rows override them.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.ParametersModule
{
    public class ParametersRepository : IParametersRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        private HostContext DBContext
        {
            get
            {
                return this._ambientDbContextLocator.Get<HostContext>();
            }
        }

        public ParametersRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            this._ambientDbContextLocator = ambientDbContextLocator;
        }

        /// <summary>
        /// Looks up the stored row for the parameter's name and falls back to the factory default;
        /// for example, when no row has been saved, the default object is returned untracked and is
        /// not added to the context.
        /// </summary>
        public Parameter Retrieve(ParameterType parameterType)
        {
            var parameter = ParameterFactory.GetParameter(parameterType);
            
            return DBContext.Parameters.Where(p => p.ParameterName == parameter.ParameterName).FirstOrDefault() ?? parameter;
        }

        public List<Parameter> RetrieveAll()
        {
            return DBContext.Parameters.AsNoTracking().ToList();
        }

        /// <summary>
        /// Upsert by name: a new name is added as given, while for an existing name only
        /// ParameterValue is copied onto the tracked row, which is then marked Modified.
        /// </summary>
        public void Save(Parameter parameter)
        {
            var registeredParameter = DBContext.Parameters.Where(p => p.ParameterName == parameter.ParameterName).FirstOrDefault();

            if (registeredParameter == null)
                DBContext.Parameters.Add(parameter);
            else
            {
                registeredParameter.ParameterValue = parameter.ParameterValue;
                DBContext.Entry(registeredParameter).State = System.Data.Entity.EntityState.Modified;
            }
        }
    }
}
