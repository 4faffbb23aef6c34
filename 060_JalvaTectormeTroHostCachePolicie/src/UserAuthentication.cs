/*
 * Exposes JSON-string entry points that authenticate a user, open a session for them and register
 * a physical access card against their account. Each public method parses JSON text, decrypts
 * fields with CryptoRijndaelManagedHelper when the request sets encryptSerialization, and answers
 * with serialized JSON: either a result or an AccessError, with exceptions caught and turned into
 * AccessError objects. AuthenticateUserToSession and AddCardByUser both end the same way: resolve
 * the User, run SessionManager.Process, build a QuotasManager and serialize
 * AuthenticateResultToSessionBuilder's output. AddCardByUser first gets a credential from
 * GetCredential, which may run a full authentication through AuthenticateUserHelper. It then
 * normalizes and stores the card and starts a background sync thread.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Cache.Sync.Business;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Formatting;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    /// <summary>
    /// Holds no fields; every call builds its own managers and repositories, so an instance carries
    /// nothing from one request to the next.
    /// </summary>
    public class UserAuthentication
    {
        #region Constructors

        public UserAuthentication()
        {
            // Culture initialization runs on every construction, so it is in place before any
            // public method parses or formats values.
            GlobalizationSettings.InitializeCulture();
        }

        #endregion // Constructors

        #region Public Methods
        
        /// <summary>
        /// Returns session-result JSON on success or AccessError JSON otherwise. deviceSerialNumber
        /// may be a JSON PrinterModel, in which case the matching printer is attached to the user's
        /// quotas.
        /// </summary>
        public string AuthenticateUserToSession(string deviceSerialNumber, string userAuthentication)
        {
            // The database check runs outside the try, and a failure value is returned as is
            // rather than wrapped in AccessError JSON.
            var databaseTestService = new DatabaseTestService();
            var resultDatabaseTestService = databaseTestService.IsWorking();
            if (resultDatabaseTestService.IsFailure)
            {
                return resultDatabaseTestService.Failure;
            }
            
            try
            {
                // Any malformed or null input lands in the last catch and comes back as an
                // AccessError with id 1100000.
                AccessUserAuthentication autentication = JsonConvert.DeserializeObject<AccessUserAuthentication>(userAuthentication);

                if (autentication.encryptSerialization)
                {
                    // Entries are decrypted in place, so IAuthentication.Create receives plaintext
                    // authentication data.
                    for (int index = 0; index < autentication.authenticationData.Count; index++)
                    {
                        autentication.authenticationData[index] = CryptoRijndaelManagedHelper.Decrypt(autentication.authenticationData[index]);
                    }
                }

                IAuthentication authentication = IAuthentication.Create(autentication);

                // When Process returns false, its ErrorId and ErrorDescription are passed back
                // unchanged as an AccessError.
                if (authentication.Process())
                {
                    AccessUserCredential credential = new AccessUserCredential();

                    // The credential is built from the names the authenticator resolved, not from
                    // the raw request fields.
                    credential.domainName = authentication.DomainName;
                    credential.logon = authentication.Login;

                    UserManager manager = new UserManager();

                    User user = manager.GetUserByUserCredential(credential);

                    SessionManager sessionManager = new SessionManager();

                    // The session is opened under RequestDomainName, while the credential carries
                    // DomainName, so the two domain values can differ.
                    sessionManager.Process(authentication.RequestDomainName, credential, null, user);

                    QuotasManager quotasUser = new QuotasManager(credential, false);

                    PrinterModel printerModel = null;

                    // A device string that is not printer JSON makes deserialization fail or
                    // return null. The exception is swallowed and printerModel stays null, so a
                    // plain serial number skips the printer lookup.
                    try
                    {
                        printerModel = JsonHelper.Deserialize<PrinterModel>(deviceSerialNumber, null, false);
                    }
                    catch { }

                    if (printerModel != null)
                    {
                        deviceSerialNumber = printerModel.SerialNumber;

                        var printerService = IoC.GetInstance().Get<IPrintersService>();
                        // The printer is looked up by serial, MAC address and address name
                        // together, and the result is handed to the quotas object used by the
                        // session builder.
                        var printer = printerService.GetPrinter(printerModel.SerialNumber, printerModel.MacAddress, printerModel.AddressName);

                        quotasUser.Printer = printer;
                    }

                    // The request's encryptSerialization flag is passed along so the builder can
                    // encode its output the same way the input was encoded.
                    return JsonConvert.SerializeObject(AuthenticateResultToSessionBuilder.Build(user, sessionManager, quotasUser, autentication.encryptSerialization));
                }
                else
                {
                    AccessError accessError = new AccessError();

                    accessError.errorId = authentication.ErrorId;
                    accessError.errorDescription = authentication.ErrorDescription;

                    JsonSerializerSettings localeSettings = new JsonSerializerSettings();
                    localeSettings.Culture = CultureInfo.InvariantCulture;

                    return JsonConvert.SerializeObject(accessError, Formatting.None);
                }
            }
            catch (HostCommunicationException hostCommunicationException)
            {
                // A HostCommunicationException supplies its own error id and description rather
                // than the generic 1100000.
                return JsonConvert.SerializeObject(new AccessError {
                        errorDescription = hostCommunicationException.ErrorDescription,
                        errorId = hostCommunicationException.Erroid
                    }
                );
            }
            catch (NullQuotaInfoException)
            {
                // The quota failure is reported with the fixed id 1104001 and a message read from
                // the resource key QuotaInfoException.
                return JsonConvert.SerializeObject(new AccessError
                {
                    errorDescription = ResourceHelper.GetString("QuotaInfoException"),
                    errorId = 1104001
                }
                );
            }
            catch (Exception exception)
            {
                return JsonConvert.SerializeObject(
                    new AccessError
                    {
                        errorDescription = exception.Message,
                        errorId = 1100000
                    }
                );
            }
        }

        /// <summary>
        /// Authenticates without opening a session. The serialized object is either an
        /// AccessUserAuthenticateResult or an AccessError from AuthenticateUserHelper, and any
        /// exception becomes AccessError 1100000.
        /// </summary>
        public string AuthenticateUser(string deviceSerialNumber, string userAuthentication)
        {
            try
            {

                return JsonConvert.SerializeObject(AuthenticateUserHelper(userAuthentication));

            }
            catch (Exception exception)
            {
                return JsonConvert.SerializeObject(
                    new AccessError
                    {
                        errorDescription = exception.Message,
                        errorId = 1100000
                    }
                );
            }
        }

        /// <summary>
        /// Flow: resolve credential, decode and validate the card, format it, reject it if already
        /// stored, find or create the user, replace their cards unless multiple cards are allowed,
        /// insert the card, start sync, then open a session as AuthenticateUserToSession does.
        /// </summary>
        public string AddCardByUser(string deviceSerialNumber, string userCredential, string cardInformation)
        {
            try
            {
                AccessUserCredential credential = null;

                {
                    // GetCredential returns either an AccessError, which is sent back at once, or
                    // an AccessUserCredential. The inner block keeps the untyped result out of the
                    // rest of the method.
                    var credentialObj = GetCredential(userCredential);

                    if (credentialObj is AccessError)
                    {
                        return JsonConvert.SerializeObject(credentialObj);
                    }

                    credential = (AccessUserCredential)credentialObj;
                }

                AccessCardInformation accessCardInformation = JsonConvert
                    .DeserializeObject<AccessCardInformation>(cardInformation);

                var repositorioUserPhysicalAccess = CacheRepositoryIoC
                        .GetInstance()
                        .Get<IRepositorioUserPhysicalAccess>();


                // Whether proxData is decrypted follows the credential's encryptSerialization
                // flag; the card JSON has no flag of its own here.
                if (credential.encryptSerialization)
                {
                    accessCardInformation.proxData = CryptoRijndaelManagedHelper
                        .Decrypt(accessCardInformation.proxData);
                }
                // Validation runs on the decrypted raw value before formatting. The thrown message
                // reaches the final catch and is returned as errorDescription with id 1100000.
                if (!ValidateCardNumber(accessCardInformation.proxData))
                {
                    throw new Exception("@@InvalidCardValue");
                }
                
                // The duplicate lookup below uses the formatted value, so cards are compared in
                // the same form they are stored in.
                accessCardInformation.proxData = GetFomattedPhysicalAccess(accessCardInformation.proxData);

                
                UserPhysicalAccess userPhysicalAccess = repositorioUserPhysicalAccess
                    .RetrieveByData(accessCardInformation.proxData);

                // Defaults to false and stays false when the setting is missing or blank. With 360
                // sync it comes from the ServerSettings JSON parameter; otherwise it comes from
                // the legacy ADO parameter AllowedMultiPhysicalAccess.
                bool allowedMultiPhysicalAccess = false;

                if (Infra.Framework.EnvironmentSettings.Settings.Is360SyncEnabled)
                {
                    var paramterRepository = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create().Parameters;
                    Parameter parameter = paramterRepository.Retrieve(ParameterType.ServerSettings);
                    
                    if (!string.IsNullOrWhiteSpace(parameter.ParameterValue))
                    {
                        var serverSettings = JsonHelper.Deserialize<ServerSettings>(parameter.ParameterValue, null, true);
                        allowedMultiPhysicalAccess = serverSettings.AllowedMultiPhysicalAccess;
                    }
                }
                else
                {
                    IRepositorioParameters allowedMultiPhysicalAccessParamRepository = new RepositorioAdoParameters();
                    Parameters paramName = allowedMultiPhysicalAccessParamRepository.Retrieve("AllowedMultiPhysicalAccess");

                    if(paramName != null)
                    {
                        // Convert.ToBoolean on text accepts only true or false in any letter case.
                        // Other values throw, and the final catch reports them as error 1100000.
                        allowedMultiPhysicalAccess = Convert.ToBoolean(paramName.Value);
                    }
                }

                // A card already stored for any user is rejected with a description only; errorId
                // is left unset.
                if (userPhysicalAccess != null)
                {
                    return JsonConvert.SerializeObject(
                        new AccessError
                        {
                            errorDescription = "Cartão já cadastrado!"
                        }
                    );
                }

                int userId = 0;
                //check the user

                User user;

                UserManager userManager = new UserManager();
                user = userManager.GetUserByUserCredential(credential);

                if (user != null)
                {
                    var userPhysicalAccessTested = repositorioUserPhysicalAccess.RetrieveByUser(user.UserID);

                    // Without multi-card permission, every card the user already has is removed,
                    // so the new card replaces them.
                    if (userPhysicalAccessTested != null && allowedMultiPhysicalAccess == false)
                    {
                        repositorioUserPhysicalAccess.RemoveByUserId(user.UserID);
                    }

                    userId = user.UserID;
                }
                else
                {
                    // insert new user
                    var repoFactory = CacheRepositoryIoC.GetInstance().Get<IRepositorioDomain>();

                    user = new User();

                    user.Domain = repoFactory.RetrieveByName(credential.domainName);

                    if (user.Domain != null)
                    {
                        var respositoryUser = CacheRepositoryIoC
                        .GetInstance()
                        .Get<IRepositorioUser>();

                        user.LogonName = credential.logon;
                        user.AccountID = -1;

                        if (Infra.Framework.EnvironmentSettings.Settings.Is360SyncEnabled == false)
                        {
                            // Without 360 sync the id is placed above existing ids: for example, a
                            // current maximum of 42 gives 1000042. With sync enabled UserID is not
                            // set here, and userId takes whatever user.UserID holds after Insert.
                            user.UserID = new RepositorioAdoUser().RetrieveMaxId() + 1000000;
                        }

                        respositoryUser.Insert(user);

                        userId = user.UserID;
                    }
                    else
                    {
                        return JsonConvert.SerializeObject(
                            new AccessError
                            {
                                errorDescription = "Domínio não encontrado!"
                            }
                        );
                    }
                }


                userPhysicalAccess = new UserPhysicalAccess();
                userPhysicalAccess.RawDataCode = accessCardInformation.proxData;
                userPhysicalAccess.ReaderTypeID = 0;
                userPhysicalAccess.UserID = userId;
                // The card is stored as not yet synchronized, which is what the sync started just
                // below picks up.
                userPhysicalAccess.UnSyncCard = true;

                repositorioUserPhysicalAccess.Insert(userPhysicalAccess);
                // Returns immediately; synchronization runs on its own thread, and its failures do
                // not reach this response.
                SendCard();



                // The user is read again through a fresh manager, so a user inserted above is also
                // found for the session.
                UserManager authUserManager = new UserManager();
                var authUser = authUserManager.GetUserByUserCredential(credential);

                string authDomain = credential.domainName;
                SessionManager sessionManager = new SessionManager();

                // Unlike AuthenticateUserToSession, the session domain here is the credential's
                // domain name.
                sessionManager.Process(authDomain, credential, null, authUser);

                QuotasManager quotasUser = new QuotasManager(credential, false);

                return JsonConvert.SerializeObject(AuthenticateResultToSessionBuilder.Build(authUser, sessionManager, quotasUser, credential.encryptSerialization));
            }
            catch (HostCommunicationException hostCommunicationException)
            {
                return JsonConvert.SerializeObject(new AccessError
                {
                    errorDescription = hostCommunicationException.ErrorDescription,
                    errorId = hostCommunicationException.Erroid
                });
            }
            catch (Exception exception)
            {

                return JsonConvert.SerializeObject(
                    new AccessError
                    {
                        errorDescription = exception.Message,
                        errorId = 1100000
                    });
            }
        }
        #endregion // Public Methods


        #region Private Methods

        /// <summary>
        /// Reads three parameters, converts between decimal and hexadecimal as configured, then
        /// optionally left-pads with zeros. For example, "255" with ConvertToHexadecimal becomes
        /// "FF", and with padding enabled and size 8 it becomes "000000FF".
        /// </summary>
        private string GetFomattedPhysicalAccess(string cardData)
        {

            bool autoConvertPhysicalIdentifier;
            int size;
            Domain.AccessControlConfigurationModule.PhysicalIdentifierConverterType identifierPhysicalConverterTypeSelected;

            // The unit of work is disposed before conversion starts. Parameter parse errors in
            // this block are raised as they are, not as @@InvalidCardValue.
            using (Domain.Interfaces.Repositories.IHostUnitOfWork unitOfWork = IoC.GetInstance().Get<IHostUnitOfWorkFactory>().Create())
            {
                autoConvertPhysicalIdentifier = Convert.ToBoolean(unitOfWork.Parameters.Retrieve(Domain.ParametersModule.ParameterType.PhysicalIdentifierSetSizeEnabled).ParameterValue);
                size = Convert.ToInt32(unitOfWork.Parameters.Retrieve(Domain.ParametersModule.ParameterType.PhysicalIdentifierSetSizeValue).ParameterValue);
                identifierPhysicalConverterTypeSelected = (Domain.AccessControlConfigurationModule.PhysicalIdentifierConverterType)Enum.Parse(typeof(Domain.AccessControlConfigurationModule.PhysicalIdentifierConverterType), unitOfWork.Parameters.Retrieve(Domain.ParametersModule.ParameterType.PhysicalIdentifierConverterType).ParameterValue);
            }

            try
            {
                // Converter types other than these two leave the card data unchanged.
                switch (identifierPhysicalConverterTypeSelected)
                {
                    case Domain.AccessControlConfigurationModule.PhysicalIdentifierConverterType.ConvertToHexadecimal:
                        {
                            cardData = ConvertCardDataToHexadecimal(cardData);
                            break;
                        }

                    case Domain.AccessControlConfigurationModule.PhysicalIdentifierConverterType.ConvertToDecimal:
                        {
                            cardData = ConvertCardDataToDecimal(cardData);
                            break;
                        }
                }
            }
            catch
            {
                // The assignment never happened when conversion threw, so the message carries the
                // card value as it was before conversion.
                throw new Exception("@@InvalidCardValue" + ": " + cardData);
            }

            // Only shorter values are padded; a value already longer than size is returned
            // unchanged.
            if (autoConvertPhysicalIdentifier && cardData.Length < size)
            {
                cardData = cardData.PadLeft(size, '0');
            }

            return cardData;
        }


        private string ConvertCardDataToHexadecimal(string data)
        {
            // Parses in the current culture and writes uppercase hex without leading zeros. Input
            // outside the long range throws.
            return (long.Parse(data)).ToString("X");
        }
        private string ConvertCardDataToDecimal(string data)
        {
            // For example, "FF" becomes "255". HexNumber does not accept a 0x prefix, so such
            // input throws.
            return (long.Parse(data, NumberStyles.HexNumber)).ToString();
        }
        /// <summary>
        /// Accepts either a direct credential, marked by objectName Access_UserCredential, or an
        /// authentication request. A missing objectName makes the cast yield null and Equals throw,
        /// which callers report as error 1100000.
        /// </summary>
        private object GetCredential(string credential)
        {
            var jsonCredential = JObject.Parse(credential);

            if (((string)jsonCredential["objectName"]).Equals("Access_UserCredential"))
            {
                AccessUserCredential creden = JsonConvert.DeserializeObject<AccessUserCredential>(credential);

                if (creden.encryptSerialization)
                {
                    creden.logon = CryptoRijndaelManagedHelper.Decrypt(creden.logon);
                    creden.domainName = CryptoRijndaelManagedHelper.Decrypt(creden.domainName);
                }

                var userDomainRulesService = IoC.GetInstance().Get<IUserDomainRulesService>();
                // Only this direct-credential branch runs the decrypted domain name through the
                // user domain rules service.
                creden.domainName = userDomainRulesService.GetRuleDomainName(creden.domainName);

                return creden;
            }

            // Any other payload is treated as an authentication request and fully authenticated;
            // its AccessError, if any, is returned unchanged.
            var webMemberResult = AuthenticateUserHelper(credential);
            AccessUserCredential credentialObj = new AccessUserCredential();

            if (!(webMemberResult is AccessUserAuthenticateResult))
            {
                return webMemberResult;
            }

            var accessUserAuthenticatResult = (AccessUserAuthenticateResult)webMemberResult;

            string domain = accessUserAuthenticatResult.userInfo.domain;
            string name = accessUserAuthenticatResult.userInfo.logon;

            credentialObj.encryptSerialization = accessUserAuthenticatResult.encryptSerialization;

            // AuthenticateUserHelper encrypted userInfo when the flag was set, so it is decrypted
            // back here, giving the caller plaintext names either way.
            if(accessUserAuthenticatResult.encryptSerialization)
            {
                credentialObj.domainName = CryptoRijndaelManagedHelper.Decrypt(domain);
                credentialObj.logon = CryptoRijndaelManagedHelper.Decrypt(name);
            }
            else
            {
                credentialObj.domainName = domain;
                credentialObj.logon = name;
            }

            return credentialObj;
        }
        
        /// <summary>
        /// Returns an AccessUserAuthenticateResult whose user fields are encrypted when the request
        /// was encrypted, or an AccessError carrying the authenticator's error details.
        /// </summary>
        private object AuthenticateUserHelper(string userAuthentication)
        {
            AccessUserAuthentication autentication = JsonConvert.DeserializeObject<AccessUserAuthentication>(userAuthentication);

            if (autentication.encryptSerialization)
            {
                // Request data is decrypted in place before authentication, the same way
                // AuthenticateUserToSession does it.
                for (int index = 0; index < autentication.authenticationData.Count; index++)
                {
                    autentication.authenticationData[index] = CryptoRijndaelManagedHelper.Decrypt(autentication.authenticationData[index]);
                }
            }

            AccessUserAuthenticateResult userAuthInfo = new AccessUserAuthenticateResult();

            // The flag is copied into the result so GetCredential knows whether userInfo must be
            // decrypted.
            userAuthInfo.encryptSerialization = autentication.encryptSerialization;

            IAuthentication authentication = IAuthentication.Create(autentication);

            if (authentication.Process())
            {

                if (autentication.encryptSerialization)
                {

                    userAuthInfo.userInfo.domain = CryptoRijndaelManagedHelper.Encrypt(authentication.DomainName);
                    userAuthInfo.userInfo.logon = CryptoRijndaelManagedHelper.Encrypt(authentication.Login);
                    userAuthInfo.userInfo.properties.fullName = CryptoRijndaelManagedHelper.Encrypt(authentication.FullName);
                    userAuthInfo.userInfo.properties.email = CryptoRijndaelManagedHelper.Encrypt(authentication.Email);
                    userAuthInfo.userInfo.properties.ownEmail = CryptoRijndaelManagedHelper.Encrypt(authentication.OwnEmail);
                }
                else
                {
                    userAuthInfo.userInfo.domain = authentication.DomainName;
                    userAuthInfo.userInfo.logon = authentication.Login;
                    userAuthInfo.userInfo.properties.fullName = authentication.FullName;
                    userAuthInfo.userInfo.properties.email = authentication.Email;
                    userAuthInfo.userInfo.properties.ownEmail = authentication.OwnEmail;
                }

                return userAuthInfo;
            }
            else
            {
                return new AccessError
                {
                    errorId = authentication.ErrorId,
                    errorDescription = authentication.ErrorDescription
                };
            }
        }

        /// <summary>
        /// Starts a new thread on every call. Threads created this way are foreground by default,
        /// so the process waits for an unfinished sync.
        /// </summary>
        private void SendCard()
        {
            var syncThread = new Thread(new ThreadStart(SyncThread));
            syncThread.Start();
        }
        private bool ValidateCardNumber(string cardNumber)
        {
            // The ValidCard pattern is compiled into a new Regex on each call.
            return new Regex(RegExPatterns.ValidCard).IsMatch(cardNumber);
        }
        /// <summary>
        /// Every exception is swallowed here, because an unhandled exception on a thread of its own
        /// would end the process.
        /// </summary>
        private static void SyncThread()
        {
            try
            {
                new SyncUsersPhysicalAccess().SyncUserPhysicalAccess();
            }
            catch { }
        }

        #endregion // Private Methods
    }
}
