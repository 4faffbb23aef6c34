/*
 * Checks user identities and fills in the user details that the authentication steps report
 * afterwards. Authentications.Authenticate sends directory credentials to a remoting object and
 * returns its answer. IAuthentication.Create picks a concrete authenticator from the request's
 * authenticationType, and the caller then runs Process. The subclasses' Process methods use the
 * protected GetUser and GetCard lookups. When a lookup finds a user, LoadUserInformation copies
 * its details into the protected fields, and the read-only properties expose them. Lookup failures
 * and exceptions both come back as null, and the subclass records the outcome in _errorId and
 * _errorDescription.
 */
using System;
using JalvaTec.Core;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.ActivitiesEventLog;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyMapper.Mappers;
using JalvaTec.tormeTro.Host.Domain.AccessControlConfigurationModule;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects;
using RegistryRoot = JalvaTec.Core.Win32.RegistryRoot;
using Win32 = JalvaTec.Core.Win32;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    using JalvaTec.tormeTro.Host.Cache.Business;

    /// <summary>
    /// Static entry point for checking a user against the directory through the remoting service
    /// instead of the local cache.
    /// </summary>
    public class Authentications
    {
        /// <summary>
        /// The return value is ValidUser's result. Some of this method's parameters go to ValidUser
        /// in a different order: protocol comes before ldapsCheckCertificate and port.
        /// </summary>
        public static bool Authenticate(String domainName, String ipAddress, String logon, String password, int port, bool ldapsEnable, bool ldapsCheckCertificate, Host.Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols protocol, bool isSslOpenLDAP, String baseDn = "") 
        {
            // Activator.GetObject returns a proxy to the remoting endpoint. The remote call only
            // happens at ValidUser, so a service that isn't running surfaces there.
            var authenticator = (Authentication)Activator.GetObject(typeof(Authentication), "tcp://localhost:56661/UserAuthenticationRemoting");
            // The text "true" is the default when the registry value is missing, so the global
            // catalog is on unless it is configured off. Text that isn't a boolean makes
            // Convert.ToBoolean throw.
            var useGc = Convert.ToBoolean(Win32.Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "UseGC", "true").ToString());
            return authenticator.ValidUser(domainName, ipAddress, logon, password, true, useGc, protocol, ldapsCheckCertificate, port, isSslOpenLDAP, baseDn);
        }
    }

    /// <summary>
    /// Abstract base for one authentication attempt. An instance is created per request and Process
    /// is run once, after which its properties are read.
    /// </summary>
    public abstract class IAuthentication
    {
        /// <summary>
        /// The request being processed. Subclasses read the credential from its authenticationData.
        /// </summary>
        protected AccessUserAuthentication objAccessUserAuthentication;

        protected string _domainName;
        protected string _login;
        protected string _fullName;
        protected string _email;
        /// <summary>
        /// Stays 0 until a subclass records a failure code.
        /// </summary>
        protected int _errorId;
        protected string _errorDescription;
        protected string _ownEmail;
        protected string _requestDomainName;

        public abstract bool Process();

        /// <summary>
        /// Every string field starts as "", so the properties return "" rather than null before or
        /// without a successful lookup. The culture is initialised on every construction.
        /// </summary>
        public IAuthentication(AccessUserAuthentication _objAccessUserAuthentication)
        {
            objAccessUserAuthentication = _objAccessUserAuthentication;
            _domainName = "";
            _login = "";
            _fullName = "";
            _email = "";
            _ownEmail = "";
            _errorDescription = "";
            GlobalizationSettings.InitializeCulture();
        }

        /// <summary>
        /// Returns _requestDomainName when it holds non-whitespace text, and _domainName otherwise.
        /// </summary>
        public string RequestDomainName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_requestDomainName))
                    return _requestDomainName;

                return _domainName;
            }
        }

        public string DomainName
        {
            get { return _domainName; }
        }

        public string Login
        {
            get { return _login; }
        }

        public string FullName
        {
            get { return _fullName; }
        }

        public string Email
        {
            get { return _email; }
        }

        public string OwnEmail
        {
            get { return _ownEmail; }
        }

        public int ErrorId
        {
            get { return _errorId; }
        }

        public string ErrorDescription
        {
            get { return _errorDescription; }
        }

        /// <summary>
        /// The comparison ignores case and uses the current culture, so "pin" and "PIN" both give
        /// PinAuthentication. An unrecognised type returns null, which the caller must check. A
        /// null authenticationType throws NullReferenceException.
        /// </summary>
        public static IAuthentication Create(AccessUserAuthentication _objAccessUserAuthentication)
        {
            if (_objAccessUserAuthentication.authenticationType.Equals("PIN", StringComparison.CurrentCultureIgnoreCase))
            {
                return new PinAuthentication(_objAccessUserAuthentication);
            }
            if (_objAccessUserAuthentication.authenticationType.Equals("SecurePIN", StringComparison.CurrentCultureIgnoreCase))
            {
                return new SecurePINAuthentication(_objAccessUserAuthentication);
            }
            if (_objAccessUserAuthentication.authenticationType.Equals("UserPassword", StringComparison.CurrentCultureIgnoreCase))
            {
                return new UserPasswordAuthentication(_objAccessUserAuthentication);
            }
            if (_objAccessUserAuthentication.authenticationType.Equals("ProximityCard", StringComparison.CurrentCultureIgnoreCase))
            {
                return new ProximityCardAuthentication(_objAccessUserAuthentication);
            }
            if (_objAccessUserAuthentication.authenticationType.Equals("SecureProximityCard", StringComparison.CurrentCultureIgnoreCase))
            {
                return new SecureProximityCardAuthentication(_objAccessUserAuthentication);
            }
            return null;
        }
        
        /// <summary>
        /// On success the user's details are loaded into the fields before the user is returned.
        /// Any exception during the lookup gives null, the same result as "not found".
        /// </summary>
        protected User GetUser(string domainName, string logonName)
        {
            try
            {
                UserManager um = new UserManager();
                User objUser = um.GetUserByLogonName(logonName, domainName);
                if (objUser != null)
                {
                    LoadUserInformation(objUser);
                    return objUser;
                }
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Finds the user by PIN, with the same null-on-failure and field-loading behaviour as the
        /// logon-name lookup.
        /// </summary>
        protected User GetUser(string pin)
        {
            try
            {
                UserManager um = new UserManager();
                User objUser = um.GetUserByPIN(pin);
                if (objUser != null)
                {
                    LoadUserInformation(objUser);
                    return objUser;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Reads three parameters, converts the raw card text, pads it to the configured size, and
        /// then looks up the physical-access record. An exception at any step, such as an
        /// unparsable parameter, a non-numeric card or a failed lookup, returns null.
        /// </summary>
        protected UserPhysicalAccess GetCard(string data)
        {
            try
            {
                var convertCardDataPrefixZeroRemove = false;
                var convertCardDataSize = 0;
                var physicalIdentifierConverterType = PhysicalIdentifierConverterType.NotConvert;

                // The unit of work is disposed once the three parameters are read, before the
                // repository lookup.
                using (IHostUnitOfWork unit = IoC.GetInstance().Get<IHostUnitOfWorkFactory>().Create())
                {
                    convertCardDataPrefixZeroRemove = Convert.ToBoolean(unit.Parameters.Retrieve(ParameterType.PhysicalIdentifierSetSizeEnabled).ParameterValue);
                    convertCardDataSize = Convert.ToInt32(unit.Parameters.Retrieve(ParameterType.PhysicalIdentifierSetSizeValue).ParameterValue);
                    // Enum.Parse throws when the stored text names no
                    // PhysicalIdentifierConverterType member, which makes GetCard return null.
                    physicalIdentifierConverterType = (PhysicalIdentifierConverterType)Enum.Parse(typeof(PhysicalIdentifierConverterType), unit.Parameters.Retrieve(ParameterType.PhysicalIdentifierConverterType).ParameterValue);
                }

                switch (physicalIdentifierConverterType)
                {
                    case PhysicalIdentifierConverterType.ConvertToHexadecimal:
                        data = ConvertCardDataToHexadecimal(data);
                        break;
                    case PhysicalIdentifierConverterType.ConvertToDecimal:
                        data = ConvertCardDataToDecimal(data);
                        break;
                    case PhysicalIdentifierConverterType.NotConvert:
                        break;
                }

                // Example: data "FF", flag true and size 6 gives "0000FF". Text already at or
                // above the size is neither padded nor cut.
                if (convertCardDataPrefixZeroRemove && data.Length < convertCardDataSize)
                    data = data.PadLeft(convertCardDataSize, '0');
                
                IRepositorioUserPhysicalAccess repo = CacheRepositoryIoC.GetInstance().Get<IRepositorioUserPhysicalAccess>();
                return repo.RetrieveByData(data);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Decimal text to upper-case hex with no leading zeros, e.g. "255" becomes "FF".
        /// Non-numeric or too-large input throws.
        /// </summary>
        private string ConvertCardDataToHexadecimal(string data)
        {
            return long.Parse(data).ToString("X");
        }

        /// <summary>
        /// Hex text (either case) to decimal, e.g. "ff" becomes "255". A value above long.MaxValue
        /// throws.
        /// </summary>
        private string ConvertCardDataToDecimal(string data)
        {
            return long.Parse(data, System.Globalization.NumberStyles.HexNumber).ToString();
        }

        /// <summary>
        /// Finds the user by ID, with the same null-on-failure and field-loading behaviour as the
        /// other lookups.
        /// </summary>
        protected User GetUser(int userID)
        {
            try
            {
                UserManager um = new UserManager();
                User objUser = um.GetUserByID(userID);
                if (objUser != null)
                {
                    LoadUserInformation(objUser);
                    return objUser;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Only non-empty values overwrite the fields, so a blank name, login or domain on the user
        /// keeps the previous value (initially ""). HasDefaultEmail reads the database each time it
        /// is called, up to twice per load.
        /// </summary>
        private void LoadUserInformation(User objUser)
        {
            if (!string.IsNullOrEmpty(objUser.FullName))
            {
                _fullName = objUser.FullName;
            }
            if (!string.IsNullOrEmpty(objUser.Email))
            {
                // With the default-email setting on, _email gets the shared default and _ownEmail
                // keeps the user's address. For example, a user with their own address sends mail
                // to the default but still reports their own.
                if (HasDefaultEmail())
                {
                    _email = GetDefaultEmail();
                    _ownEmail = objUser.Email;
                }
                else
                {
                    _email = objUser.Email;
                    _ownEmail = objUser.Email;
                }
            }
            else if (HasDefaultEmail())
            {
                _email = GetDefaultEmail();
                _ownEmail = objUser.Email;
            }
            if (!string.IsNullOrEmpty(objUser.LogonName))
            {
                _login = objUser.LogonName;
            }
            // A null Domain throws here. The calling GetUser catches it and returns null, even
            // though the user was found.
            if (!string.IsNullOrEmpty(objUser.Domain.Name))
            {
                _domainName = objUser.Domain.Name;
            }
        }

        /// <summary>
        /// A new ADO repository is used on every call. A missing parameter means false, and a
        /// present value must be boolean text or Convert.ToBoolean throws.
        /// </summary>
        protected bool HasDefaultEmail()
        {
            IRepositorioParameters repo = new RepositorioAdoParameters();
            Parameters parameters = repo.Retrieve("HasDefaultEmail");
            if(parameters == null){
                return false;
            }
            return Convert.ToBoolean(parameters.Value);
        }

        /// <summary>
        /// A missing parameter gives an empty string.
        /// </summary>
        protected string GetDefaultEmail()
        {
            IRepositorioParameters repo = new RepositorioAdoParameters();
            Parameters parameters = repo.Retrieve("DefaultEmail");
            if(parameters == null){
                return String.Empty;
            }
            return parameters.Value;
        }

        /// <summary>
        /// Compares the typed secure PIN with the stored one in a time that does not depend on
        /// where they first differ.
        /// </summary>
        protected static bool SecurePinMatches(string storedPin, string typedPin)
        {
            if (typedPin == null)
                return false;
            // The length difference is folded in first, so "1234" against "12345" gives 4 ^ 5 = 1
            // and fails even though the common prefix matches.
            int difference = storedPin.Length ^ typedPin.Length;
            for (int index = 0; index < storedPin.Length && index < typedPin.Length; index++)
            {
                // The loop covers only the shorter length. Any differing character sets bits that
                // the OR keeps, so the result is 0 only when every compared character is equal.
                difference |= storedPin[index] ^ typedPin[index];
            }
            return difference == 0;
        }
    }
}
