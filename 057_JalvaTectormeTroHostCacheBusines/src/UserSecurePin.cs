namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents UserSecurePin: the second PIN asked with a PIN or a card.
    /// </summary>
    public class UserSecurePin
    {
        /// <summary>
        /// Userid property identification.
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// Pinsecure property.
        /// </summary>
        public string PinSecure { get; set; }

        public UserSecurePin()
            : base()
        {
        }
    }
}
