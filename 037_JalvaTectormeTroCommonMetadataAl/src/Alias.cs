/*
 * Holds one alias record that pairs a main account (domain, logon name and full name) with a slave
 * account (domain and logon name). The values sit in plain get/set properties with no validation.
 * ToString joins all five into one labeled line.
 */
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Common.Metadata.AliasesData
{
    public class Alias
    {
        #region "Fields"

        private string _mainDomainName;
        private string _mainLogonName;
        private string _mainFullName;
        private string _slaveDomainName;
        private string _slaveLogonName;

        #endregion

        public Alias() { }

        #region "Properties"

        public string MainDomainName
        {
            get { return _mainDomainName; }
            set { _mainDomainName = value; }
        }

        public string MainLogonName
        {
            get { return _mainLogonName; }
            set { _mainLogonName = value; }
        }

        public string MainFullName
        {
            get { return _mainFullName; }
            set { _mainFullName = value; }
        }

        public string SlaveDomainName
        {
            get { return _slaveDomainName; }
            set { _slaveDomainName = value; }
        }

        public string SlaveLogonName
        {
            get { return _slaveLogonName; }
            set { _slaveLogonName = value; }
        }

        #endregion

        /// <summary>
        /// Each value is written as "Name: value", and the five are joined with ", ", giving for
        /// example "MainDomainName: A, MainLogonName: b, MainFullName: , SlaveDomainName: C,
        /// SlaveLogonName: d". A null property prints as empty text.
        /// </summary>
        public override string ToString()
        {
            List<string> parts = new List<string>();

            const string FORMATTED_MESSAGE = "{0}: {1}";

            parts.Add(string.Format(FORMATTED_MESSAGE, "MainDomainName", MainDomainName));
            parts.Add(string.Format(FORMATTED_MESSAGE, "MainLogonName", MainLogonName));
            parts.Add(string.Format(FORMATTED_MESSAGE, "MainFullName", MainFullName));
            parts.Add(string.Format(FORMATTED_MESSAGE, "SlaveDomainName", SlaveDomainName));
            parts.Add(string.Format(FORMATTED_MESSAGE, "SlaveLogonName", SlaveLogonName));

            return string.Join(", ", parts);
        }

    }
}
