/*
 * Describes credentials for sync: the AllowedMultiPhysicalAccess flag, the UsersCredentials list
 * and the domains involved. Domains is declared here and reused by other entities, and it keeps
 * its ID as a string, unlike the int DomainID in AccountsList.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
    public class Credentials
    {
        public bool AllowedMultiPhysicalAccess { get; set; }

        public List<UsersCredentials> UsersCredentialses { get; set; }

        public List<Domains> Domains { get; set; }
    }

    public class Domains
    {
        public string DomainId { get; set; }
        public string DomainName { get; set; }
        public string AddressName { get; set; }
        public bool IsLocal { get; set; }
    }
}
