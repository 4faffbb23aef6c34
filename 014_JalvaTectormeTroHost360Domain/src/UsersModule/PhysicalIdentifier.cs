/*
 * A physical credential code owned by a user. The Owner setter copies the owner's UserID into
 * OwnerID, or 0 for null.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule
{
    public class PhysicalIdentifier
    {
        private User _owner;

        public int PhysicalIdentifierID { get; set; }
        public string Code { get; set; }
        public int OwnerID { get; set; }
        public bool Unsynced { get; set; }
        public User Owner
        {
            get => _owner;
            set
            {
                _owner = value;
                if (_owner == null)
                {
                    OwnerID = 0;
                    return;
                }
                OwnerID = _owner.UserID;
            }
        }

        /// <summary>
        /// Compares only Code, ignoring case under the current culture, and the Unsynced flag. IDs
        /// and the owner are ignored, so the same code on two users counts as equal.
        /// </summary>
        public bool IsEqual(PhysicalIdentifier physicalIdentifierToCompare)
        {
            if (physicalIdentifierToCompare == null)
            {
                return false;
            }

            return String.Equals(Code, physicalIdentifierToCompare.Code, StringComparison.CurrentCultureIgnoreCase) &&
                   Unsynced == physicalIdentifierToCompare.Unsynced;
        }
    }
}
