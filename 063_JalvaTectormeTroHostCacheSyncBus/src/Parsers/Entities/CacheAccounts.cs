/*
 * Holds current users, users to remove and a single ReleaseStorageQuota, a property-based
 * counterpart to the field-based UserList.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
    public class CacheAccounts
    {
        public List<User> Users { get; set; }
        public List<User> RemovedUsers { get; set; }
        public ReleaseStorageQuota ReleaseStorageQuota { get; set; }
    }
}
