/*
 * A named group of users in a domain. The Domain setter copies the domain's UserDomainID into
 * DomainID, or 0 for null, and the constructor starts Members as an empty list.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule
{
    public class UserGroup
    {
        private UserDomain _domain;

        public int UserGroupID { get; set; }
        /// <summary>
        /// Writing DomainID directly does not change Domain.
        /// </summary>
        public int DomainID { get; set; }
        public UserDomain Domain
        {
            get => _domain;
            set
            {
                _domain = value;
                if (_domain == null)
                {
                    DomainID = 0;
                    return;
                }
                DomainID = _domain.UserDomainID;
            }
        }
        public int PrimaryKeyDC { get; set; }
        public string Name { get; set; }
        public List<User> Members { get; set; }

        public UserGroup()
        {
            Members = new List<User>();
        }
    }
}
