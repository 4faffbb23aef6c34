/*
 * Models a user with identity fields, a domain, an optional account, credentials, a releaser
 * storage quota and a list of selectable accounts. The Domain and Account setters keep DomainID
 * and AccountID in step with the assigned objects. CopyTo writes identity fields into an existing
 * user and copies nested objects into the target's own nested instances. IsEqual compares identity
 * fields case-insensitively and nested objects through their own IsEqual, treating two null parts
 * as equal.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.ReleaserStorageQuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule
{
    public class User
    {
        private UserDomain _domain;
        private Account _account;

        public int UserID { get; set; }
        public int PrimaryKeyDC { get; set; }
        public string LogonName { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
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
        public int? AccountID { get; set; }
        public Account Account
        {
            get => _account;
            set
            {
                _account = value;
                if (_account == null)
                {
                    // AccountID is nullable, so a null account clears it to null, whereas a null
                    // Domain sets DomainID to 0.
                    AccountID = null;
                    return;
                }
                AccountID = _account.AccountID;
            }
        }

        public UserCredential Credential { get; set; }

        public ReleaserStorageQuota ReleaserStorageQuota { get; set; }

        public List<Account> SelectableAccounts { get; set; }


        /// <summary>
        /// Starts with an empty credential, storage quota and account list so CopyTo and IsEqual
        /// find nested instances to work on.
        /// </summary>
        public User()
        {
            Credential = new UserCredential();
            ReleaserStorageQuota = new ReleaserStorageQuota();
            SelectableAccounts = new List<Account>();
        }

        /// <summary>
        /// Copies PrimaryKeyDC, the names, the email and the nested domain, credential and storage
        /// quota. UserID, Account, AccountID and SelectableAccounts are not copied.
        /// </summary>
        public void CopyTo(User userToCopy)
        {
            if (userToCopy == null)
            {
                throw new ArgumentNullException();
            }
            // Reference check that rejects copying a user onto itself.
            if (userToCopy.Equals(this))
            {
                throw new ArgumentException("Copy target cannot be equal to origin.");
            }
            userToCopy.PrimaryKeyDC = PrimaryKeyDC;
            userToCopy.LogonName = LogonName;
            userToCopy.FullName = FullName;
            userToCopy.Email = Email;

            // A null source part sets the target's part to null. A non-null part is copied into
            // the target's existing instance, which must be non-null (else ArgumentNullException)
            // and must not be the same object as the source's (else ArgumentException).
            if (Domain == null)
            {
                userToCopy.Domain = null;
            }
            else
            {
                // Writes into the target's current domain object without reassigning Domain, so
                // the target's DomainID is left as it was.
                Domain.CopyTo(userToCopy.Domain);
            }


            if (Credential == null)
            {
                userToCopy.Credential = null;
            }
            else
            {
                // UserCredential.CopyTo copies only the password and PIN fields; the target keeps
                // its own physical identifiers.
                Credential.CopyTo(userToCopy.Credential);
            }

            if (ReleaserStorageQuota == null)
            {
                userToCopy.ReleaserStorageQuota = null;
            }
            else
            {
                ReleaserStorageQuota.CopyTo(userToCopy.ReleaserStorageQuota);
            }


        }

        public bool IsEqual(User userToCompare)
        {
            if (userToCompare == null)
            {
                return false;
            }

            // UserID and SelectableAccounts take no part. Credentials are compared without
            // physical identifiers, because the optional flag is left false.
            return  PrimaryKeyDC             == userToCompare.PrimaryKeyDC              &&
                    String.Equals(LogonName, userToCompare.LogonName, StringComparison.InvariantCultureIgnoreCase)   &&
                    String.Equals(Email,     userToCompare.Email,     StringComparison.InvariantCultureIgnoreCase)   &&
                    String.Equals(FullName,  userToCompare.FullName,  StringComparison.InvariantCultureIgnoreCase)   &&
                    UserDomainsAreEqual(userToCompare.Domain)                                                        &&
                    UserAccountsAreEqual(userToCompare.Account)                                                      &&
                    CredentialsAreEqual(userToCompare.Credential)                                                    &&
                    ReleaserStorageQuotasAreEqual(userToCompare.ReleaserStorageQuota);
        }

        /// <summary>
        /// The four helpers share one pattern: both null is equal, only this side null is unequal,
        /// and otherwise the nested IsEqual decides.
        /// </summary>
        private bool ReleaserStorageQuotasAreEqual(ReleaserStorageQuota releaserStorageQuotaToCompare)
        {
            if (ReleaserStorageQuota == null && releaserStorageQuotaToCompare == null)
            {
                return true;
            }
            return ReleaserStorageQuota != null && ReleaserStorageQuota.IsEqual(releaserStorageQuotaToCompare);
        }

        private bool CredentialsAreEqual(UserCredential credentialToCompare)
        {
            if (Credential == null && credentialToCompare == null)
            {
                return true;
            }

            return Credential != null && Credential.IsEqual(credentialToCompare);
        }

        private bool UserDomainsAreEqual(UserDomain userDomainToCompare)
        {
            if (Domain == null && userDomainToCompare == null)
            {
                return true;
            }

            return Domain != null && Domain.IsEqual(userDomainToCompare);
        }

        private bool UserAccountsAreEqual(Account userAccountToCompare)
        {
            if (Account == null && userAccountToCompare == null)
            {
                return true;
            }

            return Account != null && Account.IsEqual(userAccountToCompare);
        }
    
    }
}
