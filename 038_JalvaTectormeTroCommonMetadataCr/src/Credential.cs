/*
 * Holds one imported user credential: a login of the form domain\name, plus name, email, PIN
 * codes, physical access value, password, and a physical access type with its expiry. The
 * DomainName and LogonName properties split the login at its first backslash.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.CredentialsImporter
{    
    public class Credential        
    {
        private string _userLogin;
        private string _userFullName;
        private string _userEmail;
        private string _codePin;
        private string _codePinSecurity;
        private string _physicalAccess;
        private string _password;

        private PhysicalAccessType _physicalAccessType;
        private DateTime _physicalAccessExpirationDate;

        public string DomainName
        {
            get
            {
                int index = _userLogin.IndexOf("\\", StringComparison.Ordinal);
                return index < 0 ? string.Empty : _userLogin.Substring(0, index);
            }
        }

        public string LogonName
        {
            get { return _userLogin.Substring(_userLogin.IndexOf("\\", StringComparison.OrdinalIgnoreCase) + 1); }
        }

        public string UserLogin
        {
            get { return _userLogin; }
            set { _userLogin = value; }
        }

        public string UserFullName
        {
            get { return _userFullName; }
            set { _userFullName = value;}
        }

        public string UserEmail
        {
            get { return _userEmail; }
            set { _userEmail = value; }
        }

        public string CodePin
        {
            get { return _codePin; }
            set { _codePin = value; }
        }

        public string CodePinSecurity
        {
            get { return _codePinSecurity; }
            set { _codePinSecurity = value; }
        }

        public string PhysicalAccess
        {
            get { return _physicalAccess; }
            set { _physicalAccess = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value;}
        }

        public PhysicalAccessType PhysicalAccessType
        {
            get { return _physicalAccessType; }
            set { _physicalAccessType = value; }
        }

        public DateTime PhysicalAccessExpirationDate
        {
            get { return _physicalAccessExpirationDate; }
            set { _physicalAccessExpirationDate = value; }
        }

        /// <summary>
        /// The defaults mark the credential as Permanent and set the expiry to the construction
        /// time. The string fields start empty rather than null, so ToString and the login
        /// splitters work on a fresh instance; an empty login gives an empty domain and logon name.
        /// </summary>
        public Credential()
        {
            _userLogin = string.Empty;
            _userFullName = string.Empty;
            _userEmail = string.Empty;
            _codePin = string.Empty;
            _codePinSecurity = string.Empty;
            _physicalAccess = string.Empty;
            _physicalAccessType = PhysicalAccessType.Permanent;
            _physicalAccessExpirationDate = DateTime.Now;
            _password = "";
        }

        /// <summary>
        /// Produces one line of "Label: value" pairs joined by ", ". The labels are fixed text and
        /// some differ from the property names; for example, CodePin appears as "PinCode". The type
        /// and date use their default ToString forms.
        /// </summary>
        public override string ToString()
        {
            const string format = "{0}: {1}";

            var properties = new List<string>
                                 {
                                     String.Format(format, "UserLogin", UserLogin),
                                     String.Format(format, "FullName", UserFullName),
                                     String.Format(format, "PinCode", CodePin),
                                     String.Format(format, "SecurePinCode", CodePinSecurity),
                                     String.Format(format, "PhysicalAccess", PhysicalAccess),
                                     String.Format(format, "Type", PhysicalAccessType),
                                     String.Format(format, "ExpirationDate", PhysicalAccessExpirationDate),
                                     String.Format(format, "Password", Password)
                                 };

            return String.Join(", ", properties);
        }
    }
}
