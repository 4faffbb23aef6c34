/*
 * Authenticates a user from a logon and a secure PIN, taken as the first two entries of the
 * request's authentication data. Process finds the user by logon, then fetches the stored PIN
 * record for that user's ID from the cache repository, then compares the two PINs through
 * SecurePinMatches. Every failure sets error id 1001001 and a description, publishes an
 * informational activity event and returns false. That includes any thrown exception. Success
 * publishes an event and returns true.
 */
using JalvaTec.tormeTro.Common.ActivitiesEventLog;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.Core.Globalization;
using System;
using System.Diagnostics;
using System.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class SecurePINAuthentication : IAuthentication
    {
        public SecurePINAuthentication(AccessUserAuthentication _objAccessUserAuthentication) : base(_objAccessUserAuthentication)
        { }

        /// <summary>
        /// Returns true only when the user exists, has a stored PIN record and the PIN matches. The
        /// checks run in that order, so each lookup uses a non-null result from the one before it.
        /// </summary>
        public override bool Process()
        {
            string errorDescript = "";

            try
            {
                // ElementAt throws when the data holds fewer than two entries. The catch below
                // turns that into the generic invalid-login failure.
                string logon = objAccessUserAuthentication.authenticationData.ElementAt(0);
                string securePin = objAccessUserAuthentication.authenticationData.ElementAt(1);
                Host.Cache.Business.User user = this.GetUser(logon);

                if (user == null)
                {
                    _errorId = 1001001;
                    _errorDescription = "Login inválido!";
                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        String.Format((ResourceHelper.GetString("AutenticFaillPin") + " {0}"), logon),
                        EventLogEntryType.Information, ActivitiesType.General);

                    return false;
                }

                // Get user secureCode
                Host.Cache.Business.UserSecurePin userSecurePin =
                    CacheRepositoryIoC.GetInstance().Get<Host.Cache.Business.DataAccess.Repositorio.Interfaces.IRepositorioUserSecurePin>().Retrieve(
                        user.UserID);

                // A user with no stored PIN record cannot pass this method. This case reports its
                // own description and resource key instead of the invalid-login ones.
                if (userSecurePin == null)
                {
                    _errorId = 1001001;
                    _errorDescription = "PIN não cadastrado!";
                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        String.Format((ResourceHelper.GetString("AutenticFaillPinSec") + " {0}"), logon),
                        EventLogEntryType.Information, ActivitiesType.General);

                    return false;
                }

                // User Autheticate
                if (!SecurePinMatches(userSecurePin.PinSecure, securePin))
                {
                    _errorId = 1001001;
                    _errorDescription = "Login inválido!";
                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        String.Format((ResourceHelper.GetString("AutenticFaillPinSecIncorrect") + " {0}"), logon),
                        EventLogEntryType.Information, ActivitiesType.General);
                    return false;
                }

                // The format string puts the domain before the login. With logon "a1", _login "u"
                // and _domainName "d", the appended text reads "a1, d/u".
                JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                    ActivitiesSources.tormeTroHostAccess,
                    String.Format((ResourceHelper.GetString("UserSucess") + " {0}, {2}/{1}"), logon, _login, _domainName),
                    EventLogEntryType.Information, ActivitiesType.General);

                return true;

            }
            catch (Exception e)
            {
                // Only the message is kept. An exception of any type falls through to the shared
                // failure below, so the method returns false instead of throwing.
                errorDescript = e.Message;
            }

            _errorId = 1001001;
            _errorDescription = "Login inválido!";

            JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                ActivitiesSources.tormeTroHostAccess,
                String.Format((ResourceHelper.GetString("AutenticFaillPinSecEx") + " {0}"), errorDescript),
                EventLogEntryType.Information, ActivitiesType.General);

            return false;
        }
    }
}
