namespace JalvaTec.tormeTro.Host.Business.Events
{
    /// <summary>
    /// A discard rule for device events: a text looked for in the event description, or, when the
    /// text is empty, the Printer-MIB alert code (RFCType) the event must have.
    /// </summary>
    public class EventRule
    {
        public EventRule()
        {
            RuleText = string.Empty;
        }

        public int RFCType { get; set; }

        public string RuleText { get; set; }
    }
}
