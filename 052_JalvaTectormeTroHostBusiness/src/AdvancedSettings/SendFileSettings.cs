/*
 * Exposes the file-sending and proxy configuration as static properties that read and write named
 * text values, mostly through ParametersDB and, for EnableSendFiles, through the current user's
 * registry. Every accessor creates its own ParametersDB and looks the key up again, so nothing is
 * cached and a change is seen by the next read. Setters perform an upsert: when Retrieve returns
 * null the key is taken to be absent and Insert is used, otherwise Update. Several getters write
 * their default back when the key is missing, so a first read can change the store. Values are
 * kept as text, and each property converts to and from its own type.
 */
using System;
using System.Management;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using System.Globalization;
using JalvaTec.Core.Security;
using Newtonsoft.Json;
using JalvaTec.Core.Data;
using JalvaTec.Core.Win32;
using System.Text;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// Every member declared here is static, so callers use the type name directly and no instance
    /// state is involved.
    /// </summary>
    public class SendFileSettings : Settings
    {
        /// <summary>
        /// A missing or blank value yields UTF-8. Otherwise the stored name goes to
        /// Encoding.GetEncoding, which throws ArgumentException for a name it does not know: a
        /// stored "utf-16" resolves to UTF-16, while "abc" throws.
        /// </summary>
        public static System.Text.Encoding MPSEncoding
        {
            get {
                string encodingName = new ParametersDB().Retrieve("MPSEncoding");

                if (string.IsNullOrWhiteSpace(encodingName))
                    return System.Text.Encoding.UTF8;

                return System.Text.Encoding.GetEncoding(encodingName);
            }
            // Setting UTF8 stores "utf-8", which is a different stored value from an empty one,
            // although both read back as UTF-8.
            set {
                ParametersDB paramDB = new ParametersDB();

                if (paramDB.Retrieve("MPSEncoding") == null)
                {
                    // WebName is stored so that GetEncoding can resolve it on the next read.
                    paramDB.Insert("MPSEncoding", value.WebName);
                }
                else
                {
                    paramDB.Update("MPSEncoding", value.WebName);
                }
            }
        }

        /// <summary>
        /// A missing key hands null to TryParse, which fails and yields false. Any text other than
        /// True or False, in any casing, also yields false. The setter writes "True" or "False",
        /// which TryParse reads back unchanged.
        /// </summary>
        public static bool UseProxy
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
            string value = paramDB.Retrieve("UseProxy");
				
            bool usePro;
            bool.TryParse(value, out usePro);

	return usePro;
            }

            set {

                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("UseProxy") == null)
                {
                    paramDB.Insert("UseProxy", value.ToString());
                }
                else
                {
                    paramDB.Update("UseProxy", value.ToString());
                }
            }
        }

        /// <summary>
        /// Unlike the other settings, this flag lives in the registry under the current-user hive,
        /// so it can differ between Windows accounts on the same machine.
        /// </summary>
        public static bool EnableSendFiles
        {
            get
            {
                // Convert.ToBoolean throws FormatException when the text read is not True or False
                // in some casing; for example, "1" fails rather than mapping to true.
                return Convert.ToBoolean(Registry.Read(RegistryRoot.CurrentUser, "Software\\JalvaTec\\tormeTro\\Host", "EnableSendFiles", "true").ToString());
            }

            set {

                Registry.Write(RegistryRoot.CurrentUser,"Software\\JalvaTec\\tormeTro\\Host" , "EnableSendFiles", value.ToString());
            }
        }

        /// <summary>
        /// A missing key means enabled, but text that TryParse rejects gives false. TryParse
        /// overwrites the initial true with false when it fails, so null gives true while "yes"
        /// gives false.
        /// </summary>
        public static bool EnableSendNSLFiles
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
                string value = paramDB.Retrieve("EnableSendNSLFiles");

                if (value == null)
                    return true;

                bool enableSend = true;
                bool.TryParse(value, out enableSend);

                return enableSend;
            }

            set
            {

                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("EnableSendNSLFiles") == null)
                {
                    paramDB.Insert("EnableSendNSLFiles", value.ToString());
                }
                else
                {
                    paramDB.Update("EnableSendNSLFiles", value.ToString());
                }
            }
        }

        /// <summary>
        /// Reading a missing key inserts an empty string, so after the first read the key exists
        /// and later writes go through Update.
        /// </summary>
        public static string ProxyServer
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
                string Server = paramDB.Retrieve("ProxyServer");

                if (Server == null)
                {
                    paramDB.Insert("ProxyServer", "");
                    return "";
                }
                else
                {
                    return Server;
                }
            }

            set
            {
                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("ProxyServer") == null)
                {
                    paramDB.Insert("ProxyServer", value);
                }
                else
                {
                    paramDB.Update("ProxyServer", value);
                }
            }
        }

        /// <summary>
        /// Uses the same parsing as UseProxy: a missing key or unparseable text reads as false.
        /// </summary>
        public static bool UseCredentials
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
                string value = paramDB.Retrieve("UseCredentials");

                bool usePro;
                bool.TryParse(value, out usePro);

                return usePro;
            }

            set
            {
                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("UseCredentials") == null)
                {
                    paramDB.Insert("UseCredentials", value.ToString());
                }
                else
                {
                    paramDB.Update("UseCredentials", value.ToString());
                }
            }
        }

        /// <summary>
        /// Like ProxyServer, the first read of a missing key seeds an empty string in the store.
        /// </summary>
        public static string ProxyDomain
        {
            get
            {
                ParametersDB proxyDB = new ParametersDB();
                string domain = proxyDB.Retrieve("ProxyDomain");

                if (domain == null)
                {
                    proxyDB.Insert("ProxyDomain", "");
                    return "";
                }
                else
                {
                    return domain;
                }
            }

            set
            {
                ParametersDB proxyDB = new ParametersDB();
                if (proxyDB.Retrieve("ProxyDomain") == null)
                {
                    proxyDB.Insert("ProxyDomain", value);
                }
                else
                {
                    proxyDB.Update("ProxyDomain", value);
                }
            }
        }

        /// <summary>
        /// The value is held only in encrypted form. The setter passes it through
        /// Cryptography.Encrypt and the getter through Decrypt with the same key string, so the two
        /// must stay identical or stored passwords can no longer be read back. Unlike the other
        /// proxy strings, a missing key returns an empty string without inserting anything.
        /// </summary>
        public static string ProxyPassword
        {
            get
            {
                ParametersDB proxyDB = new ParametersDB();
                string password = proxyDB.Retrieve("ProxyPassword");

                if (password == null)
                {
                    return "";
                }
                else
                {
                    return Cryptography.Decrypt("<ENCRYPTION_KEY>", password);
                }
            }

            set
            {
                ParametersDB proxyDB = new ParametersDB();
                if (proxyDB.Retrieve("ProxyPassword") == null)
                {
                    proxyDB.Insert("ProxyPassword", Cryptography.Encrypt("<ENCRYPTION_KEY>", value));
                }
                else
                {
                    proxyDB.Update("ProxyPassword", Cryptography.Encrypt("<ENCRYPTION_KEY>", value));
                }
            }
        }

        /// <summary>
        /// Like ProxyServer and ProxyDomain, the first read of a missing key seeds an empty string
        /// in the store.
        /// </summary>
        public static string ProxyUser
        {
            get
            {
                ParametersDB proxyDB = new ParametersDB();
                string user = proxyDB.Retrieve("ProxyUser");

                if (user == null)
                {
                    proxyDB.Insert("ProxyUser", "");
                    return "";
                }
                else
                {
                    return user;
                }
            }

            set
            {
                ParametersDB proxyDB = new ParametersDB();
                if (proxyDB.Retrieve("ProxyUser") == null)
                {
                    proxyDB.Insert("ProxyUser", value);
                }
                else
                {
                    proxyDB.Update("ProxyUser", value);
                }
            }
        }

        /// <summary>
        /// A missing key or text other than True or False reads as false, because TryParse reports
        /// false on failure.
        /// </summary>
        public static bool IsBackupFilesNPL
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
            string value = paramDB.Retrieve("IsBackupFilesNPL");
				
            bool isBackupFilesNPL;
            bool.TryParse(value, out isBackupFilesNPL);

	return isBackupFilesNPL;
            }

            set {
                ParametersDB paramDB = new ParametersDB();

                if (paramDB.Retrieve("IsBackupFilesNPL") == null)
                {
                    paramDB.Insert("IsBackupFilesNPL", value.ToString());
                }
                else
                {
                    paramDB.Update("IsBackupFilesNPL", value.ToString());
                }
            }
        }

        /// <summary>
        /// A missing key seeds "50" and returns 50. Non-numeric stored text makes Convert.ToInt32
        /// throw FormatException.
        /// </summary>
        public static int MaxRequestSize
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
                string value = paramDB.Retrieve("MaxRequestSize");

                if (value == null)
                {
                    paramDB.Insert("MaxRequestSize", "50");

                    return 50;
                }

                return Convert.ToInt32(value);
            }
            set
            {
                // The value is replaced before the store lookup so that Insert and Update both
                // receive it. As a result 0 can never be stored, while negative numbers pass
                // through unchanged.
                if (value == 0)
                {
                    value = 50;
                }

                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("MaxRequestSize") == null)
                {
                    paramDB.Insert("MaxRequestSize", value.ToString());
                }
                else
                {
                    paramDB.Update("MaxRequestSize", value.ToString());
                }
            }
        }

        /// <summary>
        /// Stored as the enum's integer rather than its name; Enum.Parse accepts that numeric text
        /// as well as a member name. When the key is missing, the getter calls its own setter,
        /// which finds the key absent again and inserts Interval, and then Interval is returned.
        /// </summary>
        public static SendTimeType SendTimeType
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
                string sendTimeType = paramDB.Retrieve("SendTimeType");

                if (sendTimeType != null)
                {
                    return (SendTimeType)Enum.Parse(typeof(SendTimeType), sendTimeType);
                }
                else
                {
                    SendTimeType = SendTimeType.Interval;

                    return SendTimeType.Interval;
                }
            }
            set
            {
                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("SendTimeType") == null)
                {
                    paramDB.Insert("SendTimeType", ((int)value).ToString());
                }
                else
                {
                    paramDB.Update("SendTimeType", ((int)value).ToString());
                }
            }
        }

        /// <summary>
        /// The first read of a missing key seeds 60, while the setter replaces 0 with 5. A fresh
        /// store therefore starts at 60, but writing 0 leaves 5.
        /// </summary>
        public static int NplConsolitationInterval
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
                string value = paramDB.Retrieve("NplConsolitationInterval");

                if (value == null)
                {
                    paramDB.Insert("NplConsolitationInterval", "60");

                    return 60;
                }

                return Convert.ToInt32(value);
            }
            set
            {
                if (value == 0)
                {
                    value = 5;
                }

                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("NplConsolitationInterval") == null)
                {
                    paramDB.Insert("NplConsolitationInterval", value.ToString());
                }
                else
                {
                    paramDB.Update("NplConsolitationInterval", value.ToString());
                }
            }
        }

        /// <summary>
        /// Written as "yyyy/MM/dd HH:mm" in the invariant culture and parsed back with the same
        /// culture, so seconds are dropped: 14:30:45 reads back as 14:30:00.
        /// </summary>
        public static DateTime SendSpecificHour
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
                string sendSpecificHour = paramDB.Retrieve("SendSpecificHour");

                if (sendSpecificHour == null)
                {
                    // A missing key is seeded through the setter, which stores "2013/04/01 00:00"
                    // and then returns the same date.
                    SendSpecificHour = new DateTime(2013, 4, 1);
                    return new DateTime(2013, 4, 1);
                }
                else
                {
                    return Convert.ToDateTime(sendSpecificHour, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("SendSpecificHour") == null)
                {
                    paramDB.Insert("SendSpecificHour", value.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    paramDB.Update("SendSpecificHour", value.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Only the time of day is stored, as "HH:mm", so any date part written is lost. Parsing a
        /// time-only string gives the current date with that time.
        /// </summary>
        public static DateTime SendInterval
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
                string sendInterval = paramDB.Retrieve("SendInterval");

                if (sendInterval == null)
                {
                    // The default of 1 April 2013 plus four hours is written as "04:00". This
                    // first call returns the 2013 date, but later reads return today at 04:00.
                    SendInterval = new DateTime(2013, 4, 1).AddHours(4);
                    return new DateTime(2013, 4, 1).AddHours(4);
                }
                else
                {
                    return Convert.ToDateTime(sendInterval, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("SendInterval") == null)
                {
                    paramDB.Insert("SendInterval", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }
                else
                {
                    paramDB.Update("SendInterval", value.ToString("HH:mm", CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// A missing key seeds 1, and the setter maps 0 to 1, so the store default and the zero
        /// replacement agree.
        /// </summary>
        public static int NpaSendInterval
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
                string value = paramDB.Retrieve("NpaSendInterval");

                if (value == null)
                {
                    paramDB.Insert("NpaSendInterval", "1");

                    return 1;
                }

                return Convert.ToInt32(value);
            }
            set
            {
                if (value == 0)
                {
                    value = 1;
                }

                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("NpaSendInterval") == null)
                {
                    paramDB.Insert("NpaSendInterval", value.ToString());
                }
                else
                {
                    paramDB.Update("NpaSendInterval", value.ToString());
                }
            }
        }

        /// <summary>
        /// Follows the same rules as NpaSendInterval under its own key: a missing key seeds 1, and
        /// writing 0 stores 1.
        /// </summary>
        public static int NplNslSendInterval
        {
            get
            {
                ParametersDB paramDB = new ParametersDB();
                string value = paramDB.Retrieve("NplNslSendInterval");

                if (value == null)
                {
                    paramDB.Insert("NplNslSendInterval", "1");

                    return 1;
                }

                return Convert.ToInt32(value);
            }
            set
            {
                if (value == 0)
                {
                    value = 1;
                }

                ParametersDB paramDB = new ParametersDB();
                if (paramDB.Retrieve("NplNslSendInterval") == null)
                {
                    paramDB.Insert("NplNslSendInterval", value.ToString());
                }
                else
                {
                    paramDB.Update("NplNslSendInterval", value.ToString());
                }
            }
        }
    }

}
