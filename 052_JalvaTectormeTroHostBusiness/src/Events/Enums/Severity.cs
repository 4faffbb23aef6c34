namespace JalvaTec.tormeTro.Host.Business.Events.Enums
{
    /// <summary>
    /// 2 is not defined, so Critical is 3 and Warning is 4; a cast from 2 gives an unnamed value.
    /// </summary>
    public enum Severity
    {
        Other      = 1,

        /// <summary>
        /// Critical - operator must take immediate action
        /// </summary>
        Critical    = 3,

        /// <summary>
        /// Warning - operator must take action now or in the near future
        /// </summary>
        Warning     = 4,

        /// <summary>
        /// evPrtAlertSeverity : Warning with binaryChangedEvent Trap
        /// </summary>
        WarningBinaryChangedEvent = 5
    }
}
