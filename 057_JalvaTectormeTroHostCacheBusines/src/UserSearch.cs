namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents UserSearch: the account that searches an integrated domain's
    /// directory, one per domain.
    /// </summary>
    public class UserSearch
    {
        /// <summary>
        /// Usersearchid property identification.
        /// </summary>
        public int UserSearchID { get; set; }

        /// <summary>
        /// Usersearchlogon property.
        /// </summary>
        public string UserSearchLogon { get; set; }

        /// <summary>
        /// Password of the account, encrypted.
        /// </summary>
        public string UserSearchPassWord { get; set; }

        /// <summary>
        /// Base DN of the searches.
        /// </summary>
        public string UserSearchBaseDN { get; set; }

        /// <summary>
        /// LDAP filter that finds a user by logon.
        /// </summary>
        public string UserSearchLoginFilter { get; set; }

        /// <summary>
        /// Domain searched.
        /// </summary>
        public Domain Domain { get; set; }

        public UserSearch()
            : base()
        {
        }
    }
}
