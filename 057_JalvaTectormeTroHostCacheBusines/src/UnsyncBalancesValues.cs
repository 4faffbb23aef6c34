/*
 * One balance record that identifies its user by domain and logon name strings rather than by a
 * numeric user ID, carrying a corporative flag, mono and color page counts and a decimal value.
 * Apart from that identity, its fields match SyncBalancesValues.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents UnsyncBalancesValues
    /// </summary>
    public class UnsyncBalancesValues
    {

        #region    Class Variables

        private int _unsyncBalancesValuesId;
        /// <summary>
        /// Domain is a plain string here, not the Domain class from this namespace; inside this
        /// class the simple name Domain resolves to this property rather than to that type.
        /// </summary>
        private string _domain;
        /// <summary>
        /// Logon name stored as given with no normalization, so comparisons against it depend on
        /// the caller's case handling.
        /// </summary>
        private string _logonName;
        private bool _isCorporative;
        private int _pagesMono;
        private int _pagesColor;
        private decimal _value;
        #endregion

        #region    Public Properties

        /// <summary>
        /// UnsyncbalancesvaluesID property identification.
        /// </summary>
        public int UnsyncBalancesValuesID
        {
            get { return _unsyncBalancesValuesId; }
            set { _unsyncBalancesValuesId = value; }
        }

        /// <summary>
        /// Domain property.
        /// </summary>
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        /// <summary>
        /// Logonname property.
        /// </summary>
        public string LogonName
        {
            get { return _logonName; }
            set { _logonName = value; }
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
        /// Empty constructor; both strings start null, and the numbers and flag start at zero and
        /// false.
        /// </summary>
        public UnsyncBalancesValues()
            : base()
        {
        }

        #endregion

    }
}
