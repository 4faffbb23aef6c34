/*
 * One balance record for a user identified by integer user ID, holding a corporative flag, mono
 * and color page counts and a decimal value. UnsyncBalancesValues has the same balance fields but
 * names the user by domain and logon name strings instead of an ID.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents SyncBalancesValues
    /// </summary>
    public class SyncBalancesValues
    {

        #region    Class Variables

        private int _syncBalancesValuesId;
        /// <summary>
        /// The user is referenced by numeric ID only, not by a user object.
        /// </summary>
        private int _userId;
        /// <summary>
        /// Starts false, so an unset record counts as not corporative.
        /// </summary>
        private bool _isCorporative;
        private int _pagesMono;
        private int _pagesColor;
        /// <summary>
        /// Value and page counts are independent fields; nothing here derives one from the others.
        /// </summary>
        private decimal _value;
        #endregion

        #region    Public Properties

        /// <summary>
        /// SyncbalancesvaluesID property identification.
        /// </summary>
        public int SyncBalancesValuesID
        {
            get { return _syncBalancesValuesId; }
            set { _syncBalancesValuesId = value; }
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
        /// Iscorporative property.
        /// </summary>
        public bool IsCorporative
        {
            get { return _isCorporative; }
            set { _isCorporative = value; }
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
        /// Pagescolor property.
        /// </summary>
        public int PagesColor
        {
            get { return _pagesColor; }
            set { _pagesColor = value; }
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

        /// <summary>
        /// Empty constructor; every field keeps its default of zero or false.
        /// </summary>
        public SyncBalancesValues()
            : base()
        {
        }

        #endregion

    }
}
