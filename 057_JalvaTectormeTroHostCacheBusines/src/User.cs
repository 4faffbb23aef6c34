using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents User: a cached account with its domain, PIN, cost account and the
    /// main users it is an alias of.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Userid property identification (the account id given by the server).
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// Logonname property.
        /// </summary>
        public string LogonName { get; set; }

        /// <summary>
        /// Fullname property.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Email property.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Address the notices go to when the e-mail is replaced by the host's default address.
        /// </summary>
        public string OwnEmail { get; set; }

        /// <summary>
        /// Pin property (the PinID column).
        /// </summary>
        public string Pin { get; set; }

        /// <summary>
        /// Cost account of the user; -1 when the user has none.
        /// </summary>
        public int AccountID { get; set; }

        /// <summary>
        /// Hasaliases property.
        /// </summary>
        public bool HasAliases { get; set; }

        /// <summary>
        /// Unlimitedquota property.
        /// </summary>
        public bool UnlimitedQuota { get; set; }

        /// <summary>
        /// Domain of the user.
        /// </summary>
        public Domain Domain { get; set; }

        /// <summary>
        /// Storage quota of the releaser for this user; null when none was read.
        /// </summary>
        public ReleaseStorageQuota ReleaseStorageQuota { get; set; }

        /// <summary>
        /// The main users this user is an alias of.
        /// </summary>
        public List<User> AliasesUsersList { get; set; }

        /// <summary>
        /// Ids of the domain groups of the user, as received from the server.
        /// </summary>
        public List<int> GroupsList { get; set; }

        public User()
            : base()
        {
        }
    }
}
