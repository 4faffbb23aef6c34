/*
 * Holds one account's local ID, primary key DC, name and code, plus who may select it. IsEqual
 * compares accounts by content, and CopyTo writes the synced fields onto another instance.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;

namespace JalvaTec.tormeTro.Host._360.Domain.AccountsModule
{
    public class Account
    {
        public int AccountID { get; set; }
        public int PrimaryKeyDC { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }

        public AccountSelectionType SelectionType { get; set; }
        public List<User> SelectionAllowedUsers { get; set; }


        /// <summary>
        /// Starts with an empty allowed-users list so callers can add to it without a null check.
        /// </summary>
        public Account()
        {
            SelectionAllowedUsers = new List<User>();
        }

        /// <summary>
        /// AccountID and the selection settings are ignored. Names and codes compare
        /// case-insensitively, so "ACME" matches "acme", and two null names also match.
        /// </summary>
        public bool IsEqual(Account accountToCompare)
        {
            if (accountToCompare == null)
                return false;

            return PrimaryKeyDC == accountToCompare.PrimaryKeyDC &&
                   String.Equals(Name, accountToCompare.Name, StringComparison.InvariantCultureIgnoreCase) &&
                   String.Equals(Code, accountToCompare.Code, StringComparison.InvariantCultureIgnoreCase);
        }

        public void CopyTo(Account accountToCopy)
        {
            if (accountToCopy == null)
            {
                throw new ArgumentNullException();
            }
            // Equals is not overridden in this class, so this refuses only the very same instance
            // as target.
            if (accountToCopy.Equals(this))
            {
                throw new ArgumentException("Copy target cannot be equal to origin.");
            }

            // Only name, code and primary key DC are copied; the target keeps its own AccountID,
            // selection type and allowed users.
            accountToCopy.Name = Name;
            accountToCopy.Code = Code;
            accountToCopy.PrimaryKeyDC = PrimaryKeyDC;
        }


    }
}
