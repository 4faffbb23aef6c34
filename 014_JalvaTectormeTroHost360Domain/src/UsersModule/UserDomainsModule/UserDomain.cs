/*
 * A user domain with its name and its system and default flags. IsEqual compares PrimaryKeyDC, the
 * name ignoring case and both flags, and CopyTo copies those same fields into another existing
 * domain.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule
{
    public class UserDomain
    {
        public int PrimaryKeyDC { get; set; }
        public int UserDomainID { get; set; }
        public string Name { get; set; }
        public bool IsSystemDomain { get; set; }
        public bool IsDefault { get; set; }

        public bool IsEqual(UserDomain userDomainToCompare)
        {
            if (userDomainToCompare == null)
            {
                return false;
            }

            // UserDomainID is not compared, so two records with different IDs but the same data
            // are equal.
            return PrimaryKeyDC       == userDomainToCompare.PrimaryKeyDC                                     &&
                   String.Equals(Name, userDomainToCompare.Name, StringComparison.InvariantCultureIgnoreCase)  &&
                   IsSystemDomain     == userDomainToCompare.IsSystemDomain                                   &&
                   IsDefault          == userDomainToCompare.IsDefault;
        }

        public void CopyTo(UserDomain userDomainToCopy)
        {
            if (userDomainToCopy == null)
            {
                throw new ArgumentNullException();
            }
            // Reference check that rejects copying a domain onto itself; UserDomainID is not
            // copied.
            if (userDomainToCopy.Equals(this))
            {
                throw new ArgumentException("Copy target cannot be equal to origin.");
            }
            userDomainToCopy.Name = Name;
            userDomainToCopy.IsSystemDomain = IsSystemDomain;
            userDomainToCopy.PrimaryKeyDC = PrimaryKeyDC;
            userDomainToCopy.IsDefault = IsDefault;
        }
    }
}
