/*
 * Authenticates a user by PIN. Process takes the first entry of the request data as the PIN and
 * looks the user up with the base class's GetUser(pin), which also fills the user fields. Each
 * lookup result is published as an activity with the PIN shown as asterisks. Any failure,
 * including an exception, ends with error 1001001 and returns false.
 */
using System;
using System.Linq;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.ActivitiesEventLog;
using JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class PinAuthentication : IAuthentication
    {
    	public PinAuthentication(AccessUserAuthentication _objAccessUserAuthentication) : base(_objAccessUserAuthentication) {}
    	
        public override bool Process()
        {
            try
            {
                // ElementAt(0) throws on empty data. The catch below turns that into a failed
                // login.
                var pin = objAccessUserAuthentication.authenticationData.ElementAt(0);

                // An empty or null PIN skips the lookup and reaches the shared failure at the end
                // without publishing an activity.
                if(!String.IsNullOrEmpty(pin)) {
                    var objUser = GetUser(pin);
                    
                    if(objUser == null) {
                        _errorId = 1001001;
                        _errorDescription = "Login inválido!";
                        // The PIN is masked to the same number of asterisks, e.g. "1234" is logged
                        // as "****".
                        Activity.Publish(ActivitiesSources.tormeTroHostAccess, string.Format(ResourceHelper.GetString("AutenticFaillPin") + " {0}", new string('*', pin.Length))
                                                                , System.Diagnostics.EventLogEntryType.Information, ActivitiesType.UserLogonPinFailed);
                        return false;
                    }
                        
                    // The placeholders {2}/{1} print the domain and then the login, both filled by
                    // GetUser.
                    Activity.Publish(ActivitiesSources.tormeTroHostAccess, string.Format(ResourceHelper.GetString("UserSucess") + " {0} {2}/{1}", new string('*', pin.Length), _login, _domainName)
                                                                   , System.Diagnostics.EventLogEntryType.Information, ActivitiesType.UserLogonPinSuccessful);
                    return true;
                }
            }
            catch(Exception ex) {
                // Logs the exception message and then falls through to the shared failure result.
                Activity.Publish(ActivitiesSources.tormeTroHostAccess, string.Format(ResourceHelper.GetString("AutenticFaillPinEx") + " {0}", ex.Message)
                                                        , System.Diagnostics.EventLogEntryType.Information, ActivitiesType.UserLogonPinFailed);
            }    

            // Reached after an exception or an empty PIN, so both return the same error as an
            // unknown PIN.
            _errorId = 1001001;
            _errorDescription = "Login inválido!";
            return false;
        }
    }
}
