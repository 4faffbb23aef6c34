namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents UserLocalPass: the password of a user of the local domain.
    /// </summary>
    public class UserLocalPass
    {
        /// <summary>
        /// Userid property identification.
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// Userpassword property.
        /// </summary>
        public string UserPassword { get; set; }

        public UserLocalPass()
            : base()
        {
        }
    }
}
