namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// A name/value pair whose text form joins the two with a colon, for example "Port:9100".
    /// </summary>
    public class AgentCustomParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>string that represents this object</returns>
        public override string ToString()
        {
            // A null Name or Value is concatenated as an empty string, so this does not throw.
            return Name + ":" + Value;
        }
    }
}
