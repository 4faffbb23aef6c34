/*
 * Result type of UserJsonParser, holding the parsed users and the global ReleaseStorageQuota as
 * public fields.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
    public class UserList
    {
        public List<User> Users;
        public ReleaseStorageQuota ReleaseStorageQuota;
    }
}
