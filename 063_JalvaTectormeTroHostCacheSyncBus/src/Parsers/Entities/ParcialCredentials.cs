/*
 * Has the same members as Credentials plus a second UsersCredentials list, RemovedUsers, so one
 * payload can carry both kinds of entries.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
    public class ParcialCredentials
    {
        public bool AllowedMultiPhysicalAccess { get; set; }

        public List<UsersCredentials> UsersCredentialses { get; set; }

        public List<UsersCredentials> RemovedUsers { get; set; }

        public List<Domains> Domains { get; set; }
    }
}
