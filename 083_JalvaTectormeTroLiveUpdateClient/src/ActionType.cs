namespace JalvaTec.tormeTro.LiveUpdate.Client.Business
{
    /// <summary>
    /// What happened to an update request of a machine (kept in its <see cref="UpdateResult"/>
    /// records and sent to the server as actionTypeID).
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// Nothing done yet.
        /// </summary>
        NoAction = 0,

        /// <summary>
        /// A newer package was offered to the machine.
        /// </summary>
        Requested = 1,

        /// <summary>
        /// The machine asked and no newer package was there.
        /// </summary>
        NoUpdateAvailable = 2,

        /// <summary>
        /// The machine installed the package.
        /// </summary>
        Updated = 3,

        /// <summary>
        /// The machine failed to install the package.
        /// </summary>
        NotUpdated = 4
    }
}
