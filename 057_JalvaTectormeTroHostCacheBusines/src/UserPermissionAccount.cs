/*
 * Links a user, an account and a domain by their integer IDs under its own row ID; no object
 * references are held.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents UserPermissionAccount
    /// </summary>
    public class UserPermissionAccount
    {

        #region    Class Variables

        private int _usersPermissionAccountsId;
        private int _userId;
        private int _accountId;
        private int _domainId;

        #endregion

        #region    Public Properties

        /// <summary>
        /// All four IDs start at zero, and nothing here checks that the user, account or domain
        /// exists.
        /// </summary>
        public int DomainID
        {
            get { return _domainId; }
            set { _domainId = value; }
        }

        public int UsersPermissionAccountsID
        {
            get { return _usersPermissionAccountsId; }
            set { _usersPermissionAccountsId = value; }
        }

        public int UserID
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public int AccountID
        {
            get { return _accountId; }
            set { _accountId = value; }
        }

        #endregion
    }
}
