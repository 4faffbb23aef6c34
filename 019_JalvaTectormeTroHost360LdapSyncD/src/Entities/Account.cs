/*
 * Models an account that belongs to a domain and may have a parent account, and builds a
 * distinguished-name string from that chain. Setting Domain or ParentAccount also copies that
 * object's ID into DomainID or ParentAccountID, so the ID matches the object only as it was at
 * assignment. LoadDistinguishedName calls IsValid as a guard and returns quietly when it throws.
 */
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class Account
    {
        private Account _parentAccount;
        private DomainObject _domain;

        public int AccountID { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string DistinguishedName { get; set; }
        public int? DomainID { get; set; }

        public DomainObject Domain
        {
            get { return _domain; }
            set
            {
                _domain = value;
                if (_domain != null)
                {
                    DomainID = _domain.DomainObjectID;
                    return;
                }
                DomainID = null;
            }
        }
        public int? ParentAccountID { get; set; }
        public Account ParentAccount
        {
            get { return _parentAccount; }
            set
            {
                _parentAccount = value;
                if (_parentAccount == null)
                {
                    ParentAccountID = null;
                    return;
                }

                ParentAccountID = _parentAccount.AccountID;
            }
        }

        /// <summary>
        /// Builds the name from this account outward through each ParentAccount, then adds the
        /// domain. For Name "Sales", parent "Europe" and domain "corp" the result is
        /// "account=Sales,account=Europe,domain=corp". When the account is invalid,
        /// DistinguishedName keeps its previous value.
        /// </summary>
        public void LoadDistinguishedName()
        {
            try
            {
                IsValid();
            }
            catch
            {
                return;
            }
            var distinguishedName = new StringBuilder();
            distinguishedName.Append($"account={Name}");
            for (var domainID = ParentAccount; domainID != null; domainID = domainID.ParentAccount)
            {
                distinguishedName.Append($",account={domainID.Name}");
            }
            distinguishedName.Append($",domain={Domain.Name}");

            DistinguishedName = distinguishedName.ToString();
        }

        /// <summary>
        /// Throws an ArgumentException with no message when Name is blank, Domain is null or
        /// Domain.Name is blank; otherwise it returns and changes nothing.
        /// </summary>
        public void IsValid()
        {
            if (string.IsNullOrWhiteSpace(Name) ||
                Domain == null ||
                string.IsNullOrWhiteSpace(Domain.Name))
            {
                throw new ArgumentException();
            }
        }
    }
}
