using System;
using System.Globalization;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// Host-wide settings. The installation values (PathInstall, Version, DataProviderType, the
    /// connection string, MPSHostKey, WorkFolder) and the flags the recovery tool copies from the
    /// host key (NewAuthentication, FixedSyncTime) live in the registry, where the installer and
    /// the DB manager write them; every other value is a row of the Parameters table, read and
    /// written on each access like the AdvancedSettings classes that derive from this one.
    /// </summary>
    public class Settings
    {
        private const string HostKey = @"Software\JalvaTec\tormeTro\Host";
        private const string DateFormat = "yyyy/MM/dd HH:mm:ss";

        #region Registry

        /// <summary>
        /// Root folder for logs, traces, events and files to send (HKLM\Software\JalvaTec).
        /// </summary>
        public static string WorkFolder
        {
            get { return Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec", "WorkFolder", "")); }
        }

        public static string PathInstall
        {
            get { return Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, HostKey, "PathInstall", "")); }
        }

        public static string Version
        {
            get { return Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, HostKey, "Version", "")); }
        }

        /// <summary>
        /// The number the DB manager writes ("1" to "4"); an empty or unknown value is NotConfig.
        /// </summary>
        public static DataProviderType DataProviderType
        {
            get
            {
                int value;
                int.TryParse(Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, HostKey, "DataProviderType", "")), out value);

                return Enum.IsDefined(typeof(DataProviderType), value) ? (DataProviderType)value : DataProviderType.NotConfig;
            }
        }

        /// <summary>
        /// SQL Server connection string with the password decrypted. The setter takes
        /// "user|||password|||database|||server" and stores the same string
        /// DbHostCreateManager.WriteConnectionString writes, with the password encrypted.
        /// </summary>
        public static string PrintersMonitorConnectString
        {
            get { return ReadConnectString("PrintersMonitorConnectString"); }
            set { WriteConnectString("PrintersMonitorConnectString", value); }
        }

        public static bool NewAuthentication
        {
            get { return GetRegistryBool("NewAuthentication"); }
            set { Registry.Write(RegistryRoot.LocalMachine, HostKey, "NewAuthentication", value.ToString()); }
        }

        /// <summary>
        /// When set, the cache sync runs its server synchronization only around midnight.
        /// </summary>
        public static bool FixedSyncTime
        {
            get { return GetRegistryBool("FixedSyncTime"); }
        }

        public static string MPSHostKey
        {
            get { return Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, HostKey, "MPSHostKey", "")); }
            set { Registry.Write(RegistryRoot.LocalMachine, HostKey, "MPSHostKey", value ?? string.Empty); }
        }

        /// <summary>
        /// A connection string kept under the host key, with the password decrypted (also read
        /// by the cache's settings).
        /// </summary>
        public static string ReadConnectString(string valueName)
        {
            string connectString = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, HostKey, valueName, ""));
            int start = connectString.IndexOf("Password=", StringComparison.OrdinalIgnoreCase);

            if (start < 0)
                return connectString;

            start += "Password=".Length;
            int end = connectString.IndexOf(";", start);
            if (end < 0)
                end = connectString.Length;

            return connectString.Substring(0, start)
                   + Cryptography.Decrypt(connectString.Substring(start, end - start))
                   + connectString.Substring(end);
        }

        /// <summary>
        /// Stores "user|||password|||database|||server" under the host key as a SQL Server
        /// connection string with the password encrypted.
        /// </summary>
        public static void WriteConnectString(string valueName, string value)
        {
            string[] parts = value.Split(new[] { "|||" }, StringSplitOptions.None);

            string connectString = "Data Source=" + parts[3] + "; Initial Catalog=" + parts[2] + ";Application Name =tormeTroHost; User Id=" + parts[0]
                                   + "; Password=" + Cryptography.Encrypt(parts[1]) + ";";
            Registry.Write(RegistryRoot.LocalMachine, HostKey, valueName, connectString);
        }

        /// <summary>
        /// A registry flag of the host key; missing or not "True"/"False" reads as false.
        /// </summary>
        private static bool GetRegistryBool(string name)
        {
            bool value;
            return bool.TryParse(Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, HostKey, name, "")), out value) && value;
        }

        #endregion

        #region Parameters table

        /// <summary>
        /// Stored as its number; with no row the value is 0, which is none of the three modes.
        /// </summary>
        public static ServerType ServerType
        {
            get { return (ServerType)GetInt("ServerType", 0); }
            set { Set("ServerType", ((int)value).ToString()); }
        }

        public static HostMonitoringConfigurationMode HostMonitoringConfigurationMode
        {
            get { return (HostMonitoringConfigurationMode)GetInt("HostMonitoringConfigurationMode", (int)HostMonitoringConfigurationMode.Local); }
            set { Set("HostMonitoringConfigurationMode", ((int)value).ToString()); }
        }

        /// <summary>
        /// Schema version of the host database written by the DB manager's scripts; a database
        /// without the row is at version 1.
        /// </summary>
        public static int DataBaseVersion
        {
            get { return GetInt("DataBaseVersion", 1); }
        }

        public static DateTime LastCommunication360
        {
            get { return GetDate("LastCommunication360"); }
            set { SetDate("LastCommunication360", value); }
        }

        public static DateTime LastCommunicationMPS
        {
            get { return GetDate("LastCommunicationMPS"); }
            set { SetDate("LastCommunicationMPS", value); }
        }

        public static DateTime TimeToExecuteDiscoveryPrinters
        {
            get { return GetDate("TimeToExecuteDiscoveryPrinters"); }
            set { SetDate("TimeToExecuteDiscoveryPrinters", value); }
        }

        public static DateTime DiscoveryPrintersLastExecution
        {
            get { return GetDate("DiscoveryPrintersLastExecution"); }
            set { SetDate("DiscoveryPrintersLastExecution", value); }
        }

        /// <summary>
        /// Extra discovery times, separated by '¬' (see HostMonitorationSchedule).
        /// </summary>
        public static string SchedulePrintersSearch
        {
            get { return Get("SchedulePrintersSearch") ?? string.Empty; }
            set { Set("SchedulePrintersSearch", value); }
        }

        /// <summary>
        /// Monitoring windows, entries separated by '|' and fields by '¬' (see
        /// HostMonitorationInterval).
        /// </summary>
        public static string MonitorationsIntervals
        {
            get { return Get("MonitorationsIntervals") ?? string.Empty; }
            set { Set("MonitorationsIntervals", value); }
        }

        /// <summary>
        /// The entry new printers get; null until one is chosen.
        /// </summary>
        public static SnmpEntry DefaultSnmpEntry
        {
            get
            {
                int id = GetInt("DefaultSnmpEntry", 0);
                return id == 0 ? null : SnmpEntry.GetSnmpEntry(id);
            }
            set { Set("DefaultSnmpEntry", value == null ? "0" : value.Id.ToString()); }
        }

        public static HttpCredential DefaultHttpCredential
        {
            get
            {
                int id = GetInt("DefaultHttpCredential", 0);
                return id == 0 ? null : HttpCredential.GetHttpCredential(id);
            }
            set { Set("DefaultHttpCredential", value == null ? "0" : value.Id.ToString()); }
        }

        public static bool EnablePrintersByContract
        {
            get { return GetBool("EnablePrintersByContract", false); }
            set { Set("EnablePrintersByContract", value.ToString()); }
        }

        public static bool GetDeviceNamedFromDeviceMIB
        {
            get { return GetBool("GetDeviceNamedFromDeviceMIB", false); }
            set { Set("GetDeviceNamedFromDeviceMIB", value.ToString()); }
        }

        public static bool IsToForceTimeZoneLocal
        {
            get { return GetBool("IsToForceTimeZoneLocal", false); }
            set { Set("IsToForceTimeZoneLocal", value.ToString()); }
        }

        /// <summary>
        /// Time zone id written into NSL and NPA files when IsToForceTimeZoneLocal is set.
        /// </summary>
        public static int TimeZoneLocal
        {
            get { return GetInt("TimeZoneLocal", 0); }
            set { Set("TimeZoneLocal", value.ToString()); }
        }

        public static bool BlockedUsersEnabled
        {
            get { return GetBool("BlockedUsersEnabled", false); }
            set { Set("BlockedUsersEnabled", value.ToString()); }
        }

        /// <summary>
        /// Kept as one '|'-separated row.
        /// </summary>
        public static string[] BlockedUsers
        {
            get { return (Get("BlockedUsers") ?? string.Empty).Split('|'); }
            set { Set("BlockedUsers", string.Join("|", value ?? new string[0])); }
        }

        public static string[] BlockedPrinters
        {
            get { return (Get("BlockedPrinters") ?? string.Empty).Split('|'); }
            set { Set("BlockedPrinters", string.Join("|", value ?? new string[0])); }
        }

        /// <summary>
        /// Title put on every consolidated job when not empty.
        /// </summary>
        public static string ForcedTitle
        {
            get { return Get("ForcedTitle") ?? string.Empty; }
            set { Set("ForcedTitle", value); }
        }

        public static int HostDefaultTab
        {
            get { return GetInt("HostDefaultTab", 1); }
            set { Set("HostDefaultTab", value.ToString()); }
        }

        public static int AmountPrintersDevicesByNSL
        {
            get { return GetInt("AmountPrintersDevicesByNSL", 100); }
            set { Set("AmountPrintersDevicesByNSL", value.ToString()); }
        }

        /// <summary>
        /// Seconds allowed for an LDAPS bind.
        /// </summary>
        public static int LdapsTimeout
        {
            get { return GetInt("LdapsTimeout", 30); }
            set { Set("LdapsTimeout", value.ToString()); }
        }

        /// <summary>
        /// -1 until the first printers synchronization with MPS.
        /// </summary>
        public static int MPSPrintersToMonitorSynchronizationID
        {
            get { return GetInt("MPSPrintersToMonitorSynchronizationID", -1); }
            set { Set("MPSPrintersToMonitorSynchronizationID", value.ToString()); }
        }

        /// <summary>
        /// The MPS enterprise key where the server settings keep it: a Cloud server shares its one
        /// key between MPS and 360, a Hybrid server keeps its own MPS key, any other has none.
        /// </summary>
        public static string MPSEnterpriseKey
        {
            get
            {
                switch (ServerType)
                {
                    case ServerType.Cloud: return CloudTormetro.EnterpriseKeyCloud;
                    case ServerType.Hybrid: return HybridTormetro.EnterpriseKeyMPS;
                    default: return string.Empty;
                }
            }
        }

        /// <summary>
        /// Last ID given to a printer added by hand to the contracts; they count on from 1,000,000,
        /// so they stay apart from the host's printer IDs that the contracts keep beside them.
        /// </summary>
        public static int ContractsPrintersLastID
        {
            get { return GetInt("ContractsPrintersLastID", 1000000); }
            set { Set("ContractsPrintersLastID", value.ToString()); }
        }

        public static bool AllowAuhtFromSystemDomain
        {
            get { return GetBool("AllowAuhtFromSystemDomain", false); }
            set { Set("AllowAuhtFromSystemDomain", value.ToString()); }
        }

        /// <summary>
        /// Kept as JSON; a host without the row gets contingency disabled.
        /// </summary>
        public static AuthenticationContingency AuthenticationContingency
        {
            get
            {
                string json = Get("AuthenticationContingency");
                return string.IsNullOrEmpty(json) ? new AuthenticationContingency() : JsonConvert.DeserializeObject<AuthenticationContingency>(json);
            }
            set { Set("AuthenticationContingency", JsonConvert.SerializeObject(value)); }
        }

        public static bool UseAuthenticationContingency
        {
            get { return GetBool("UseAuthenticationContingency", false); }
            set { Set("UseAuthenticationContingency", value.ToString()); }
        }

        /// <summary>
        /// Minutes between two synchronizations of the cache sync service with the server.
        /// </summary>
        public static int SyncTormeTroServerInterval
        {
            get { return GetInt("SyncTormeTroServerInterval", 5); }
            set { Set("SyncTormeTroServerInterval", value.ToString()); }
        }

        /// <summary>
        /// Hours between two sends of the releaser printers to the server.
        /// </summary>
        public static int TimeToSendReleaserLicensePrinters
        {
            get { return GetInt("TimeToSendReleaserLicensePrinters", 24); }
            set { Set("TimeToSendReleaserLicensePrinters", value.ToString()); }
        }

        /// <summary>
        /// Hours between two checks of the local releaser printers.
        /// </summary>
        public static int TimeToVerifyLocalReleaserLicensePrinters
        {
            get { return GetInt("TimeToVerifyLocalReleaserLicensePrinters", 24); }
            set { Set("TimeToVerifyLocalReleaserLicensePrinters", value.ToString()); }
        }

        public static bool DisableDomainSync
        {
            get { return GetBool("DisableDomainSync", false); }
            set { Set("DisableDomainSync", value.ToString()); }
        }

        /// <summary>
        /// JSON list of the integrated domains, as received from the data center; empty until
        /// first saved.
        /// </summary>
        public static string IntegratedDomains
        {
            get { return Get("IntegratedDomains") ?? string.Empty; }
            set { Set("IntegratedDomains", value); }
        }

        #endregion

        #region Parameters helpers

        protected static string Get(string name)
        {
            return new ParametersDB().Retrieve(name);
        }

        protected static void Set(string name, string value)
        {
            Parameters.Set(name, value ?? string.Empty);
        }

        protected static int GetInt(string name, int defaultValue)
        {
            int value;
            return int.TryParse(Get(name), out value) ? value : defaultValue;
        }

        protected static bool GetBool(string name, bool defaultValue)
        {
            bool value;
            return bool.TryParse(Get(name), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Same "yyyy/MM/dd HH:mm:ss" text as the importer settings; no row is DateTime.MinValue.
        /// </summary>
        protected static DateTime GetDate(string name)
        {
            string value = Get(name);
            return string.IsNullOrEmpty(value) ? DateTime.MinValue : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        protected static void SetDate(string name, DateTime value)
        {
            Set(name, value.ToString(DateFormat, CultureInfo.InvariantCulture));
        }

        #endregion
    }
}
