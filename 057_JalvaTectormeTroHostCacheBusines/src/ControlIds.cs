using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// The last update id the cache holds for each data set of the server, as the server's
    /// GetChanges takes them (written by the sync services under the data set's name in
    /// ControlUpdate).
    /// </summary>
    public class ControlIds
    {
        /// <summary>
        /// Data sets in the order of GetChanges' answer (data set ids 1 to 20).
        /// </summary>
        private static readonly string[] ControlIdNames =
        {
            "CacheAccounts", "CacheDomains", "CacheCostAccounts", "CacheAccountsGroups", "CachePrintersDevices",
            "CachePrintersQueues", "CacheMachines", "CachePrintersDevicesGroups", "CachePrintersDevicesBillingRules",
            "CachePrintApplications", "CachePrintQualities", "CachePolicies", "CachePoliciesFeaturesParameters",
            "CachePoliciesMembers", "CachePoliciesMessages", "CachePoliciesBehaviorsParameters", "CachePoliciesParameters",
            "CacheAccountsAliases", "CachePrintersDevicesConsolidation", "CacheDriversQualities"
        };

        /// <summary>
        /// "id1;id2;...;id20;" with 0 for a data set never synchronized; all 0 when isForceSync,
        /// so the server reports every data set as changed.
        /// </summary>
        public string GetControlIdValues(bool isForceSync)
        {
            var repositorio = new RepositorioAdoControlUpdate();
            var values = new StringBuilder();
            foreach (string name in ControlIdNames)
            {
                ControlUpdate control = isForceSync ? null : repositorio.RetrieveByControlIdName(name);
                values.Append(control == null ? 0 : control.Value).Append(';');
            }
            return values.ToString();
        }
    }
}
