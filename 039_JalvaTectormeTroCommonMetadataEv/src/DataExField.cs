/*
 * Holds one extra name/value pair attached to an event item. LogsManager.Process builds a list of
 * these from each event's DataEx entries.
 */
namespace JalvaTec.tormeTro.Common.Metadata.EventLogs2
{
    public class DataExField
    {
        private string _name;           //Texto  Tamanho máxomo: 50 caracteres
        private string _value;          //Texto. Tamanho máxomo: 150 caracteres

        /// <summary>
        /// Both strings start empty rather than null, so a default instance can be read without
        /// null checks.
        /// </summary>
        public DataExField()
        {
            _name = string.Empty;
            _value = string.Empty;
        }

        public DataExField(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

}
