/*
 * Holds the user-importer settings for directory access and runs the connection checks built on
 * them. On construction it builds the work and install folder paths and makes sure the accounts
 * folder exists. It then copies the directory settings from UserImporterSettings into its own
 * properties and loads the OU filter list from a binary file in that folder. TestConnection pings
 * the server, then checks access by provider and SSL flag: either a DirectoryEntry with a search,
 * or an LdapConnection bind in Authenticate. OrganizationalUnit and Property read their connection
 * data from these properties, and failures leave a resource text in MsgError and return false.
 */
using System;
using System.Collections.Generic;
using System.IO;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.Core.Net;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.Metadata.UserImporter;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD
{
    /// <summary>
    /// Settings are read once, in the constructor; changing a property afterwards affects only this
    /// instance and later calls that read it.
    /// </summary>
    public class Manager
    {
        #region Private Attributes

        private string _workFolder;
        private string _dataADImporterFolder;
        private string _pathInstall;
        private string _accountsADFolder;

        private int _adImportType;
        private UserImporterSettings.Type _adSyncInterval;
        private int _adSyncSendDay;
        private int _adAccessProvider;
        private string _adServerAddress;
        private string _adDomain;
        private string _adUsername;
        private string _adPassword;
        private string _adDirectoryEntryPath;
        private string _adPropertyName;
        private bool _adImportUsersWithoutProperty;
        private AccountsHistoryBehavior _adAssingJobs;
        /// <summary>
        /// Holds the text of the last failure; InitializeManager sets it to empty only after the
        /// folder check passes, so a folder failure keeps its message.
        /// </summary>
        private string _msgError;

        private int _adPageSize;
        private int _adSizeLimit;
        private int _adFullNameOrigin;
        private string _adPropertyFullName;
        private DateTime _adSyncSendHour;
        private string _adCodePropertie;
        private bool _adImportWithAccounts;
        private bool _adIsToImportAccount;

        /// <summary>
        /// Writes diagnostic lines to UsersADByOU.txt; it is created after InitializeManager, so
        /// that method must not trace.
        /// </summary>
        private TraceHelper _traceHelper;

        #endregion

        #region Public Properties

        public string WorkFolder
        {
            get { return _workFolder; }
            set { _workFolder = value; }
        }

        public string DataADImporterFolder
        {
            get { return _dataADImporterFolder; }
            set { _dataADImporterFolder = value; }
        }

        public string PathInstall
        {
            get { return _pathInstall; }
            set { _pathInstall = value; }
        }

        public string AccountsADFolder
        {
            get { return _accountsADFolder; }
            set { _accountsADFolder = value; }
        }

        public int ADImportType
        {
            get { return _adImportType; }
            set { _adImportType = value; }
        }

        public UserImporterSettings.Type ADSyncInterval
        {
            get { return _adSyncInterval; }
            set { _adSyncInterval = value; }
        }

        public int ADSyncSendDay
        {
            get { return _adSyncSendDay; }
            set { _adSyncSendDay = value; }
        }

        public int ADAccessProvider
        {
            get { return _adAccessProvider; }
            set { _adAccessProvider = value; }
        }

        public string ADServerAddress
        {
            get { return _adServerAddress; }
            set { _adServerAddress = value; }
        }

        public string ADDomain
        {
            get { return _adDomain; }
            set { _adDomain = value; }
        }

        public string ADUsername
        {
            get { return _adUsername; }
            set { _adUsername = value; }
        }

        public string ADPassword
        {
            get { return _adPassword; }
            set { _adPassword = value; }
        }

        public string ADDirectoryEntryPath
        {
            get { return _adDirectoryEntryPath; }
            set { _adDirectoryEntryPath = value; }
        }

        public string ADPropertyName
        {
            get { return _adPropertyName; }
            set { _adPropertyName = value; }
        }

        public bool ADImportUsersWithoutProperty
        {
            get { return _adImportUsersWithoutProperty; }
            set { _adImportUsersWithoutProperty = value; }
        }

        public AccountsHistoryBehavior ADAssingJobs
        {
            get { return _adAssingJobs; }
            set { _adAssingJobs = value; }
        }

        /// <summary>
        /// Read-only, since only this class's own checks set it.
        /// </summary>
        public string MsgError
        {
            get { return _msgError; }
        }

        public int ADPageSize
        {
            get { return _adPageSize; }
            set { _adPageSize = value; }
        }

        public int ADSizeLimit
        {
            get { return _adSizeLimit; }
            set { _adSizeLimit = value; }
        }

        public int ADFullNameOrigin
        {
            get { return _adFullNameOrigin; }
            set { _adFullNameOrigin = value; }
        }

        public string ADPropertyFullName
        {
            get { return _adPropertyFullName; }
            set { _adPropertyFullName = value; }
        }

        public DateTime AdSyncSendHour
        {
            get { return _adSyncSendHour; }
            set { _adSyncSendHour = value; }
        }

        public string ADCodePropertie
        {
            get { return _adCodePropertie; }
            set { _adCodePropertie = value; }
        }

        public bool ADImportWithAccounts
        {
            get { return _adImportWithAccounts; }
            set { _adImportWithAccounts = value; }
        }

        public bool ADIsToImportAccount
        {
            get { return _adIsToImportAccount; }
            set { _adIsToImportAccount = value; }
        }

        public string ADBaseDN { get; set; }

        public bool ADUseSSL { get; set; }

        public bool ADValidateCertificate { get; set; }

        public int ADPort { get; set; }

        /// <summary>
        /// Loaded from ListOUFilter.dat during setup; stays null when InitializeManager stops early
        /// at the folder check.
        /// </summary>
        public List<string> CheckedListOUFilter { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The bool from InitializeManager is discarded, so callers can only detect a folder
        /// failure through MsgError.
        /// </summary>
        public Manager()
        {
            InitializeManager();
            _traceHelper = new TraceHelper("UsersADByOU.txt");
        }

        /// <summary>
        /// Order matters: the folders are checked first, and on failure it returns false before any
        /// setting is read, leaving every directory field at its default (null, 0 or false).
        /// </summary>
        private bool InitializeManager()
        {
            _workFolder = Settings.WorkFolder;
            _pathInstall = Settings.PathInstall;
            // Paths are joined with a literal backslash, e.g. a PathInstall of C:\App gives
            // C:\App\Wizards\DataADImporter.
            _dataADImporterFolder = _pathInstall + @"\Wizards\DataADImporter";
            // This is the folder VerifyFolders creates and the one ListOUFilter.dat is read from
            // below.
            _accountsADFolder = _workFolder + @"\Importer\Users";

            if (!VerifyFolders())
            {
                return false;
            }

            _adImportType = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdImportType;
            _adSyncInterval = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdIntervalType;
            _adSyncSendDay = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdDay;
            _adSyncSendHour = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdHour;
            // The history behaviour is stored as text; Enum.Parse throws when it names no member
            // of AccountsHistoryBehavior, and nothing here catches that, so the constructor fails.
            _adAssingJobs = (AccountsHistoryBehavior)Enum.Parse(typeof(AccountsHistoryBehavior),
                                                                JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.
                                                                    AdHistoryAccounting);
            _adAccessProvider = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdAccessProvider;
            _adServerAddress = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdServerAddress;
            _adDomain = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdDomain;
            _adUsername = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdUsername;
            _adPassword = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdPassword;
            _adDirectoryEntryPath = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdDirectoryEntryPath;
            _adPropertyName = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdPropertyName;
            _adImportUsersWithoutProperty =
                JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.
                    AdImportUsersWithoutProperty;
            _msgError = String.Empty;
            _adPageSize = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdPageSize;
            _adSizeLimit = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdSizeLimit;
            _adFullNameOrigin = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdFullNameOrigin;
            _adPropertyFullName =
                JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdPropertyFullName;
            ADBaseDN = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.AdBaseDN;
            ADPort = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.ADPort;
            ADUseSSL = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.ADUseSSL;
            ADValidateCertificate =
                JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.ADValidateCertificate;
            // The file path is rebuilt from Settings.WorkFolder and matches _accountsADFolder plus
            // the file name.
            CheckedListOUFilter =
                ObjectExtension.FromBinaryToObject<List<string>>(Settings.WorkFolder + @"\Importer\Users\ListOUFilter.dat");

            return true;
        }

        #endregion
        #region Interface Methods

        /// <summary>
        /// Stops the host service and then starts it; if the stop does not report Success, the
        /// start is never tried. Both failures store the same resource key in MsgError.
        /// </summary>
        public bool RestartService()
        {
            ServiceControl myServiceControl = new ServiceControl();

            if (myServiceControl.StopService("tormeTroHostService") != ServiceControl.ActionServiceStatus.Success)
            {
                _msgError = "TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore";
                return false;
            }

            if (myServiceControl.StartService("tormeTroHostService") != ServiceControl.ActionServiceStatus.Success)
            {
                _msgError = "TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any exception while checking or creating the folder is caught and turned into a
        /// localized message ending with the folder path.
        /// </summary>
        private bool VerifyFolders()
        {
            try
            {
                if (!Directory.Exists(_accountsADFolder))
                    Directory.CreateDirectory(_accountsADFolder);
            }
            catch
            {
                _msgError = ResourceHelper.GetString("ErrorInitializeFolder") + ": " + _accountsADFolder;
                return false;
            }

            return true;
        }

        /// <summary>
        /// A failed ping records a trace line and a message. The directory check below then runs
        /// regardless, and the provider decides how it is done.
        /// </summary>
        public bool TestConnection()
        {
            var bResult = false;

            if (!NetworkTools.DoPing(_adServerAddress))
            {
                _traceHelper.Write("Erro ao efetuar ping no servidor");
                _msgError = ResourceHelper.GetString("ConnectionWithFromADfailled");
            }
            else
            {
                bResult = true;
            }

            try
            {
                // Any value other than OpenLDAPProtocolAccess, including
                // ActiveDirectoryFrameworkAccess and unknown numbers, takes the default branch.
                switch ((UserImporterSettings.ActiveDirectoryAccessProvider) _adAccessProvider)
                {
                    default:
                        {
                            // Binds to the domain name with the stored credentials, without a
                            // server address or port.
                            using (var oRoot = new System.DirectoryServices.DirectoryEntry(@"LDAP://" + _adDomain, _adUsername, _adPassword))
                            {
                                try
                                {
                                    System.DirectoryServices.DirectorySearcher dsSearcher = new System.DirectoryServices.DirectorySearcher(oRoot);
                                    // A DirectoryEntry only connects when it is used, so this
                                    // search is what actually tests the bind and credentials.
                                    dsSearcher.FindOne();
                                    bResult = true;
                                }
                                catch (Exception e)
                                {
                                    _traceHelper.Write("Erro ao testar conexão LDAP: " + e);
                                    bResult = false;
                                    _msgError = ResourceHelper.GetString("ConnectionWithFromDomainfailled");
                                }
                            }
                        }
                        break;

                    case UserImporterSettings.ActiveDirectoryAccessProvider.OpenLDAPProtocolAccess:
                        {
                            // With SSL the check goes through an LdapConnection in Authenticate,
                            // passing an empty domain so the credential is built from user and
                            // password only.
                            if (ADUseSSL == true)
                            {
                                try
                                {
                                    bResult = Authenticate(string.Empty, $"{ADServerAddress}", ADPort, ADValidateCertificate, $"{ADUsername}", $"{ADPassword}");
                                }
                                catch (Exception e)
                                {
                                    bResult = false;
                                    // The message starts with a line break and a localized failure
                                    // word, followed by the exception text, e.g. the LDAP error
                                    // returned by the bind.
                                    _msgError = $"\r\n{ResourceHelper.GetString("Failure")} OPENLDAP & SSL: {e.Message}";
                                }
                            }
                            else
                            {
                                // Without SSL the entry points at server/baseDN, and
                                // AuthenticationTypes.None makes it a simple bind with the plain
                                // user name and password.
                                using (var oRoot = new System.DirectoryServices.DirectoryEntry($@"LDAP://{_adServerAddress}/{ADBaseDN}", _adUsername,
                                    _adPassword, System.DirectoryServices.AuthenticationTypes.None))
                                {
                                    try
                                    {
                                        var dsSearcher = new System.DirectoryServices.DirectorySearcher(oRoot);
                                        dsSearcher.FindOne();
                                        bResult = true;
                                    }
                                    catch (Exception e)
                                    {
                                        bResult = false;
                                        _msgError = ResourceHelper.GetString("ConnectionWithFromDomainfailled");
                                        _traceHelper.Write("Erro ao testar conexão OpenLDAP: " + e);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches errors raised outside the inner try blocks, such as from creating or
                // disposing the DirectoryEntry.
                _traceHelper.Write("Erro ao testar conexão com domínio 2: " + ex);
                _msgError = ResourceHelper.GetString("ConnectionWithFromDomainfailled");
                bResult = false;
            }

            return bResult;
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Creates a new connection to the LDAP server using LDAP v3 and SSL encryption with specific port.
        /// </summary>
        /// <param name="ipAddress">Server ip address</param>
        /// <param name="checkCertificate">Server ssl certificate will be checked</param>
        /// <param name="user">Authenticating user name (can be ommitted if using Kerberos or user belongs to LDAP domain)</param>
        /// <param name="password">Authenticating user password (can be ommitted if using Kerberos or user belongs to LDAP domain)</param>
        private bool Authenticate(string domain, string ipAddress, int port, bool checkCertificate, string user,
            string password)
        {
            System.DirectoryServices.Protocols.LdapConnection conn =
                new System.DirectoryServices.Protocols.LdapConnection($@"{ipAddress}:{port}");

            System.DirectoryServices.Protocols.LdapSessionOptions options = conn.SessionOptions;
            options.ProtocolVersion = 3;
            options.SecureSocketLayer = true;
            // When checkCertificate is false, the callback accepts every server certificate, so
            // SSL still encrypts but the server is not verified.
            if (!checkCertificate)
                options.VerifyServerCertificate =
                    new System.DirectoryServices.Protocols.VerifyServerCertificateCallback(
                        (con, cert) => true);

            conn.AuthType = System.DirectoryServices.Protocols.AuthType.Basic;
            // A blank or whitespace-only domain builds a two-part credential; any other value is
            // passed as the credential's domain.
            System.Net.NetworkCredential credentials = domain.Trim() == ""
                ? new System.Net.NetworkCredential(user, password)
                : new System.Net.NetworkCredential(user, password, domain);


            conn.Credential = credentials;
            // The timeout comes from Settings.LdapsTimeout, read as seconds.
            conn.Timeout = TimeSpan.FromSeconds(Settings.LdapsTimeout);

            // Bind throws on a refused login or unreachable server, so reaching the return means
            // the bind succeeded; this method never returns false.
            conn.Bind();


            return true;
        }
        #endregion
    }
}
