/*
 * Copies the proxy options from AdvancedSettings.SendFileSettings into read-only properties, which
 * change only when Load is called. Until then, and whenever the proxy is off in the settings,
 * Enabled is false. The server address is read whenever the proxy is enabled, and the user, domain
 * and password are read only when the settings also ask for credentials.
 */
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Business
{
    public class ProxySettings
    {
        private bool _enabled;
        private bool _needAuthentication;
        private string _user;
        private string _domain;
        private string _pass;
        private string _serverAddress;

        public string ServerAddress
        {
            get
            {
                return _serverAddress;
            }
        }

        public string Pass
        {
            get
            {
                return _pass;
            }
        }

        public string Domain
        {
            get
            {
                return _domain;
            }
        }

        public string User
        {
            get
            {
                return _user;
            }
        }

        public bool NeedAuthentication
        {
            get
            {
                return _needAuthentication;
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
        }

        /// <summary>
        /// Before Load runs, code reading this object sees no proxy and empty credentials.
        /// </summary>
        public ProxySettings()
        {
            _enabled = false;
            _needAuthentication = false;
            _user = string.Empty;
            _domain = string.Empty;
            _pass = string.Empty;
            // localhost stays the address unless a proxy is configured.
            _serverAddress = "localhost";
        }

        /// <summary>
        /// When UseProxy is off, only Enabled changes; the address and credentials keep whatever
        /// the constructor or an earlier Load set.
        /// </summary>
        public void Load()
        {
            _enabled = AdvancedSettings.SendFileSettings.UseProxy;

            if (_enabled)
            {
                // The credential flag is refreshed only while the proxy is enabled, so with the
                // proxy off it keeps its earlier value.
                _needAuthentication = AdvancedSettings.SendFileSettings.UseCredentials;
                _serverAddress = AdvancedSettings.SendFileSettings.ProxyServer;
                // Credentials are read only when both UseProxy and UseCredentials are set.
                if (_needAuthentication)
                {
                    _user = AdvancedSettings.SendFileSettings.ProxyUser;
                    _domain = AdvancedSettings.SendFileSettings.ProxyDomain;
                    _pass = AdvancedSettings.SendFileSettings.ProxyPassword;
                }
            }
        }
    }
}
