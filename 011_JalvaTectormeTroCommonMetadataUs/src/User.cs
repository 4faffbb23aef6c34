/*
 * Describes one synchronized user: logon, e-mail, full name, PIN values and a physical identifier,
 * plus the account, groups and domain it belongs to, each written under a short JSON name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Common.Metadata.UsersSync
{
    public class User
    {
        private string _logon;
        private string _email;
        private string _fullName;
        private string _pinCode;
        private string _securePinCode;
        private string _physicalIdentifier;
        private Account _account;
        private List<Group> _groupsList;
        private Domain _domain;

        /// <summary>
        /// Despite its JSON name, this holds a single Account, not a list.
        /// </summary>
        [JsonProperty("accList")]
        public Account Account { get { return _account; } set { _account = value; } }
        [JsonProperty("gList")]
        public List<Group> GroupsList { get { return _groupsList; } set { _groupsList = value; } }
        [JsonProperty("domain")]
        public Domain Domain { get { return _domain; } set { _domain = value; } }
        [JsonProperty("pin")]
        public string PinCode { get { return _pinCode; } set { _pinCode = value; } }
        [JsonProperty("secPin")]
        public string SecurePinCode { get { return _securePinCode; } set { _securePinCode = value; } }
        [JsonProperty("physicalID")]
        public string PhysicalIdentifier { get { return _physicalIdentifier; } set { _physicalIdentifier = value; } }
        [JsonProperty("lgn")]
        public string Logon { get { return _logon; } set { _logon = value; } }
        [JsonProperty("mail")]
        public string Email { get { return _email; } set { _email = value; } }
        [JsonProperty("fullName")]
        public string FullName { get { return _fullName; } set { _fullName = value; } }

        /// <summary>
        /// Logon starts empty and the other strings start null, while domain, group list and
        /// account get fresh empty objects, so a new user can be filled in without null checks.
        /// </summary>
        public User()
        {
            _logon = string.Empty;
            _email = null;
            _fullName = null;
            _pinCode = null;
            _securePinCode = null;
            _physicalIdentifier = null;
            _domain = new Domain();
            _groupsList = new List<Group>();
            _account = new Account();
        }
    }
}
