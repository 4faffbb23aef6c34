/*
 * Wraps a User object under an integer ID of its own.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Business;


namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents UserDomainGroup
    /// </summary>
    public class UserDomainGroup
    {

        #region    Class Variables

        private int _userDomainGroupID;
        /// <summary>
        /// User linked to this entry; the class does not check it.
        /// </summary>
        private User _user;
        
        #endregion

        #region    Public Properties

        /// <summary>
        /// UserDomainGroupId property identification.
        /// </summary>
        public int UserDomainGroupID
        {
            get { return _userDomainGroupID; }
            set { _userDomainGroupID = value; }
        }

        public User User
        {
            get { return _user; }
            set { _user = value; }
        }

        #endregion

    }
}
