/*
 * Answers ControlUpdate lookups from _360 parameters. A control name is mapped to a _360
 * ParameterType, that parameter is read through a fresh unit of work, and ParametersExtensions
 * turns it back into a ControlUpdate. The four name constants here must match the ones in
 * ParametersExtensions, which maps the type back to a name for the result. The factory is resolved
 * from the IoC container once, in the constructor.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.ControlUpdateModule
{
    public class ControlUpdateRepositoryFacade : IRepositorioControlUpdate
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        /// <summary>
        /// Each name maps to exactly one ParameterType; CachePrintersDevicesGroups and
        /// CachePrintersDevices are compared as whole strings, so the longer name is never caught
        /// by the shorter one.
        /// </summary>
        private const string CACHE_COST_ACCOUNTS_CONTROL_UPDATE_NAME = "CacheCostAccounts";
        private const string CACHE_PRINTER_DEVICE_GROUPS_CONTROL_UPDATE_NAME = "CachePrintersDevicesGroups";
        private const string CACHE_PRINTER_DEVICES_CONTROL_UPDATE_NAME = "CachePrintersDevices";
        private const string CACHE_POLICY_PARAMETERS_CONTROL_UPDATE_NAME = "CachePoliciesParameters";

        public ControlUpdateRepositoryFacade()
        {
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        public ControlUpdate RetrieveByControlIdName(string controlIdName)
        {
            // Matching ignores case, so "cachecostaccounts" maps the same way as
            // "CacheCostAccounts". An unknown or null name becomes the type -1 and is still
            // looked up.
            var parameterType = ParseControlIdName(controlIdName);
            ControlUpdate legacyControlUpdate = null;
            // Each call creates its own unit of work, and a null result from Retrieve is returned
            // to the caller as null.
            var controlUpdate = _host360UnitOfWorkFactory.Create().Parameters.Retrieve(parameterType);
            if (controlUpdate != null)
            {
                // The type is passed on so the result's ControlIdName comes from the canonical
                // constant: for example, input "cachecostaccounts" yields ControlIdName
                // "CacheCostAccounts". For the -1 type, a returned parameter gets an empty
                // ControlIdName.
                legacyControlUpdate = controlUpdate.AsLegacyControlUpdate(parameterType);
            }

            return legacyControlUpdate;
        }

        public void RemoveAll()
        {
            throw new NotImplementedException();
        }

        public int Insert(ControlUpdate obj)
        {
            throw new NotImplementedException();
        }

        public ControlUpdate Retrieve(int id)
        {
            throw new NotImplementedException();
        }

        public List<ControlUpdate> RetrieveAll()
        {
            throw new NotImplementedException();
        }

        public void Update(ControlUpdate obj)
        {
            throw new NotImplementedException();
        }


        #region PrivateMethods

        /// <summary>
        /// Tests the four names in turn with culture-invariant, case-insensitive equality and
        /// returns on the first match; the names are distinct, so at most one can match.
        /// </summary>
        private _360.Domain.ParametersModule.ParameterType ParseControlIdName(string controlIdName)
        {
            if (string.Equals(controlIdName, CACHE_COST_ACCOUNTS_CONTROL_UPDATE_NAME, StringComparison.InvariantCultureIgnoreCase))
            {
                return _360.Domain.ParametersModule.ParameterType.CacheAccountsControlID;
            }

            if (string.Equals(controlIdName, CACHE_PRINTER_DEVICES_CONTROL_UPDATE_NAME, StringComparison.InvariantCultureIgnoreCase))
            {
                return _360.Domain.ParametersModule.ParameterType.CachePrintersControlID;
            }

            if (string.Equals(controlIdName, CACHE_PRINTER_DEVICE_GROUPS_CONTROL_UPDATE_NAME, StringComparison.InvariantCultureIgnoreCase))
            {
                return _360.Domain.ParametersModule.ParameterType.CachePrinterCostGroupsControlID;
            }
            if (string.Equals(controlIdName, CACHE_POLICY_PARAMETERS_CONTROL_UPDATE_NAME, StringComparison.InvariantCultureIgnoreCase))
            {
                return _360.Domain.ParametersModule.ParameterType.CacheServerParametersControlID;
            }

            // Any name that is not recognised falls back to a type no parameter has (-1) instead
            // of throwing.
            return (_360.Domain.ParametersModule.ParameterType)(-1);
        }

        #endregion
    }
}
