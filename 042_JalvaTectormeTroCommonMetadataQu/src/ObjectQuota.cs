/*
 * Defines the settings shared by every quota kind that QuoteManager reads and writes: flags for
 * unlimited, private and expiring quotas, an expiry date, and page counts. Users, groups and
 * accounts are subclasses that add their own identifying fields. A new instance starts with every
 * flag false, DateExpire at DateTime.MinValue and each page field at -1.
 */
using System;

namespace JalvaTec.tormeTro.Common.Metadata.QuotasData2 {
    public abstract class ObjectQuota
    {
        #region variables
        protected bool _isUnlimited;
        protected bool _isPrivateQuota;
        protected bool _isExpireQuota;
        protected DateTime _dateExpirate;
        protected double _pagesBoth;
        protected double _pagesMono;
        /// <summary>
        /// Unlike the other page fields, this one is an integer, so a fractional value cannot be
        /// stored here.
        /// </summary>
        protected Int32 _pagesColor;
        protected Double _pagesValue;
        #endregion
        #region properties
        public bool IsUnlimited {
            get { return _isUnlimited; }
            set { _isUnlimited = value; }
        }

        public bool IsPrivateQuota {
            get { return _isPrivateQuota; }
            set { _isPrivateQuota = value; }
        }

        public bool IsExpireQuota {
            get { return _isExpireQuota; }
            set { _isExpireQuota = value; }
        }

        public DateTime DateExpire {
            get { return _dateExpirate; }
            set { _dateExpirate = value; }
        }

        public double PagesBoth {
            get { return _pagesBoth; }
            set { _pagesBoth = value; }
        }

        public double PagesMono {
            get { return _pagesMono; }
            set { _pagesMono = value; }
        }

        public Int32 PagesColor {
            get { return _pagesColor; }
            set { _pagesColor = value; }
        }

        public double PagesValue {
            get { return _pagesValue; }
            set { _pagesValue = value; }
        }
        #endregion

        /// <summary>
        /// Protected, so only subclasses can create instances. The reading code in QuoteManager
        /// sets DateExpire only in some cases, so these values show through whenever the file
        /// leaves a field unread.
        /// </summary>
        protected ObjectQuota()
        {
            _dateExpirate = DateTime.MinValue;
            _isExpireQuota = false;
            _isPrivateQuota = false;
            _isUnlimited = false;
            // -1 is the value a quota keeps when nothing assigns a page count; Save writes it back
            // as "-1".
            _pagesBoth = -1;
            _pagesMono = -1;
            _pagesColor = -1;
            _pagesValue = -1;
        }
    }
}
