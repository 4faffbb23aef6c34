using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.Manager
{
    /// <summary>
    /// The domains integrated at this host and the accounts that search them, as kept in the host
    /// setting IntegratedDomains (JSON), so they survive a cleaning of the cache.
    /// </summary>
    public class IntegratedDomains
    {
        public List<Domain> Domains { get; set; }
        public List<UserSearch> UserSearches { get; set; }

        public IntegratedDomains()
        {
            Domains = new List<Domain>();
            UserSearches = new List<UserSearch>();
        }
    }
}
