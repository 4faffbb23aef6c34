/*
 * Holds a policy message's text under an integer ID; Policy refers to one of these through its
 * PolicyMessage property.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PolicyMessage
    /// </summary>
    public class PolicyMessage
    {
        #region Properties

        private int _policyMessageID;
        /// <summary>
        /// Message text starts null until assigned, so readers should check it before formatting or
        /// displaying it.
        /// </summary>
        private string _messageText;
        #endregion

        #region Public Properties

        /// <summary>
        /// PolicyMessageID property identification.
        /// </summary>
        public int PolicyMessageID
        {
            get { return _policyMessageID; }
            set { _policyMessageID = value; }
        }

        /// <summary>
        /// MessageText property.
        /// </summary>
        public string MessageText
        {
            get { return _messageText; }
            set { _messageText = value; }
        }
        #endregion
    }
}
