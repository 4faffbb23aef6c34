/*
 * Holds one account's integer ID, name and code as a plain mutable object with no validation. The
 * constructor puts empty strings into name and code, so a new instance reads back "" for both
 * instead of null, while the ID starts at zero.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents Account
    /// </summary>
    public class Account
    {

        #region Properties

        private int _accountID;
        private string _name;
        private string _code;

        #endregion

        #region Public Properties

        /// <summary>
        /// Account ID property identification.
        /// </summary>
        public int AccountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }

        /// <summary>
        /// Name property. 
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Code property.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }


        #endregion

        #region Constructor


        /// <summary>
        /// Constructor.
        /// </summary>
        public Account()
            : base()
        {
            // Name and Code start as empty strings so callers can read or compare them without a
            // null check; the setters accept any value, so a later assignment can still store
            // null.
            _name = "";
            _code = "";
        }

        #endregion
       
    }
}
