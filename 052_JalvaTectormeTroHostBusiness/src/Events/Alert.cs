namespace JalvaTec.tormeTro.Host.Business.Events
{
    /// <summary>
    /// One row of the device's Printer-MIB alert table (prtAlertTable), read before it becomes an
    /// Event. The codes are the MIB numbers (see Events.Enums).
    /// </summary>
    public class Alert
    {
        public Alert()
        {
            Description = string.Empty;
            DateRaised = TimeFormat.GetDateTimeNowToString();
        }

        public int Severity { get; set; }

        public int Training { get; set; }

        public int Unit { get; set; }

        public int Location { get; set; }

        public int DescriptionCode { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// When the alert was read, in the Events table's "yyyy/MM/dd HH:mm:ss" form.
        /// </summary>
        public string DateRaised { get; set; }
    }
}
