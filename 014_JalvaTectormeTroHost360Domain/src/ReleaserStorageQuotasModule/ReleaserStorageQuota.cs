/*
 * Holds an on/off flag and a long limit value. IsEqual compares the two field by field, and CopyTo
 * writes them into another existing instance.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.ReleaserStorageQuotasModule
{
    public class ReleaserStorageQuota
    {
        public bool Enabled { get; set; }
        public long Value { get; set; }

        public bool IsEqual(ReleaserStorageQuota releaserStorageQuotaToCompare)
        {
            if (releaserStorageQuotaToCompare == null)
            {
                return false;
            }
            return Enabled == releaserStorageQuotaToCompare.Enabled &&
                   Value   == releaserStorageQuotaToCompare.Value;
        }

        public void CopyTo(ReleaserStorageQuota releaserStorageQuotaToCopy)
        {
            if (releaserStorageQuotaToCopy == null)
            {
                throw new ArgumentNullException();
            }
            // The class does not override Equals, so this is a reference check that rejects
            // copying an instance onto itself.
            if (releaserStorageQuotaToCopy.Equals(this))
            {
                throw new ArgumentException("Copy target cannot be equal to origin.");
            }

            releaserStorageQuotaToCopy.Enabled = Enabled;
            releaserStorageQuotaToCopy.Value = Value;
        }
    }
}
