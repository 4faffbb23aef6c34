namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents UserPhysicalAccess: a card (raw data code) of a user.
    /// </summary>
    public class UserPhysicalAccess
    {
        /// <summary>
        /// UserPhysicalAccessID property identification.
        /// </summary>
        public int UsersPhysicalAccessID { get; set; }

        /// <summary>
        /// Data read from the card.
        /// </summary>
        public string RawDataCode { get; set; }

        /// <summary>
        /// Owner of the card.
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// Readertypeid property.
        /// </summary>
        public int ReaderTypeID { get; set; }

        /// <summary>
        /// True for a card enrolled at a printer and not yet sent to the server.
        /// </summary>
        public bool UnSyncCard { get; set; }

        public UserPhysicalAccess()
            : base()
        {
        }
    }
}
