/*
 * Holds a user's password, PIN codes and list of physical identifiers. IsEqual compares the
 * password case-sensitively and both PINs ignoring case, and compares the identifier lists only
 * when asked. CopyTo copies the three strings into another existing credential and leaves its
 * identifiers alone.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule
{
    public class UserCredential
    {
        public String Password { get; set; }
        public String PinCode { get; set; }
        public String SecurePinCode { get; set; }

        public List<PhysicalIdentifier> PhysicalIdentifiers { get; set; }

        public UserCredential()
        {
            PhysicalIdentifiers = new List<PhysicalIdentifier>();
        }

        /// <summary>
        /// comparePhysicalIdentifiers defaults to false, so callers such as User.IsEqual ignore
        /// identifiers.
        /// </summary>
        public bool IsEqual(UserCredential userCredentialToCompare, bool comparePhysicalIdentifiers = false)
        {
            if (userCredentialToCompare == null)
            {
                return false;
            }

            return String.Equals(Password, userCredentialToCompare.Password, StringComparison.InvariantCulture)          && 
                   String.Equals(PinCode, userCredentialToCompare.PinCode, StringComparison.InvariantCultureIgnoreCase) && 
                   String.Equals(SecurePinCode, userCredentialToCompare.SecurePinCode, StringComparison.InvariantCultureIgnoreCase)
                   && (!comparePhysicalIdentifiers || PhysicalIdentifiersAreEqual(userCredentialToCompare.PhysicalIdentifiers));

        }

        /// <summary>
        /// Both null is equal; exactly one null or differing counts is unequal. Otherwise every
        /// local identifier needs some entry in the other list that PhysicalIdentifier.IsEqual
        /// accepts. For example, local code abc matches incoming ABC when the Unsynced flags agree.
        /// </summary>
        private bool PhysicalIdentifiersAreEqual(List<PhysicalIdentifier> physicalIdentifiersToCompare)
        {
            if (PhysicalIdentifiers == null && physicalIdentifiersToCompare == null)
            {
                return true;
            }

            if ((PhysicalIdentifiers == null && physicalIdentifiersToCompare != null) ||
                (PhysicalIdentifiers != null && physicalIdentifiersToCompare == null || PhysicalIdentifiers.Count != physicalIdentifiersToCompare.Count))
            {
                return false;
            }

            foreach (var physicalIdentifier in PhysicalIdentifiers)
            {
                if (!physicalIdentifiersToCompare.Exists(p => p.IsEqual(physicalIdentifier)))
                    return false;
            }

            return true;
        }

        public void CopyTo(UserCredential userCredentialToCopy)
        { 
            if (userCredentialToCopy == null)
            {
                throw new ArgumentNullException();
            }
            // Reference check that rejects copying a credential onto itself.
            if (userCredentialToCopy.Equals(this))
            {
                throw new ArgumentException("Copy target cannot be equal to origin.");
            }
            // PhysicalIdentifiers are not copied; the target keeps its own list.
            userCredentialToCopy.Password = Password;
            userCredentialToCopy.PinCode = PinCode;
            userCredentialToCopy.SecurePinCode = SecurePinCode;
        }
    }
}
