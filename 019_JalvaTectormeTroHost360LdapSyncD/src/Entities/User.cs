/*
 * Models a directory user in a domain, optionally tied to an account, with a list of group
 * memberships. Setting Domain or Account copies that object's ID into DomainID or AccountID at the
 * time of assignment. AddGroupUserMembership is the checked way to grow the membership list. The
 * two comparison methods split equality into the scalar fields and the account identity, so each
 * can be checked on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class User
    {
        private DomainObject _domain;
        private Account _account;
        
        public int UserID { get; set; }
        /// <summary>
        /// Declared after UserID: the sync result files are read back in declaration order, and
        /// each membership copies its user's UserID when its User is set.
        /// </summary>
        public List<GroupUserMembership> GroupUserMemberships { get; set; }
        public string Logon { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Pin { get; set; }
        public string SecurePin { get; set; }
        public string PhysicalIdentifier { get; set; }
        public int? DomainID { get; set; }
        public DomainObject Domain
        {
            get { return _domain; }
            set
            {
                _domain = value;
                if (_domain == null)
                {
                    DomainID = null;
                    return;
                }
                DomainID = _domain.DomainObjectID;
            }
        }
        public int? AccountID { get; set; }
        public Account Account
        {
            get { return _account; }
            set
            {
                _account = value;
                if (_account == null)
                {
                    AccountID = null;
                    return;
                }
                AccountID = _account.AccountID;
            }
        }

        public User()
        {
            GroupUserMemberships = new List<GroupUserMembership>();
        }

        /// <summary>
        /// Needs the group's Domain and this user's Domain to be set, because both domain names are
        /// read. Domains are matched by name, ignoring case, not by ID. A group whose name matches
        /// the group of an existing membership, ignoring case, is skipped, so adding "Admins" and
        /// then "ADMINS" leaves one membership. The duplicate check also reads Group on every
        /// existing membership, so each one must have its Group set.
        /// </summary>
        public void AddGroupUserMembership(Group group)
        {
            if (group == null)
            {
                throw new ArgumentNullException();
            }
            if (!group.Domain.Name.Equals(Domain.Name,StringComparison.InvariantCultureIgnoreCase))
            {
                throw new ArgumentException("Cannot insert relation between user and group from different domains.");
            }
            if (!GroupUserMemberships.Exists(m => m.Group.Name.Equals(group.Name, StringComparison.InvariantCultureIgnoreCase)))
            {
                GroupUserMemberships.Add(new GroupUserMembership {Group = group, User = this});
            }
        }

        /// <summary>
        /// Compares the six scalar fields, ignoring case. Two nulls count as equal, and a null
        /// argument returns false. Domain, Account and the memberships are not compared.
        /// </summary>
        public bool BasicPropertiesAreEquals(User userToCompare)
        {
            return userToCompare != null && 
                string.Equals(Logon, userToCompare.Logon, StringComparison.InvariantCultureIgnoreCase) &&
                string.Equals(FullName, userToCompare.FullName, StringComparison.InvariantCultureIgnoreCase) &&
                string.Equals(Email, userToCompare.Email, StringComparison.InvariantCultureIgnoreCase) &&
                string.Equals(Pin, userToCompare.Pin, StringComparison.InvariantCultureIgnoreCase) &&
                string.Equals(SecurePin, userToCompare.SecurePin, StringComparison.InvariantCultureIgnoreCase) &&
                string.Equals(PhysicalIdentifier, userToCompare.PhysicalIdentifier, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// If both accounts are null the result is true, and if exactly one is null it is false.
        /// When both are set, Code decides whenever either side has a non-blank Code; otherwise
        /// DistinguishedName decides. For Codes "A1" and null the result is false, and the
        /// distinguished names are not checked. userToCompare itself must not be null.
        /// </summary>
        public bool UserAccountsAreEqual(User userToCompare)
        {
            var result = Account == null && userToCompare.Account == null;
            if (!result && Account != null && userToCompare.Account != null)
            {
                result = !string.IsNullOrWhiteSpace(Account.Code) || !string.IsNullOrWhiteSpace(userToCompare.Account.Code)
                    ? string.Equals(Account.Code, userToCompare.Account.Code, StringComparison.InvariantCultureIgnoreCase)
                    : string.Equals(Account.DistinguishedName, userToCompare.Account.DistinguishedName, StringComparison.InvariantCultureIgnoreCase);
            }
            return result;
        }
    }
}
