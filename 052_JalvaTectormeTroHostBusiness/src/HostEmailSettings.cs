/*
 * Exposes the host's e-mail settings as static properties. Each is read from and written to a
 * named row through a new ParametersDB on every access, so nothing is cached between calls.
 * Getters turn a missing row into an empty string, except the SSL flag, which inserts false when
 * its row is missing. Setters check whether the row exists and then insert or update it. The user
 * name has its apostrophes doubled before storage, and the password is kept encrypted with the
 * class's fixed key.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using System;
using System.Net.Security;

namespace JalvaTec.tormeTro.Host.Business
{
    public class HostEmailSettings
    {
        /// <summary>
        /// Shared by the password getter and setter; changing it makes passwords already stored
        /// decrypt with the wrong key.
        /// </summary>
        private const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        public static String EmailServerAddress
        {
            get
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                // A null from Retrieve is taken to mean the row does not exist; every setter uses
                // the same test to choose between Insert and Update.
                string retValue = hostSettingsDB.Retrieve("EmailServerAddress");
                if (retValue == null)
                {
                    return string.Empty;
                }
                return retValue;
            }
            set
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                if (hostSettingsDB.Retrieve("EmailServerAddress") == null)
                {
                    hostSettingsDB.Insert("EmailServerAddress", value);
                }
                else
                {
                    hostSettingsDB.Update("EmailServerAddress", value);
                }
            }
        }

        public static String EmailServerPort
        {
            get
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                string retValue = hostSettingsDB.Retrieve("EmailServerPort");
                if (retValue == null)
                {
                    return string.Empty;
                }
                return retValue;
            }
            set
            {
                // Stored as text with no check that it is numeric.
                ParametersDB hostSettingsDB = new ParametersDB();
                if (hostSettingsDB.Retrieve("EmailServerPort") == null)
                {
                    hostSettingsDB.Insert("EmailServerPort", value);
                }
                else
                {
                    hostSettingsDB.Update("EmailServerPort", value);
                }
            }
        }

        public static String EmailAuthenticationUser
        {
            get
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                String retValue = hostSettingsDB.Retrieve("EmailAuthenticationUser");
                if (retValue == null)
                {
                    return string.Empty;
                }
                return retValue;
            }
            set
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                if (hostSettingsDB.Retrieve("EmailAuthenticationUser") == null)
                {
                    // Each apostrophe is doubled before storing, so a'b is stored as a''b; a null
                    // value throws at Replace.
                    hostSettingsDB.Insert("EmailAuthenticationUser", value.Replace("'", "''"));
                }
                else
                {
                    hostSettingsDB.Update("EmailAuthenticationUser", value.Replace("'", "''"));
                }
            }
        }

        public static String EmailAuthenticationPass
        {
            get
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                String retValue = hostSettingsDB.Retrieve("EmailAuthenticationPass");
                // Null and empty both come back as empty without calling Decrypt, which matches
                // the setter storing an empty string unencrypted.
                if (String.IsNullOrEmpty(retValue))
                    return string.Empty;

                return JalvaTec.Core.Security.Cryptography.Decrypt(EncryptionKey, retValue);
            }
            set
            {                
                ParametersDB hostSettingsDB = new ParametersDB();
                // Empty or null input is stored as an empty string instead of an encrypted value,
                // so the getter can recognise an unset password.
                String  encrypValue = string.IsNullOrEmpty(value) ? string.Empty : JalvaTec.Core.Security.Cryptography.Encrypt(EncryptionKey, value);

                if (hostSettingsDB.Retrieve("EmailAuthenticationPass") == null)
                {
                    hostSettingsDB.Insert("EmailAuthenticationPass", encrypValue);
                }
                else
                {
                    hostSettingsDB.Update("EmailAuthenticationPass", encrypValue);
                }
            }
        }

        public static bool EmailAuthenticationWithSSL
        {
            get
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                String retValue = hostSettingsDB.Retrieve("EmailAuthenticationWithSSL");
                // Reading this property has a side effect: a missing row is created holding false.
                if (retValue == null)
                {
                    hostSettingsDB.Insert("EmailAuthenticationWithSSL", "false");
                    return false;
                }
                // Convert.ToBoolean ignores case, so both the inserted false and the True or False
                // written by the setter parse; any other text throws FormatException.
                return Convert.ToBoolean(retValue);
            }
            set
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                if (hostSettingsDB.Retrieve("EmailAuthenticationWithSSL") == null)
                {
                    // bool.ToString gives True or False.
                    hostSettingsDB.Insert("EmailAuthenticationWithSSL", value.ToString());
                }
                else
                {
                    hostSettingsDB.Update("EmailAuthenticationWithSSL", value.ToString());
                }
            }
        }

        public static String EmailOrigin
        {
            get
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                string retValue = hostSettingsDB.Retrieve("EmailOrigin");
                if (retValue == null)
                {
                    return string.Empty;
                }
                return retValue;
            }
            set
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                if (hostSettingsDB.Retrieve("EmailOrigin") == null)
                {
                    hostSettingsDB.Insert("EmailOrigin", value);
                }
                else
                {
                    hostSettingsDB.Update("EmailOrigin", value);
                }
            }
        }

        /// <summary>
        /// Follows the same retrieve-or-empty pattern; the stored text is returned without any
        /// address check.
        /// </summary>
        public static String EmailCopyTo
        {
            get
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                string retValue = hostSettingsDB.Retrieve("EmailCopyTo");
                if (retValue == null)
                {
                    return string.Empty;
                }
                return retValue;
            }
            set
            {
                ParametersDB hostSettingsDB = new ParametersDB();
                if (hostSettingsDB.Retrieve("EmailCopyTo") == null)
                {
                    hostSettingsDB.Insert("EmailCopyTo", value);
                }
                else
                {
                    hostSettingsDB.Update("EmailCopyTo", value);
                }
            }
        }
    }
}
