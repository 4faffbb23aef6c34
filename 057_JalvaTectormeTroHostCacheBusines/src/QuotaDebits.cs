/*
 * Records one quota debit: a 64-bit debit ID, the print device ID, a quota type, mono and color
 * page counts, a decimal value, the object the debit applies to and its date, plus a flag for
 * whether it is a sync debit. All fields are plain storage; no amount is computed from the page
 * counts here.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents QuotaDebits
    /// </summary>
    public class QuotaDebits
    {

        #region    Class Variables

        /// <summary>
        /// The long ID gives debits room past the int range used by most other IDs in these
        /// classes.
        /// </summary>
        private long _debitId;
        private int _printDeviceId;
        private int _quotaType;
        /// <summary>
        /// Starts false, so a new debit is not a sync debit unless set.
        /// </summary>
        private bool _isSyncQuotaDebit;
        private int _pagesColor;
        private int _pagesMono;
        private int _objectId;
        /// <summary>
        /// DateTime defaults to DateTime.MinValue, so an unset debit date reads as that value
        /// rather than as missing.
        /// </summary>
        private DateTime _debitDate;
        /// <summary>
        /// Value and page counts are stored separately, so the value is not derived from them here.
        /// </summary>
        private decimal _value;
        #endregion

        #region    Public Properties

        /// <summary>
        /// DebitID property identification.
        /// </summary>
        public long DebitID
        {
            get { return _debitId; }
            set { _debitId = value; }
        }

        /// <summary>
        /// Printdeviceid property.
        /// </summary>
        public int PrintDeviceId
        {
            get { return _printDeviceId; }
            set { _printDeviceId = value; }
        }

        /// <summary>
        /// Quotatype property.
        /// </summary>
        public int QuotaType
        {
            get { return _quotaType; }
            set { _quotaType = value; }
        }

        /// <summary>
        /// Issyncquotadebit property.
        /// </summary>
        public bool IsSyncQuotaDebit
        {
            get { return _isSyncQuotaDebit; }
            set { _isSyncQuotaDebit = value; }
        }

        /// <summary>
        /// Pagescolor property.
        /// </summary>
        public int PagesColor
        {
            get { return _pagesColor; }
            set { _pagesColor = value; }
        }

        /// <summary>
        /// Pagesmono property.
        /// </summary>
        public int PagesMono
        {
            get { return _pagesMono; }
            set { _pagesMono = value; }
        }

        /// <summary>
        /// Objectid property.
        /// </summary>
        public int ObjectID
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        /// <summary>
        /// Debitdate property.
        /// </summary>
        public DateTime DebitDate
        {
            get { return _debitDate; }
            set { _debitDate = value; }
        }

        /// <summary>
        /// Value property.
        /// </summary>
        public decimal Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion

        #region Constructors

        public QuotaDebits()
            : base()
        {
        }

        #endregion

    }
}
