namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents UserAlias: the alias user (UserID) bound to its main user.
    /// </summary>
    public class UserAlias
    {
        /// <summary>
        /// Id of the alias user.
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// The main user the alias is bound to.
        /// </summary>
        public User UserMain { get; set; }

        public UserAlias()
            : base()
        {
        }
    }
}
