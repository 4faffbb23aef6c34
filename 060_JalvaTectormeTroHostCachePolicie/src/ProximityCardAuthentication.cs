/*
 * Authenticates a user by proximity card. Process takes the first entry of the request data as the
 * raw card text. GetCard converts and pads it and finds the access record, and then
 * GetUser(obj.UserID) loads the owning user into the base-class fields. Success and failure are
 * both published as activities that show the card text as received. A failure or exception sets
 * error 1001001 and returns false.
 */
using System;
using System.Linq;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.ActivitiesEventLog;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyMapper.Mappers;
using JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    using JalvaTec.tormeTro.Host.Cache.Business;

    public class ProximityCardAuthentication : IAuthentication
    {
    	public ProximityCardAuthentication(AccessUserAuthentication _objAccessUserAuthentication) : base(_objAccessUserAuthentication) {}
    	
        public override bool Process()
        {
            try
            {
                // ElementAt(0) throws on empty data, and the catch below turns that into a failed
                // card login.
                var card = objAccessUserAuthentication.authenticationData.ElementAt(0);

                UserPhysicalAccess obj = GetCard(card);
                
                // GetUser fills _login, _domainName and the other fields; a card whose user is
                // not found fails like an unknown card.
                if(obj == null || GetUser(obj.UserID) == null) {

                    _errorId = 1001001;
                    _errorDescription = "Cartão inválido!";
                    // The card text is logged unmasked, unlike the PIN path.
                    Activity.Publish(ActivitiesSources.tormeTroHostAccess, string.Format(ResourceHelper.GetString("AutenticFaillCard") + " {0}", card)
                                                           , System.Diagnostics.EventLogEntryType.Information, ActivitiesType.UserLogonCardFailed);
                    return false;
                }
				
                // The placeholders {2}/{1} print the domain and then the login that GetUser filled
                // in.
                Activity.Publish(ActivitiesSources.tormeTroHostAccess, string.Format(ResourceHelper.GetString("UserSucess") + " {0}, {2}/{1}", card, _login, _domainName)
                                                        , System.Diagnostics.EventLogEntryType.Information, ActivitiesType.UserLogonCardSuccessful);
                return true;
            }
            catch(Exception ex) {
                // Logs the exception message and then falls through to the shared failure result.
                Activity.Publish(ActivitiesSources.tormeTroHostAccess, string.Format(ResourceHelper.GetString("AutenticFaillCardEx") + " {0}", ex.Message)
                                                        , System.Diagnostics.EventLogEntryType.Information, ActivitiesType.UserLogonCardFailed);
            }    

            // Reached only after an exception, since every other path returns above.
            _errorId = 1001001;
            _errorDescription = "Cartão inválido!";
            return false;
        }
    }
}
