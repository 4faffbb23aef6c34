/*
 * Works out the ordered list of up to three authentication types a device should offer, based on
 * the access control settings. The constructor does all the work once and the read-only properties
 * expose the results; the two helpers turn the configured PIN and card kinds into their type
 * strings. Any failure while reading settings is swallowed, so values not yet set stay at "None"
 * and false.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class EmbeddedAuthenticationMethod
    {
        /// <summary>
        /// "None" is the value reported for any slot that the enabled methods do not fill.
        /// </summary>
        private string _primaryAuthenticationType = "None";
        private string _secondaryAuthenticationType = "None";
        private string _thirdAuthenticationType = "None";
        private bool _allowUserAddCard = false;
        private AccessControl objEmbeddedSettings;

        public string PrimaryAuthenticationType
        {
            get { return _primaryAuthenticationType; }
        }

        public string SecondaryAuthenticationType
        {
            get { return _secondaryAuthenticationType; }
        }

        public string ThirdAuthenticationType
        {
            get { return _thirdAuthenticationType; }
        }

        public bool AllowUserAddCard
        {
            get { return _allowUserAddCard; }
        }

        public EmbeddedAuthenticationMethod()
        {
            try
            {
                objEmbeddedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings.AccessControlSettings.AccessControl;
                // This is read before the branching, so it is kept even if a later step throws.
                _allowUserAddCard = objEmbeddedSettings.AllowAddPhysicalAccess;

                // With card, PIN and user/password all enabled, the card comes first and the
                // FisrtAuthentication choice orders the other two. For example, PinCode with
                // PinCodeAndPinSecure gives the card type, then "SecurePIN", then "UserPassword".
                if ((objEmbeddedSettings.EnablePhysicalAccess) &&
                    (objEmbeddedSettings.EnablePIN) &&
                    (objEmbeddedSettings.EnableUserPass))
                {
                    _primaryAuthenticationType = GetCardType();
                    _secondaryAuthenticationType = (objEmbeddedSettings.FisrtAuthentication == AccessControl.FisrtAuthenticationShow.PinCode) ? GetPINType() : "UserPassword";
                    _thirdAuthenticationType = (objEmbeddedSettings.FisrtAuthentication == AccessControl.FisrtAuthenticationShow.PinCode) ? "UserPassword" : GetPINType();
                }
                else if (objEmbeddedSettings.EnablePhysicalAccess)
                {
                    _primaryAuthenticationType = GetCardType();
                    if (objEmbeddedSettings.EnablePIN && objEmbeddedSettings.EnableUserPass)
                    {
                        _secondaryAuthenticationType = (objEmbeddedSettings.FisrtAuthentication == AccessControl.FisrtAuthenticationShow.PinCode) ? GetPINType() : "UserPassword";
                    }                    
                    else if (objEmbeddedSettings.EnablePIN)
                    {
                        _secondaryAuthenticationType = GetPINType();
                    } 
                    else if (objEmbeddedSettings.EnableUserPass)
                    {
                        _secondaryAuthenticationType = "UserPassword";
                    }
                }                
                else if ((objEmbeddedSettings.EnablePIN) &&
                        (objEmbeddedSettings.EnableUserPass))
                {
                    _primaryAuthenticationType = (objEmbeddedSettings.FisrtAuthentication == AccessControl.FisrtAuthenticationShow.PinCode) ? GetPINType() : "UserPassword";
                    _secondaryAuthenticationType = (objEmbeddedSettings.FisrtAuthentication == AccessControl.FisrtAuthenticationShow.PinCode) ? "UserPassword" : GetPINType();
                }
                else if (objEmbeddedSettings.EnablePIN)
                {
                    _primaryAuthenticationType = GetPINType();
                }
                else if (objEmbeddedSettings.EnableUserPass)
                {
                    _primaryAuthenticationType = "UserPassword";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unrecognized PIN code types fall back to plain "PIN".
        /// </summary>
        private string GetPINType()
        {
            switch (objEmbeddedSettings.PinCodeType)
            {
                case AccessControl.AuthenticationPinCodeType.OnlyPinCode:
                    return "PIN";
                case AccessControl.AuthenticationPinCodeType.PinCodeAndPinSecure:
                    return "SecurePIN";
                default:
                    return "PIN";
            }
        }

        /// <summary>
        /// Only PhysicalAccessAndPinSecure yields the secure card type; every other value, known or
        /// not, gives "ProximityCard".
        /// </summary>
        private string GetCardType()
        {
            switch (objEmbeddedSettings.PhysicalAccessType)
            {
                case AccessControl.AuthenticationPhysicalAccessType.OnlyPhysicalAccess:
                    return "ProximityCard";
                case AccessControl.AuthenticationPhysicalAccessType.PhysicalAccessAndPinSecure:
                    return "SecureProximityCard";
                default:
                    return "ProximityCard";
            }
        }
    }
}
