/*
 * Authenticates the holder of a proximity card from a card code and a secure PIN, taken as the
 * first two entries of the request's authentication data. Process resolves the card to a
 * physical-access record and retrieves the stored PIN by that record's user ID. It compares the
 * two PINs after upper-casing both in the current culture, and only then confirms that the user
 * exists. Every failure sets error id 1001001 and a description, publishes an informational
 * activity event and returns false. Caught exceptions are reported the same way.
 */
using JalvaTec.tormeTro.Common.ActivitiesEventLog;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.Core.Globalization;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class SecureProximityCardAuthentication : IAuthentication
    {
        public SecureProximityCardAuthentication(AccessUserAuthentication _objAccessUserAuthentication) : base(_objAccessUserAuthentication)
        { }

        /// <summary>
        /// The user lookup comes last, after the PIN check. A card whose PIN matches but whose user
        /// cannot be found still fails with the invalid-card result.
        /// </summary>
        public override bool Process()
        {
            string errorDescript = "";

            try
            {
               
                // ElementAt throws if fewer than two entries are present. The catch turns that
                // into the invalid-card failure.
                string card = objAccessUserAuthentication.authenticationData.ElementAt(0); // PhysicalAccessCode
                
                string securePin = objAccessUserAuthentication.authenticationData.ElementAt(1);

                Host.Cache.Business.UserPhysicalAccess userPhysicalAccess = this.GetCard(card);

                if (userPhysicalAccess == null)
                {
                    _errorId = 1001001;
                    _errorDescription = "Cartão inválido!";
                    
                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        String.Format((ResourceHelper.GetString("AutenticFaillCard") + " {0}"), card),
                        EventLogEntryType.Information, ActivitiesType.General);

                    return false;
                }

                // Get user secureCode
                Host.Cache.Business.UserSecurePin userSecurePin =
                    CacheRepositoryIoC.GetInstance().Get<Host.Cache.Business.DataAccess.Repositorio.Interfaces.IRepositorioUserSecurePin>().Retrieve(
                        userPhysicalAccess.UserID);

                // A missing PIN record gets its own description and resource key, separate from
                // the mismatch case below.
                if (userSecurePin == null)
                {
                    _errorId = 1001001;
                    _errorDescription = "Não há pin seguro cadastrado!";

                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        String.Format((ResourceHelper.GetString("AutenticFaillPinSecNotFound") + " {0}"), card),
                        EventLogEntryType.Information, ActivitiesType.General);

                    return false;
                }

                // User Autheticate
                if (!SecurePinMatches(userSecurePin.PinSecure.ToUpper(CultureInfo.CurrentCulture), securePin.ToUpper(CultureInfo.CurrentCulture)))
                {
                    // Both values were upper-cased with CultureInfo.CurrentCulture before
                    // comparing, so "ab12" and "AB12" match. A null stored or supplied PIN throws
                    // at ToUpper and ends in the catch.
                    _errorId = 1001001;
                    _errorDescription = "Login inválido!";

                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        String.Format((ResourceHelper.GetString("AutenticFaillPinSecIncorrect") + " {0}"), card),
                        EventLogEntryType.Information, ActivitiesType.General);

                    return false;
                }

                // GetUser is called here with the user ID from the card record, not with a logon.
                // A null result is reported exactly like an unknown card.
                if (this.GetUser(userPhysicalAccess.UserID) == null)
                {
                    _errorId = 1001001;
                    _errorDescription = "Cartão inválido!";

                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        String.Format((ResourceHelper.GetString("AutenticFaillCard") + " {0}"), card),
                        EventLogEntryType.Information, ActivitiesType.General);

                    return false;
                }
                
                // Format example: with card "C9", _login "u" and _domainName "d", the text
                // appended to the resource string is "C9, d/u".
                JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(ActivitiesSources.tormeTroHostAccess,
                    String.Format((ResourceHelper.GetString("UserSucess") + " {0}, {2}/{1}"), card, _login, _domainName),
                    EventLogEntryType.Information, ActivitiesType.General);

                return true;

            }
            catch (Exception e)
            {
                errorDescript = e.Message;
            }

            // The exception path also reports the invalid-card description. Its event text carries
            // the exception message rather than the card code.
            _errorId = 1001001;
            _errorDescription = "Cartão inválido!";

            JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                    ActivitiesSources.tormeTroHostAccess,
                    String.Format((ResourceHelper.GetString("AutenticFaillCardPinSecEx") + " {0}"), errorDescript),
                    EventLogEntryType.Information, ActivitiesType.General);

            return false;
        }
    }
}
