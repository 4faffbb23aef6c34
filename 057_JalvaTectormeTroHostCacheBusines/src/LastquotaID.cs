/*
 * Holds a 64-bit sequence number and an enable flag; the long type gives the counter room beyond
 * the int range used by the other IDs in these classes.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents LastquotaID
    /// </summary>
    public class LastQuotaId
    {

        #region    Class Variables

        /// <summary>
        /// Starts at zero and the flag at false; nothing here increments it, so callers advance and
        /// store the value themselves.
        /// </summary>
        private long _sequencialId;
        private bool _enable;
        #endregion

        #region    Public Properties

        /// <summary>
        /// Sequencialid property identification.
        /// </summary>
        public long SequencialID
        {
            get { return _sequencialId; }
            set { _sequencialId = value; }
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
