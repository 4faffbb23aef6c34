/*
 * Holds access-control settings that XmlSerializer can read and write under fixed element names.
 * These cover which login methods are on, the physical-access and PIN modes, and which login is
 * shown first. UserPassAndPinEnable is computed from the two backing fields. Save assigns the
 * instance to AdvancedSettings.AccessControlSettings.AccessControl.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.tormeTro.Host.Business
{
    [Serializable]
    public class AccessControl
    {
        /// <summary>
        /// Values in all three enums start at 1, so a property left at its default of 0 matches
        /// none of the named members.
        /// </summary>
        public enum AuthenticationPhysicalAccessType
        {
            OnlyPhysicalAccess = 1,
            PhysicalAccessAndPinSecure = 2,
        }

        public enum AuthenticationPinCodeType
        {
            OnlyPinCode = 1,
            PinCodeAndPinSecure = 2,
        }

        public enum FisrtAuthenticationShow
        {
            UserAndPass = 1,
            PinCode = 2
        }

        private bool _enableUserPass;
        private bool _enablePIN;

        [XmlElement("EnableUserPass", typeof(bool))]
        public bool EnableUserPass
        {
            get
            {
                return _enableUserPass;
            }
            set
            {
                _enableUserPass = value;
            }
        }
        [XmlElement("EnablePIN", typeof(bool))]
        public bool EnablePIN
        {
            get
            {
                return _enablePIN;
            }
            set
            {
                _enablePIN = value;
            }
        }
        [XmlElement("EnablePhysicalAccess", typeof(bool))]
        public bool EnablePhysicalAccess { get; set; }
        [XmlElement("AllowAddPhysicalAccess", typeof(bool))]
        public bool AllowAddPhysicalAccess { get; set; }

        [XmlElement("PhysicalAccessType", typeof(AuthenticationPhysicalAccessType))]
        public AuthenticationPhysicalAccessType PhysicalAccessType { get; set; }
        [XmlElement("PinCodeType", typeof(AuthenticationPinCodeType))]
        public AuthenticationPinCodeType PinCodeType { get; set; }
        [XmlElement("FisrtAuthentication", typeof(FisrtAuthenticationShow))]
        public FisrtAuthenticationShow FisrtAuthentication { get; set; }
        /// <summary>
        /// True only when both user/password and PIN are enabled; because it has no setter,
        /// XmlSerializer does not write it out.
        /// </summary>
        public bool UserPassAndPinEnable
        {
            get
            {
                return this._enableUserPass && this._enablePIN;
            }
        }
        public void Save()
        {
            AdvancedSettings.AccessControlSettings.AccessControl = this;
        }
    }
}
