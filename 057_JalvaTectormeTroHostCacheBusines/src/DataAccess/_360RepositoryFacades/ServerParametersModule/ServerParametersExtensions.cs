/*
 * Converts between the domain's ServerParameter and the cache layer's PolicyParameter, copying ID,
 * name and value field for field in either direction. A list helper applies the forward conversion
 * to a whole sequence.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.ServerParametersModule
{
    public static class ServerParametersExtensions
    {
        /// <summary>
        /// The three fields copy straight across, so converting to ServerParameter and back again
        /// gives the same ID, name and value.
        /// </summary>
        public static PolicyParameter AsPolicyParameter(this ServerParameter serverParameter)
        {
            return new PolicyParameter()
            {
                PolicyParameterID = serverParameter.ServerParameterID,
                PolicyParameterName = serverParameter.Name,
                PolicyParameterValue = serverParameter.Value
            };
        }

        /// <summary>
        /// This reverse mapping is used when a cache-layer parameter has to be written to the
        /// domain's server parameter store.
        /// </summary>
        public static ServerParameter AsServerParameter(this PolicyParameter policyParameter)
        {
            return new ServerParameter()
            {
                ServerParameterID = policyParameter.PolicyParameterID,
                Name = policyParameter.PolicyParameterName,
                Value = policyParameter.PolicyParameterValue
            };
        }

        /// <summary>
        /// The output keeps the input's order and holds one entry per parameter. An empty sequence
        /// gives an empty list.
        /// </summary>
        public static List<PolicyParameter> AsPolicyParameters(this IEnumerable<ServerParameter> serverParameters)
        {
            var policyParameters = new List<PolicyParameter>();
            foreach (var serverParameter in serverParameters)
            {
                policyParameters.Add(serverParameter.AsPolicyParameter());
            }

            return policyParameters;
        }        
    }
}
