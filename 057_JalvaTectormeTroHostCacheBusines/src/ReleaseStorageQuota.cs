/*
 * Holds a storage quota entry for one user: a row ID, the user ID, an allowed amount and an enable
 * flag.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents ReleaseStorageQuota
    /// </summary>
    public class ReleaseStorageQuota
    {

        #region    Class Variables

        private int _releaserStorageQuotaId;
        /// <summary>
        /// The allowed amount is a long, so it can exceed the int range; for example 3,000,000,000
        /// fits here but not in an int.
        /// </summary>
        private long _quotaAllowed;
        /// <summary>
        /// Starts false, so a new entry is disabled until set.
        /// </summary>
        private bool _enable;
        private int _userId;
        #endregion

        #region    Public Properties

        /// <summary>
        /// ReleaserstoragequotaID property identification.
        /// </summary>
        public int ReleaserStorageQuotaID
        {
            get { return _releaserStorageQuotaId; }
            set { _releaserStorageQuotaId = value; }
        }

        /// <summary>
        /// Userid property.
        /// </summary>
        public int UserID
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Quotaallowed property.
        /// </summary>
        public long QuotaAllowed
        {
            get { return _quotaAllowed; }
            set { _quotaAllowed = value; }
        }

        /// <summary>
        /// Enable property.
        /// </summary>
        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
        #endregion
    }
}
