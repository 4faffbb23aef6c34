/*
 * Converts a _360 Parameter into the legacy ControlUpdate, the reverse half of the mapping in
 * ControlUpdateRepositoryFacade. The ParameterType supplies the control name through a switch over
 * the same four constants, and the parameter's text value supplies the numeric fields.
 */
using _360ParameterType = JalvaTec.tormeTro.Host._360.Domain.ParametersModule.ParameterType;
using _360Parameter = JalvaTec.tormeTro.Host._360.Domain.ParametersModule.Parameter;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.ControlUpdateModule
{
    public static class ParametersExtensions
    {
        private const string CACHE_COST_ACCOUNTS_CONTROL_UPDATE_NAME = "CacheCostAccounts";
        private const string CACHE_PRINTER_DEVICE_GROUPS_CONTROL_UPDATE_NAME = "CachePrintersDevicesGroups";
        private const string CACHE_PRINTER_DEVICES_CONTROL_UPDATE_NAME = "CachePrintersDevices";
        private const string CACHE_POLICY_PARAMETERS_CONTROL_UPDATE_NAME = "CachePoliciesParameters";
        
        public static ControlUpdate AsLegacyControlUpdate(this _360Parameter parameterToParse, _360ParameterType parameterType)
        {
            int parsedInt;
            // The TryParse result is not checked, so a null, empty or non-integer value leaves
            // parsedInt at 0: "42" gives 42, but "abc" gives 0.
            int.TryParse(parameterToParse.ParameterValue, out parsedInt);
            // The same parsed number fills both ControlUpdateId and Value.
            var legacyControlUpdate = new ControlUpdate()
            {
                ControlIdName = ParseParameterName(parameterType),
                ControlUpdateId = parsedInt,
                Value = parsedInt
            };
            return legacyControlUpdate;
        }

        private static string ParseParameterName(_360ParameterType parameterType)
        {
            switch (parameterType)
            {
                case _360ParameterType.CacheAccountsControlID:
                    return CACHE_COST_ACCOUNTS_CONTROL_UPDATE_NAME;
                case _360ParameterType.CachePrintersControlID:
                    return CACHE_PRINTER_DEVICES_CONTROL_UPDATE_NAME;
                case _360ParameterType.CachePrinterCostGroupsControlID:
                    return CACHE_PRINTER_DEVICE_GROUPS_CONTROL_UPDATE_NAME;
                case _360ParameterType.CacheServerParametersControlID:
                    return CACHE_POLICY_PARAMETERS_CONTROL_UPDATE_NAME;
                // Any other type, including the -1 fallback the facade produces, maps to an empty
                // name.
                default:
                    return string.Empty;
            }
        }
    }
}
