/*
 * Serves the cache layer's policy parameters from two domain stores. The parameter named
 * "defaultdomain", matched in any letter case, lives in the typed DefaultDomain parameter. Every
 * other name lives in the server parameter table. Insert, Update and RetrieveByName check the name
 * first and then work on the matching store, each inside its own unit of work. RetrieveAll also
 * adds values derived from the JSON ServerSettings parameter. The factory is resolved from the IoC
 * container in the constructor.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.ServerParametersModule
{
    public class ServerParametersRepositoryFacade : IRepositorioPolicyParameter
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        public ServerParametersRepositoryFacade()
        {
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        public int Insert(PolicyParameter policyParameterToAdd)
        {
            // "defaultdomain" is not added as a new row. The existing DefaultDomain parameter is
            // overwritten, so that parameter must already exist.
            if (string.Equals(policyParameterToAdd.PolicyParameterName, "defaultdomain",
                StringComparison.InvariantCultureIgnoreCase))
            {
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    var defaultDomainParameter = unitOfWork.Parameters.Retrieve(ParameterType.DefaultDomain);
                    defaultDomainParameter.ParameterValue = policyParameterToAdd.PolicyParameterValue;
                    unitOfWork.Parameters.Save(defaultDomainParameter);
                    unitOfWork.Commit();
                }
            }
            else
            {
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    // All other names are added as new server parameters, converted with
                    // AsServerParameter, and committed in this unit of work.
                    unitOfWork.ServerParameters.Add(policyParameterToAdd.AsServerParameter());
                    unitOfWork.Commit();
                }
            }

            // Zero is returned whichever branch ran, not a generated ID.
            return 0;
        }

        public void Update(PolicyParameter policyParameterToUpdate)
        {
            // Updates use the same name check as Insert, so "DefaultDomain" and "defaultdomain"
            // both go to the typed parameter.
            if (string.Equals(policyParameterToUpdate.PolicyParameterName, "defaultdomain",
                StringComparison.InvariantCultureIgnoreCase))
            {
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    var defaultDomainParameter = unitOfWork.Parameters.Retrieve(ParameterType.DefaultDomain);
                    defaultDomainParameter.ParameterValue = policyParameterToUpdate.PolicyParameterValue;
                    unitOfWork.Parameters.Save(defaultDomainParameter);
                    unitOfWork.Commit();
                }
            }
            else
            {
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    // The row is found by name, not by PolicyParameterID. Only its value is then
                    // changed, updated and committed.
                    var serverParameter =
                        unitOfWork.ServerParameters.RetrieveByName(policyParameterToUpdate.PolicyParameterName);
                    serverParameter.Value = policyParameterToUpdate.PolicyParameterValue;
                    unitOfWork.ServerParameters.Update(serverParameter);
                    unitOfWork.Commit();
                }
            }
        }

        public PolicyParameter Retrieve(int id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The list merges stored server parameters with two values derived from ServerSettings,
        /// which must be present and hold valid JSON. The "defaultdomain" value is not part of this
        /// list.
        /// </summary>
        public List<PolicyParameter> RetrieveAll()
        {
            List<PolicyParameter> policyParameters;

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                policyParameters = unitOfWork.ServerParameters.RetrieveAll().AsPolicyParameters();
                var serviceSettingsParameter = unitOfWork.Parameters.Retrieve(ParameterType.ServerSettings);
                var serverSettings = Infra.Framework.DataUtils.Serialization.JsonHelper.Deserialize<ServerSettings>
                    (serviceSettingsParameter.ParameterValue);
                var costAccountIsSelectable = new PolicyParameter()
                {
                    PolicyParameterName = "IsCostAccountsSelectable",
                    PolicyParameterValue = serverSettings.SelectableAccountsSettings.Enabled.GetHashCode().ToString()
                };

                // The name match is exact and case-sensitive. If no "AllowedEmpty" row exists,
                // nothing is overridden.
                var allowEmptyAccount = policyParameters.FindIndex(p => p.PolicyParameterName.Equals("AllowedEmpty"));
                if (allowEmptyAccount >= 0) 
                {
                    // The stored value is replaced by the inverse of ForceAccountSelection. If
                    // selection is forced, AllowedEmpty becomes "0".
                    policyParameters[allowEmptyAccount].PolicyParameterValue = 
                        (!serverSettings.SelectableAccountsSettings.ForceAccountSelection).GetHashCode().ToString();
                }
                // The derived entry is appended after the stored parameters and has no
                // PolicyParameterID set.
                policyParameters.Add(costAccountIsSelectable);
            }
                

            return policyParameters;
        }
        
        public PolicyParameter RetrieveByName(string policyParameterName)
        {
            PolicyParameter serverParameter;
            // For "defaultdomain" a new PolicyParameter is built that keeps the caller's spelling
            // of the name and has no ID.
            if (string.Equals(policyParameterName, "defaultdomain", StringComparison.InvariantCultureIgnoreCase))
            {
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    serverParameter = new PolicyParameter()
                    {
                        PolicyParameterName = policyParameterName,
                        PolicyParameterValue = unitOfWork.Parameters.Retrieve(ParameterType.DefaultDomain).ParameterValue
                    };
                }
            }
            else
            {
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    var serverParameters = unitOfWork.ServerParameters.RetrieveByName(policyParameterName);
                    if (serverParameters == null) 
                    {
                        // An unknown name returns null. Leaving through the using block still
                        // disposes the unit of work.
                        return null;
                    }
                    serverParameter = serverParameters.AsPolicyParameter();
                }
            }

            return serverParameter;
        }


        /// <summary>
        /// Deletes every row in the server parameter table. The DefaultDomain parameter is a
        /// separate store and is left as it is.
        /// </summary>
        public void RemoveAll()
        {
            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                unitOfWork.ServerParameters.DeleteAll();
            }
        }
    }
}
