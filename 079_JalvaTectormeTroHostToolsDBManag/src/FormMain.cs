/*
 * Configures, tests, creates and upgrades four tormeTro Host databases, one tab each: printers
 * monitor, accounts cache, Host 360 and LDAP sync cache. The constructor reads each stored
 * provider type from the LocalMachine key Software\JalvaTec\tormeTro\Host (Host 360 through
 * DatabaseSettings) and checks the matching radio button. It then reads each stored schema version
 * to decide whether Update is enabled, and replaces designer texts with localized strings. Tab
 * buttons test a server through an IDbManagerBusiness, create a database once the server answers
 * and the database does not, run UpdateManager up to a target version constant, or set a SQL
 * Server Compact password. Apply and OK write the choice back to registry values and settings, and
 * an enabled Apply button serves as the pending-change flag that OK checks on the Host 360 and
 * LDAP tabs.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using JalvaTec.tormeTro.Host.Tools.DBManager;
using SApplication = System.Windows.Forms.Application;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;
using System.Linq;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcessBusiness;
using JalvaTec.tormeTro.Host.Tools.DBManager.DbManagerBusiness;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using Host360ParameterType = JalvaTec.tormeTro.Host._360.Domain.ParametersModule.ParameterType;
using LdapSyncParameterType = JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities.ParameterType;

namespace JalvaTec.tormeTro.Host.Tools.DBManager
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Target schema version of the printers monitor database. LoadVersion enables Update only
        /// when the stored version is lower: stored 14 against 16 enables it, stored 16 disables
        /// it. BtnAtt_Click passes the literal 16 instead of this constant, so the two values must
        /// be changed together.
        /// </summary>
        private const int Version = 16;
        /// <summary>
        /// Target schema version of the accounts cache database. It is passed to
        /// UpdateManager.DoUpdateHostCache and compared with the cache Settings.DataBaseVersion to
        /// enable or disable Update on the second tab.
        /// </summary>
        private const int VersionCache = 8;
        /// <summary>
        /// Target schema version of the Host 360 database. It is compared with the DataBaseVersion
        /// parameter read through the Host 360 unit of work.
        /// </summary>
        private const int VersionHost360 = 8;
        /// <summary>
        /// Target schema version of the LDAP sync cache database. It is compared with the
        /// DataBaseVersion parameter read through the LDAP sync unit of work.
        /// </summary>
        private const int VersionHostLdapSync = 2;

        /// <summary>
        /// One business object per tab. Each handles connection tests, SQL Compact password setup
        /// and, where used, a ConfigPassword result that sets the Apply button. All four are
        /// assigned only at the end of the constructor.
        /// </summary>
        private IDbManagerBusiness _hostDbManagerBusiness;
        private IDbManagerBusiness _hostCacheDbManagerBusiness;
        private IDbManagerBusiness _host360DbManagerBusiness;
        private IDbManagerBusiness _hostLdapSyncDbManagerBusiness;

        /// <summary>
        /// New Host 360 SQL Compact password in plain text, taken from FormConfigPassword. It stays
        /// pending until SaveHost360Configuration applies it to the file.
        /// </summary>
        private string _newHost360SqlCePassword;
        /// <summary>
        /// Current Host 360 SQL Compact password in Cryptography.Encrypt form, or empty when none
        /// is stored. Every use that builds a connection string decrypts it first.
        /// </summary>
        private string _currentHost360SqlCePassword;
        /// <summary>
        /// True once a new Host 360 password is pending. Only SaveHost360Configuration reads it,
        /// and LoadConfiguration clears it only in the SQL Compact branch.
        /// </summary>
        private bool _host360SqlCePasswordChanged;


        public FormMain()
        {
            // Must run first, because every later step reads or sets properties of the designer
            // controls.
            InitializeComponent();
            // The culture is set before LoadVersion and LoadResourceHelper, because both build
            // texts from ResourceHelper strings.
            GlobalizationSettings.InitializeCulture();
            // Setting Checked on radio buttons here raises their CheckedChanged handlers. Those
            // handlers can fill text boxes and enable Apply buttons before the constructor
            // finishes.
            LoadConfiguration();
            LoadVersion();
            LoadResourceHelper();

            // The business objects are created only after loading. Any handler raised by
            // LoadConfiguration therefore must not touch them, and the handlers that run there
            // read settings only.
            _hostDbManagerBusiness = new HostDbManagerBusiness();
            _hostCacheDbManagerBusiness = new HostCacheDbManagerBusiness();
            _host360DbManagerBusiness = new Host360DbManagerBusiness();
            _hostLdapSyncDbManagerBusiness = new HostLdapSyncDbManagerBusiness();
        }

        /// <summary>
        /// Overwrites designer captions with localized strings. Chained assignments give the
        /// printers monitor tab and the accounts cache tab the same string per key, so changing a
        /// key affects both tabs. The version labels are not set here, so the text LoadVersion
        /// wrote stays.
        /// </summary>
        private void LoadResourceHelper()
        {
            #region Tab Host Printers Monitor

            groupBox2.Text = groupBox1.Text = ResourceHelper.GetString("AccessDataProvider");
            label1.Text = label11.Text = ResourceHelper.GetString("ToSetPassword");
            btnHostSqlCePass.Text = btnHostCacheSqlCePass.Text = ResourceHelper.GetString("SetPass");
            gbSQLServerConfig.Text = gbSQLServerConfig2.Text = ResourceHelper.GetString("Settings");
            // The trailing colon is added in code, so the Instance, User, Pass and Databases
            // resources are used without it.
            label10.Text = label2.Text = ResourceHelper.GetString("Instance") + ":";
            label3.Text = label9.Text = ResourceHelper.GetString("User") + ":";
            label4.Text = label8.Text = ResourceHelper.GetString("Pass") + ":";
            label5.Text = label7.Text = ResourceHelper.GetString("Databases") + ":";
            btnHostCacheVersion.Text = BtnAtt.Text = ResourceHelper.GetString("Update");
            btnTestConnectionCache.Text = btnTestConnection.Text = ResourceHelper.GetString("TryConnection");
            btnCreateHostCacheDB.Text = btnCreateHostDB.Text = ResourceHelper.GetString("BuildDB");
            button5.Text = btnOK.Text = ResourceHelper.GetString("OK");
            button6.Text = btnCancel.Text = ResourceHelper.GetString("Cancel");
            btnAplic1.Text = btnAplic2.Text = ResourceHelper.GetString("Apply");

            #endregion

            #region Tab Host 360

            // The Host 360 tab has its own controls, so each caption is set on its own, using the
            // same keys as the first two tabs.
            grpHost360.Text = ResourceHelper.GetString("AccessDataProvider");
            lblHost360SqlCePass.Text = ResourceHelper.GetString("ToSetPassword");
            btnHost360SqlCePass.Text = ResourceHelper.GetString("SetPass");
            gbHost360Configurations.Text = ResourceHelper.GetString("Settings");
            lblHost360SqlInstance.Text = ResourceHelper.GetString("Instance") + ":";
            lblHost360SqlUser.Text = ResourceHelper.GetString("User") + ":";
            lblHost360SqlPass.Text = ResourceHelper.GetString("Pass") + ":";
            lblHost360DbName.Text = ResourceHelper.GetString("Databases") + ":";
            btnHost360DbConnectionTest.Text = ResourceHelper.GetString("TryConnection");
            btnHost360DbCreate.Text = ResourceHelper.GetString("BuildDB");
            btnHost360DbUpdate.Text = ResourceHelper.GetString("Update");
            btnHost360OK.Text = ResourceHelper.GetString("OK");
            btnHost360Cancel.Text = ResourceHelper.GetString("Cancel");
            btnHost360Apply.Text = ResourceHelper.GetString("Apply");
            #endregion

            #region Tab Host Ldap Sync

            // The LDAP sync tab is localized the same way, with its own controls and the same
            // keys.
            grpHostLdap.Text = ResourceHelper.GetString("AccessDataProvider");
            lblHostldapSyncSqlCePass.Text = ResourceHelper.GetString("ToSetPassword");
            gbHosLdapSyncConfigurations.Text = ResourceHelper.GetString("Settings");
            lblHostLdapSyncSqlInstance.Text = ResourceHelper.GetString("Instance") + ":";
            lblHostLdapSqlUser.Text = ResourceHelper.GetString("User") + ":";
            lblHostLdapSyncSqlPass.Text = ResourceHelper.GetString("Pass") + ":";
            lblHostLdapSyncDbName.Text = ResourceHelper.GetString("Databases") + ":";
            btnHostLdapSyncqlCePass.Text = ResourceHelper.GetString("SetPass");
            btnHostLdapSyncDbConnectionTest.Text = ResourceHelper.GetString("TryConnection");
            btnHostLdapSyncDbCreate.Text = ResourceHelper.GetString("BuildDB");
            btnHostLdapSyncDbUpdate.Text = ResourceHelper.GetString("Update");
            btnHostLdapSyncOK.Text = ResourceHelper.GetString("OK");
            btnHostLdapSyncCancel.Text = ResourceHelper.GetString("Cancel");
            btnHostLdapSyncApply.Text = ResourceHelper.GetString("Apply");
            #endregion
        }

        /// <summary>
        /// Reads the stored schema version of each database, shows it, and enables that tab's
        /// Update button only when it is below the target constant. Every failed read falls back to
        /// 1, which is below all four targets, so an unreachable or uninitialized database leaves
        /// Update enabled.
        /// </summary>
        private void LoadVersion()
        {
            #region Tab Host Printers Monitor
            // Starts at 1 so the label shows a number even when the settings read throws.
            int version = 1;
            try
            {
                version = Settings.DataBaseVersion;
            }
            catch
            {
                version = 1;
            }
            lblVersion.Text = ResourceHelper.GetString("DBVersion") + version;
            // !(Version <= version) means version < Version. Stored 15 enables Update, while 16 or
            // 17 disables it.
            BtnAtt.Enabled = !(Version <= version);

            int versionCache = 1;
            try
            {
                // Reads the version kept by the accounts cache settings class, which is separate
                // from the printers monitor Settings used above.
                versionCache = JalvaTec.tormeTro.Host.Cache.Business.Settings.DataBaseVersion;
            }
            catch (Exception)
            {
                versionCache = 1;
            }
            lblHostCacheVersion.Text = ResourceHelper.GetString("DBVersion") + versionCache;
            // Same rule as the first tab: enabled only while the stored cache version is below
            // VersionCache, for example 7 against 8.
            btnHostCacheVersion.Enabled = !(VersionCache <= versionCache);
            #endregion

            #region Tab Host 360
            int versionHost360 = 1;
            try
            {
                // The Host 360 version is kept as a Parameters row. A unit of work is created from
                // the IoC factory and disposed by the using block, and any exception from the
                // factory, the lookup or Convert.ToInt32 on ParameterValue leaves 1.
                using (var unitOfWork = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create())
                {
                    versionHost360 = Convert.ToInt32(unitOfWork.Parameters.Retrieve(Host360ParameterType.DataBaseVersion).ParameterValue);
                }
            }
            catch (Exception)
            {
                versionHost360 = 1;
            }
            lblHost360Version.Text = ResourceHelper.GetString("DBVersion") + " " + versionHost360;
            // Enabled when the stored Host 360 version is below VersionHost360, for example 1
            // after a failed read against 8.
            btnHost360DbUpdate.Enabled = !(VersionHost360 <= versionHost360);
            #endregion

            #region Tab Host LdapSyncCache
            int ldapSyncCacheVersion = 1;
            try
            {
                // The LDAP sync cache version is read the same way, through its own unit-of-work
                // factory and parameter type.
                using (var unitOfWork = IoC.GetInstance().Get<ILdapSyncCacheUnitOfWorkFactory>().Create())
                {
                    ldapSyncCacheVersion = Convert.ToInt32(unitOfWork.Parameters.Retrieve(LdapSyncParameterType.DataBaseVersion).ParameterValue);
                }
            }
            catch
            {
                ldapSyncCacheVersion = 1;
            }
            lblHostLdapSyncVersion.Text = ResourceHelper.GetString("DBVersion") + " " + ldapSyncCacheVersion;
            // Enabled while the stored LDAP sync version is below 2. The fallback value 1
            // therefore enables it.
            btnHostLdapSyncDbUpdate.Enabled = !(VersionHostLdapSync <= ldapSyncCacheVersion);
            #endregion
        }

        /// <summary>
        /// Starts with every SQL Server settings group and every password button disabled, then
        /// enables only what each stored provider needs. Compact choices enable the password
        /// button, and server choices enable the settings group. A stored value outside the handled
        /// cases leaves all radios of that tab unchecked and both controls disabled.
        /// </summary>
        private void LoadConfiguration()
        {
            #region Tab Host Printers Monitor
            gbSQLServerConfig.Enabled = false;
            gbSQLServerConfig2.Enabled = false;
            btnHostSqlCePass.Enabled = false;
            btnHostCacheSqlCePass.Enabled = false;
            btnHost360SqlCePass.Enabled = false;
            gbHost360Configurations.Enabled = false;
            gbHosLdapSyncConfigurations.Enabled = false;
            btnHostLdapSyncqlCePass.Enabled = false;

            // The printers monitor provider is a number kept under DataProviderType, read with an
            // empty default.
            Object drivePath = Registry.Read(RegistryRoot.LocalMachine,
                                                    @"Software\JalvaTec\tormeTro\Host", "DataProviderType",
                                                    "");
            // An empty read selects 1. The number maps to 1 SQL Compact, 2 OLEDB Compact, 3 SQL
            // Server and 4 OLEDB SQL Server, the same values SalveSettings and button5_Click
            // write.
            var dataProviderType = Convert.ToInt32((drivePath == "") ? 1 : drivePath);
            switch (dataProviderType)
            {
                case 1:
                    rbSQLCE.Checked = true;
                    btnHostSqlCePass.Enabled = true;
                    break;
                case 2:
                    rbOLEDBCE.Checked = true;
                    btnHostSqlCePass.Enabled = true;
                    break;
                case 3:
                    rbSQLServer.Checked = true;
                    gbSQLServerConfig.Enabled = true;
                    break;
                case 4:
                    rbOLEDB.Checked = true;
                    gbSQLServerConfig.Enabled = true;
                    break;
            }
            Object drivePath2 = Registry.Read(RegistryRoot.LocalMachine,
                                                    @"Software\JalvaTec\tormeTro\Host", "CacheDataProviderType",
                                                    "");
            // The accounts cache provider uses the same 1 to 4 mapping under
            // CacheDataProviderType.
            var dataProviderTypeCache = Convert.ToInt32((drivePath2 == "") ? 1 : drivePath2);
            switch (dataProviderTypeCache)
            {
                case 1:
                    rbSQLCE2.Checked = true;
                    btnHostCacheSqlCePass.Enabled = true;
                    break;
                case 2:
                    rbOLEDBCE2.Checked = true;
                    btnHostCacheSqlCePass.Enabled = true;
                    break;
                case 3:
                    rbSQLServer2.Checked = true;
                    gbSQLServerConfig2.Enabled = true;
                    // For server providers, the four text boxes are filled from the stored
                    // accounts cache connection string so the saved values appear in the enabled
                    // group.
                    AccountsConfig();

                    break;
                case 4:
                    rbOLEDB2.Checked = true;
                    AccountsConfig();
                    gbSQLServerConfig2.Enabled = true;
                    break;
            }
            #endregion

            #region Tab Host 360
            // Host 360 gets its provider as a DatabaseProviderType enum from DatabaseSettings
            // instead of a raw registry number.
            var host360DatabaseProviderType = DatabaseSettings.Host360DatabaseProviderType;
            _currentHost360SqlCePassword = string.Empty;
            switch (host360DatabaseProviderType)
            {
                case DatabaseProviderType.MicrosoftSQLCompactEdition:
                // The default label shares the SQL Compact case, so an unrecognized type is shown
                // as SQL Compact and loads the stored password.
                default:
                    // For SQL Compact, the Host360ConnectionString value holds only the encrypted
                    // password that SaveHost360Configuration writes, not a full connection string.
                    _currentHost360SqlCePassword = Registry
                        .Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "Host360ConnectionString", string.Empty)
                        .ToString();
                    _host360SqlCePasswordChanged = false;

                    rbHost360SqlCe.Checked = true;
                    btnHost360SqlCePass.Enabled = true;
                    break;

                case DatabaseProviderType.OLEDBSQLCompactEdition:
                    rbHost360SqlCeOLEDB.Checked = true;
                    btnHost360SqlCePass.Enabled = true;
                    break;

                case DatabaseProviderType.MicrosoftSQLServer:
                    rbHost360SqlServer.Checked = true;
                    gbHost360Configurations.Enabled = true;
                    break;

                case DatabaseProviderType.OLEDBSQLServer:
                    rbHost360SqlServerOLEDB.Checked = true;
                    gbHost360Configurations.Enabled = true;
                    break;
            }

            // Reset after the radios are checked, because rbHost360SqlCe_CheckedChanged, raised by
            // those assignments, enables Apply. Apply therefore starts disabled, and
            // btnHost360OK_Click closes without saving until the user changes something.
            btnHost360Apply.Enabled = false;
            #endregion

            #region Tab Host Ldap Sync

            // The LDAP sync cache handles only 1 (SQL Compact) and 3 (SQL Server), matching what
            // SaveLdapSyncConfiguration writes. Other values leave both LDAP controls disabled.
            Object host360DataProviderTypeResult = Registry.Read(
                    RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheDataProviderType", "");
            int host360DataProviderType = Convert.ToInt32((host360DataProviderTypeResult == "") ? 1 : host360DataProviderTypeResult);
            switch (host360DataProviderType)
            {
                case 1:
                    rbLdapSyncCe.Checked = true;
                    btnHostLdapSyncqlCePass.Enabled = true;
                    break;

                case 3:
                    rbHostLdapSyncSqlServer.Checked = true;
                    gbHosLdapSyncConfigurations.Enabled = true;
                    break;
            }
            #endregion


        }

        /// <summary>
        /// Fills the accounts cache server boxes from the stored connection string. It runs only
        /// when the string is non-empty and contains "Password", a case-sensitive check, and it
        /// expects key=value pairs that each end in ';' with the password running up to the last
        /// ';'.
        /// </summary>
        private void AccountsConfig()
        {
            string Config = JalvaTec.tormeTro.Host.Cache.Business.Settings.AccountsCacheConnectString;
            if (!String.IsNullOrEmpty(Config) && Config.Contains("Password"))
            {
                int valueStart;
                var valueEnd = 0;

                // Key searches run on a lowercased copy, which has the same length, so the indexes
                // fit the original. For "Data Source=srv;User Id=u;Initial
                // Catalog=db;Password=p;": data source starts at 0+12=12 and ends at the ';' at
                // 15, giving "srv". "catalog=" is found at 34, so the value starts at 42 and gives
                // "db". The password starts at 45+9=54 and ends at the last ';' at 55, giving "p".
                valueStart = Config.ToLower().IndexOf("password=") + 9; valueEnd = Config.LastIndexOf(";"); txtPass2.Text = Config.Substring(valueStart, valueEnd - valueStart);
                valueStart = Config.ToLower().IndexOf("data source=") + 12; valueEnd = Config.IndexOf(";", valueStart); txtServer2.Text = Config.Substring(valueStart, valueEnd - valueStart);
                valueStart = Config.ToLower().IndexOf("user id=") + 8; valueEnd = Config.IndexOf(";", valueStart); txtUser2.Text = Config.Substring(valueStart, valueEnd - valueStart);
                valueStart = Config.ToLower().IndexOf("catalog=") + 8; valueEnd = Config.IndexOf(";", valueStart); txtDBName2.Text = Config.Substring(valueStart, valueEnd - valueStart);

            }

        }

        /// <summary>
        /// Shared by the OLEDB Compact, SQL Server and OLEDB radios of the first two tabs. Which
        /// tab's controls it changes depends on tabControl1.SelectedIndex, not on sender.
        /// CheckedChanged fires for the radio being unchecked and for the one being checked, so a
        /// switch runs this twice, and both runs test the current Checked values, so the last state
        /// wins.
        /// </summary>
        private void rbSQLServer_CheckedChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                // A server provider enables the settings group, disables the Compact password
                // button and refills the boxes with the same parsing as AccountsConfig. Apply is
                // enabled either way, because a provider change is itself unsaved.
                if (rbSQLServer.Checked || rbOLEDB.Checked)
                {
                    btnAplic1.Enabled = true;
                    gbSQLServerConfig.Enabled = true;
                    btnHostSqlCePass.Enabled = false;

                    String Config = Settings.PrintersMonitorConnectString;
                    if (!String.IsNullOrEmpty(Config) && Config.Contains("Password"))
                    {
                        int valueStart;
                        var valueEnd = 0;

                        valueStart = Config.ToLower().IndexOf("password=") + 9; valueEnd = Config.LastIndexOf(";"); txtPass.Text = Config.Substring(valueStart, valueEnd - valueStart);
                        valueStart = Config.ToLower().IndexOf("data source=") + 12; valueEnd = Config.IndexOf(";", valueStart); txtServer.Text = Config.Substring(valueStart, valueEnd - valueStart);
                        valueStart = Config.ToLower().IndexOf("user id=") + 8; valueEnd = Config.IndexOf(";", valueStart); txtUser.Text = Config.Substring(valueStart, valueEnd - valueStart);
                        valueStart = Config.ToLower().IndexOf("catalog=") + 8; valueEnd = Config.IndexOf(";", valueStart); txtDBName.Text = Config.Substring(valueStart, valueEnd - valueStart);
                    }
                }
                else
                {
                    // A Compact provider needs only the password button, so the server group is
                    // disabled. The typed values stay in the boxes.
                    gbSQLServerConfig.Enabled = false;
                    btnHostSqlCePass.Enabled = true;
                    btnAplic1.Enabled = true;
                }
            }
            else
            {
                if (rbSQLServer2.Checked || rbOLEDB2.Checked)
                {
                    btnAplic2.Enabled = true;
                    gbSQLServerConfig2.Enabled = true;
                    btnHostCacheSqlCePass.Enabled = false;

                    String Config = JalvaTec.tormeTro.Host.Cache.Business.Settings.AccountsCacheConnectString;
                    if (!String.IsNullOrEmpty(Config) && Config.Contains("Password"))
                    {
                        int valueStart;
                        var valueEnd = 0;

                        valueStart = Config.ToLower().IndexOf("password=") + 9; valueEnd = Config.LastIndexOf(";"); txtPass2.Text = Config.Substring(valueStart, valueEnd - valueStart);
                        valueStart = Config.ToLower().IndexOf("data source=") + 12; valueEnd = Config.IndexOf(";", valueStart); txtServer2.Text = Config.Substring(valueStart, valueEnd - valueStart);
                        valueStart = Config.ToLower().IndexOf("user id=") + 8; valueEnd = Config.IndexOf(";", valueStart); txtUser2.Text = Config.Substring(valueStart, valueEnd - valueStart);
                        valueStart = Config.ToLower().IndexOf("catalog=") + 8; valueEnd = Config.IndexOf(";", valueStart); txtDBName2.Text = Config.Substring(valueStart, valueEnd - valueStart);
                    }
                }
                else
                {
                    gbSQLServerConfig2.Enabled = false;
                    btnHostCacheSqlCePass.Enabled = true;
                    btnAplic2.Enabled = true;
                }

            }
        }

        /// <summary>
        /// Opens and closes an SQLOLEDB connection built from the four fields. It returns true on
        /// success; a failure comes out as the exception thrown by Open, so callers treat any
        /// exception as a failed test. A blank or whitespace name becomes "Master", so only the
        /// server and the credentials are tested.
        /// </summary>
        public static bool TestConnectionOLEDB(string dbServer, string dbUser, string dbPass, string dbName)
        {
            dbName = string.IsNullOrWhiteSpace(dbName) ? "Master" : dbName;
            var provider = DataBaseProvider.CreateProvider(DataBaseProviders.OleDb,
                    "Provider=SQLOLEDB.1; Data Source=" + dbServer + "; Initial Catalog=" + dbName + "; Application Name =tormeTroHost; User Id=" + dbUser + "; Password=" + dbPass + ";");
            provider.Connection.Open();
            provider.Connection.Close();
            return true;

        }

        /// <summary>
        /// Runs a T-SQL script as separate batches on the provider's connection, opened once for
        /// all of them. Batches run in order, and the first failure stops the rest, closes the
        /// connection and throws.
        /// </summary>
        public static void ExecuteScript(string txtSQL, DataBaseProvider provider)
        {
            // With Multiline, ^ matches at every line start, and IgnoreCase makes "go" and "Go"
            // split too. Only the matched letters are removed, so each following part keeps the
            // line break that followed GO.
            var regEx1 = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            var parts = regEx1.Split(txtSQL);
            // Set before opening so every batch gets the long timeout that script statements may
            // need. The unit is whatever the provider uses.
            provider.CommandTimeout = 30000;
            provider.Connection.Open();
            for (int i = 0; i < parts.Length; i++)
            {
                // Empty parts, such as the text before a GO on the very first line, are skipped
                // instead of being sent as empty commands.
                if (parts[i].Length > 0)
                {
                    try { DataBaseHelper.ExecuteNonQuery(provider, CommandType.Text, parts[i]); }
                    catch (Exception Msg)
                    {
                        // The connection is closed before rethrowing, so a failed script does not
                        // leave it open. The new message carries the failing batch text and the
                        // original message, not a line number.
                        provider.Connection.Close();
                        throw new Exception(ResourceHelper.GetString("ErrorInUpdateExecute") + ResourceHelper.GetString("TheNumberLine") + " " + parts[i] + ResourceHelper.GetString("Details") + ": " + Msg.Message);
                    }
                }
            }
            // Reached only when every batch succeeded.
            provider.Connection.Close();

        }

        /// <summary>
        /// Closes without saving. Shared by the Cancel buttons of the first three tabs, so
        /// unapplied edits on any tab are dropped.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Apply for the printers monitor and accounts cache tabs. It saves only the tab now shown.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {

            try
            {
                // SalveSettings shows its own error dialog before throwing, so this catch returns
                // silently and leaves Apply enabled for another try.
                SalveSettings();
            }
            catch (Exception)
            {
                return;
            }

            MessageBox.Show(ResourceHelper.GetString("DataOfDatabaseAccessSavedSuccessfully"), ResourceHelper.GetString("Sucess"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Only the visible tab's Apply is disabled, matching the single tab SalveSettings just
            // saved.
            if (tabControl1.SelectedIndex == 0)
                btnAplic1.Enabled = false;
            else
                btnAplic2.Enabled = false;
        }

        /// <summary>
        /// Saves the provider choice of the visible tab, tab 0 for the printers monitor and any
        /// other tab for the accounts cache. On a validation or connection failure it shows a
        /// message and then throws, so the caller can stop; nothing is written for that failed
        /// branch.
        /// </summary>
        private void SalveSettings()
        {
            if (tabControl1.SelectedIndex == 0)
            {
                // A database name is required only while the server settings group is enabled.
                // Compact choices ignore the name box.
                if (txtDBName.Text.Length <= 0 && gbSQLServerConfig.Enabled)
                {
                    MessageBox.Show(ResourceHelper.GetString("DatabaseNameCannotBeEmpty"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw (new Exception());
                }

                // For SQL Compact, the stored encrypted PrintersMonitorConnect value is decrypted
                // and written re-encrypted as PrintersMonitorConnectString, then type 1 is
                // recorded.
                if (rbSQLCE.Checked)
                {
                    string Config = Cryptography.Decrypt(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnect", "").ToString());
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", Cryptography.Encrypt(Config.ToString()));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "1");
                }
                else if (rbOLEDBCE.Checked)
                {
                    // OLEDB Compact copies the same value and records type 2.
                    string Config = Cryptography.Decrypt(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnect", "").ToString());
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", Cryptography.Encrypt(Config.ToString()));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "2");
                }
                else if (rbSQLServer.Checked)
                {
                    try
                    {
                        // Blocks the UI thread for two seconds before testing, so the window does
                        // not repaint during that time.
                        Thread.Sleep(2000);
                        // Tested with the typed database name, so saving requires that the
                        // database already exists.
                        _hostDbManagerBusiness.TestConecetion(txtServer.Text, txtUser.Text, txtPass.Text, txtDBName.Text);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToTestConnectionWithDB") + txtDBName.Text + ". " + ResourceHelper.GetString("PleaseCheckInformationProvided") + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Rethrown so button7_Click skips its success message. No registry value
                        // of this branch has been written yet.
                        throw (ex);
                    }
                    // The type is written before the connection string. If the settings setter
                    // throws, the type has already changed.
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "3");
                    // The settings setter receives user, password, database and server joined by
                    // "|||", in that order, for example "sa|||pw|||HostDB|||srv". How it is stored
                    // is up to that setter.
                    Settings.PrintersMonitorConnectString = txtUser.Text + "|||" + txtPass.Text + "|||" + txtDBName.Text + "|||" + txtServer.Text;
                }
                else
                {
                    // This branch covers OLEDB SQL Server (type 4) and is reached whenever none of
                    // the other three radios is checked.
                    try
                    {
                        TestConnectionOLEDB(txtServer.Text, txtUser.Text, txtPass.Text, txtDBName.Text);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToTestConnectionWithDB") + txtDBName.Text + ". " + ResourceHelper.GetString("PleaseCheckInformationProvided") + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw (ex);
                    }
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "4");
                    Settings.PrintersMonitorConnectString = txtUser.Text + "|||" + txtPass.Text + "|||" + txtDBName.Text + "|||" + txtServer.Text;
                }
            }
            else
            {
                // The accounts cache tab follows the same rules and steps, using its own boxes,
                // registry names and CacheDataProviderType.
                if (txtDBName2.Text.Length <= 0 && gbSQLServerConfig2.Enabled)
                {
                    MessageBox.Show(ResourceHelper.GetString("DatabaseNameCannotBeEmpty"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw (new Exception());
                }
                if (rbSQLCE2.Checked)
                {
                    // For SQL Compact, the encrypted AccountsCacheConnect value is copied to
                    // AccountsCacheConnectString and type 1 is recorded.
                    string Config = Cryptography.Decrypt(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnect", "").ToString());
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnectString", Cryptography.Encrypt(Config.ToString()));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "CacheDataProviderType", "1");

                }
                else if (rbOLEDBCE2.Checked)
                {
                    string Config = Cryptography.Decrypt(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnect", "").ToString());
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnectString", Cryptography.Encrypt(Config.ToString()));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "CacheDataProviderType", "2");
                }
                else if (rbSQLServer2.Checked)
                {
                    try
                    {
                        // Unlike the first tab, no two-second pause comes before this test.
                        _hostCacheDbManagerBusiness.TestConecetion(txtServer2.Text, txtUser2.Text, txtPass2.Text, txtDBName2.Text);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToTestConnectionWithDB") + txtDBName2.Text + ". " + ResourceHelper.GetString("PleaseCheckInformationProvided") + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw (ex);
                    }

                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "CacheDataProviderType", "3");
                    // Uses the same "|||" order of user, password, database and server, through
                    // the cache settings class.
                    JalvaTec.tormeTro.Host.Cache.Business.Settings.AccountsCacheConnectString = txtUser2.Text + "|||" + txtPass2.Text + "|||" + txtDBName2.Text + "|||" + txtServer2.Text;



                }
                else
                {
                    try
                    {
                        TestConnectionOLEDB(txtServer2.Text, txtUser2.Text, txtPass2.Text, txtDBName2.Text);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToTestConnectionWithDB") + txtDBName2.Text + ". " + ResourceHelper.GetString("PleaseCheckInformationProvided") + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw (ex);
                    }

                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "CacheDataProviderType", "4");
                    JalvaTec.tormeTro.Host.Cache.Business.Settings.AccountsCacheConnectString = txtUser2.Text + "|||" + txtPass2.Text + "|||" + txtDBName2.Text + "|||" + txtServer2.Text;
                }
            }

        }

        /// <summary>
        /// OK for the first two tabs. It saves both tabs in turn, whichever is shown, and closes
        /// only if both succeed. Every failure ends in the empty catch after its own message, so
        /// the form stays open.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            try
            {
                // Same checks and writes as the tab-0 part of SalveSettings, but without its
                // two-second pause.
                if (txtDBName.Text.Length <= 0 && gbSQLServerConfig.Enabled)
                {
                    MessageBox.Show(ResourceHelper.GetString("DatabaseNameCannotBeEmpty"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw (new Exception());
                }

                if (rbSQLCE.Checked)
                {
                    string Config = Cryptography.Decrypt(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnect", "").ToString());
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", Cryptography.Encrypt(Config.ToString()));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "1");
                }
                else if (rbOLEDBCE.Checked)
                {
                    string Config = Cryptography.Decrypt(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnect", "").ToString());
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", Cryptography.Encrypt(Config.ToString()));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "2");
                }
                else if (rbSQLServer.Checked)
                {
                    try
                    {
                        _hostDbManagerBusiness.TestConecetion(txtServer.Text, txtUser.Text, txtPass.Text, txtDBName.Text);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToTestConnectionWithDB") + txtDBName.Text + ". " + ResourceHelper.GetString("PleaseCheckInformationProvided") + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw (ex);
                    }
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "3");
                    Settings.PrintersMonitorConnectString = txtUser.Text + "|||" + txtPass.Text + "|||" + txtDBName.Text + "|||" + txtServer.Text;
                }
                else
                {
                    try
                    {
                        TestConnectionOLEDB(txtServer.Text, txtUser.Text, txtPass.Text, txtDBName.Text);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToTestConnectionWithDB") + txtDBName.Text + ". " + ResourceHelper.GetString("PleaseCheckInformationProvided") + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw (ex);
                    }
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "4");
                    Settings.PrintersMonitorConnectString = txtUser.Text + "|||" + txtPass.Text + "|||" + txtDBName.Text + "|||" + txtServer.Text;
                }


                // Runs only after the printers monitor values have been written. A failure from
                // here on leaves that first tab saved while the form stays open.
                if (txtDBName2.Text.Length <= 0 && gbSQLServerConfig2.Enabled)
                {
                    MessageBox.Show(ResourceHelper.GetString("DatabaseNameCannotBeEmpty"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw (new Exception());
                }
                if (rbSQLCE2.Checked)
                {
                    string Config = Cryptography.Decrypt(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnect", "").ToString());
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnectString", Cryptography.Encrypt(Config.ToString()));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "CacheDataProviderType", "1");

                }
                else if (rbOLEDBCE2.Checked)
                {
                    string Config = Cryptography.Decrypt(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnect", "").ToString());
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "AccountsCacheConnectString", Cryptography.Encrypt(Config.ToString()));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "CacheDataProviderType", "2");
                }
                else if (rbSQLServer2.Checked)
                {
                    try
                    {
                        _hostCacheDbManagerBusiness.TestConecetion(txtServer2.Text, txtUser2.Text, txtPass2.Text, txtDBName2.Text);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToTestConnectionWithDB") + txtDBName2.Text + ". " + ResourceHelper.GetString("PleaseCheckInformationProvided") + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw (ex);
                    }

                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "CacheDataProviderType", "3");
                    JalvaTec.tormeTro.Host.Cache.Business.Settings.AccountsCacheConnectString = txtUser2.Text + "|||" + txtPass2.Text + "|||" + txtDBName2.Text + "|||" + txtServer2.Text;



                }
                else
                {
                    try
                    {
                        TestConnectionOLEDB(txtServer2.Text, txtUser2.Text, txtPass2.Text, txtDBName2.Text);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToTestConnectionWithDB") + txtDBName2.Text + ". " + ResourceHelper.GetString("PleaseCheckInformationProvided") + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw (ex);
                    }
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "CacheDataProviderType", "4");
                    JalvaTec.tormeTro.Host.Cache.Business.Settings.AccountsCacheConnectString = txtUser2.Text + "|||" + txtPass2.Text + "|||" + txtDBName2.Text + "|||" + txtServer2.Text;
                }
                // Reached only when neither tab threw.
                Close();
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Wired to all four server boxes of the first tab, so any edit marks the tab as unsaved.
        /// </summary>
        private void txtServer_TextChanged(object sender, EventArgs e)
        {
            btnAplic1.Enabled = true;
        }

        /// <summary>
        /// The same for the four boxes of the accounts cache tab.
        /// </summary>
        private void txtServer2_TextChanged(object sender, EventArgs e)
        {
            btnAplic2.Enabled = true;
        }

        /// <summary>
        /// The bool returned by ConfigPassword becomes the Apply state. An exception shows a
        /// message and leaves Apply as it was.
        /// </summary>
        private void BtnConfigPassword_Click(object sender, EventArgs e)
        {
            try
            {
                btnAplic1.Enabled = _hostDbManagerBusiness.ConfigPassword();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("ServerDatabaseConnectionFalied") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Requires an instance name, then connects to Master, so only the server and the
        /// credentials are checked, not the database name.
        /// </summary>
        private void BtnTestConnection_Click_1(object sender, EventArgs e)
        {
            if (txtServer.Text.Length <= 0)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("DBInstanceCannotBeEmpty"));
                fma.ShowDialog(); return;
            }
            try
            {
                // A false result shows nothing. Only a thrown exception reports failure.
                if (_hostDbManagerBusiness.TestConecetion(txtServer.Text, txtUser.Text, txtPass.Text, "Master"))
                {
                    var fma = new FormMessageDescription(ResourceHelper.GetString("Sucess"), ResourceHelper.GetString("TestConnectionSuccessful"));
                    fma.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("ServerDatabaseConnectionFalied"), ex);
                fma.ShowDialog();
            }
        }

        /// <summary>
        /// Creates the printers monitor database on the typed server. The server must accept the
        /// credentials on Master, and a database of the typed name must not open, before the create
        /// manager runs.
        /// </summary>
        private void BtnCreateDB_Click(object sender, EventArgs e)
        {
            var dbName = txtDBName.Text;
            string dbServer = txtServer.Text;
            string dbUser = txtUser.Text;
            string dbPass = txtPass.Text;
            if (txtDBName.Text.Length <= 0)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("DatabaseNameCannotBeEmpty"));
                fma.ShowDialog(); return;
            }
            try
            {
                // A throw while opening Master lands in the outer catch, which reports the server
                // failure and stops.
                if (_hostDbManagerBusiness.TestConecetion(dbServer, dbUser, dbPass, "Master"))
                {
                    try
                    {
                        // If the typed database opens, it already exists and creation stops. The
                        // inner catch swallows any exception, which counts as "does not exist" and
                        // lets creation go ahead.
                        if (_hostDbManagerBusiness.TestConecetion(dbServer, dbUser, dbPass, dbName))
                        {
                            var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), string.Format(ResourceHelper.GetString("DatabaseExistsInThisServer"), txtDBName.Text));
                            fma.ShowDialog();
                            return;
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("ServerDatabaseConnectionFalied"), ex);
                fma.ShowDialog();
                return;
            }

            // This script path is checked only while tab 0 is selected.
            if (!File.Exists(SApplication.StartupPath + @"\Scripts\Create\tormeTroHostDBCreate.sql") && tabControl1.SelectedIndex == 0)
            {
                MessageBox.Show(ResourceHelper.GetString("CreateScriptNotFound") + " " + ResourceHelper.GetString("Details") + ": " + SApplication.ExecutablePath + @"\Scripts\Create\tormeTroHostDBCreate.sql", ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                DBCreateManager dbCreate = null;

                // The provider of the create manager follows the checked server radio, SQL Server
                // or OLEDB.
                if (rbSQLServer.Checked)
                    dbCreate = new DbHostCreateManager(dbName, dbServer, dbUser, dbPass, ProviderType.SQLServer);
                else if (rbOLEDB.Checked)
                    dbCreate = new DbHostCreateManager(dbName, dbServer, dbUser, dbPass, ProviderType.OLEDB);

                dbCreate.CreateDataBase();
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("CreateDatabaseFailed"), ex);
                fma.ShowDialog(); return;
            }

            var fma2 = new FormMessageDescription(ResourceHelper.GetString("Sucess"), ResourceHelper.GetString("CreateDatabaseSucess"));
            fma2.ShowDialog();
        }

        /// <summary>
        /// Upgrades the printers monitor database to version 16, then shows the version read back
        /// from Settings.
        /// </summary>
        private void BtnAtt_Click(object sender, EventArgs e)
        {
            try
            {
                // The literal 16 equals Version.
                UpdateManager.DoUpdateHost(Convert.ToInt32(16));
                // Update stays enabled whenever the version read back is not 16.
                BtnAtt.Enabled = !(Settings.DataBaseVersion == 16);
                lblVersion.Text = ResourceHelper.GetString("DBVersion") + " " + Settings.DataBaseVersion;
                MessageBox.Show(ResourceHelper.GetString("UpdateSuccessfullyExecuted"), ResourceHelper.GetString("Sucess"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("ErrorUpdatingDatabase") + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The result of the cache ConfigPassword becomes the state of the accounts cache Apply
        /// button.
        /// </summary>
        private void BtnHostCacheSqlCePass_Click(object sender, EventArgs e)
        {
            try
            {
                btnAplic2.Enabled = _hostCacheDbManagerBusiness.ConfigPassword();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("ServerDatabaseConnectionFalied") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same test as the first tab, using the cache business object and the cache boxes, against
        /// Master.
        /// </summary>
        private void BtnTestConnectionCache_Click(object sender, EventArgs e)
        {
            if (txtServer2.Text.Length <= 0)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("DBInstanceCannotBeEmpty"));
                fma.ShowDialog(); return;
            }
            try
            {
                if (_hostCacheDbManagerBusiness.TestConecetion(txtServer2.Text, txtUser2.Text, txtPass2.Text, "Master"))
                {
                    var fma = new FormMessageDescription(ResourceHelper.GetString("Sucess"), ResourceHelper.GetString("TestConnectionSuccessful"));
                    fma.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("ServerDatabaseConnectionFalied"), ex);
                fma.ShowDialog();
            }
        }

        /// <summary>
        /// Creates the accounts cache database in the same steps as BtnCreateDB_Click: a name is
        /// required, Master must open, and the typed database must not open.
        /// </summary>
        private void BtnCreateHostCacheDB_Click(object sender, EventArgs e)
        {
            string dbName = txtDBName2.Text;
            string dbServer = txtServer2.Text;
            string dbUser = txtUser2.Text;
            string dbPass = txtPass2.Text;
            if (dbName.Length <= 0)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("DatabaseNameCannotBeEmpty"));
                fma.ShowDialog(); return;
            }
            try
            {
                if (_hostCacheDbManagerBusiness.TestConecetion(dbServer, dbUser, dbPass, "Master"))
                {
                    try
                    {
                        // Opening the typed database means it exists. Exceptions are swallowed and
                        // count as absence.
                        if (_hostCacheDbManagerBusiness.TestConecetion(dbServer, dbUser, dbPass, dbName))
                        {
                            var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), string.Format(ResourceHelper.GetString("DatabaseExistsInThisServer"), dbName));
                            fma.ShowDialog();
                            return;
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("ServerDatabaseConnectionFalied"), ex);
                fma.ShowDialog();
                return;
            }

            if (!File.Exists(SApplication.StartupPath + @"\Scripts\Create\tormeTroHostCacheDBCreate.sql") && tabControl1.SelectedIndex == 0)
            {
                MessageBox.Show(ResourceHelper.GetString("CreateScriptNotFound") + " " + ResourceHelper.GetString("Details") + ": " + SApplication.ExecutablePath + @"\Scripts\Create\tormeTroHostDBCreate.sql", ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                DBCreateManager dbCreate = null;

                // The cache create manager gets the provider that matches the checked server
                // radio.
                if (rbSQLServer2.Checked)
                    dbCreate = new DbHostCacheCreateManager(dbName, dbServer, dbUser, dbPass, ProviderType.SQLServer);
                else if (rbOLEDB2.Checked)
                    dbCreate = new DbHostCacheCreateManager(dbName, dbServer, dbUser, dbPass, ProviderType.OLEDB);

                dbCreate.CreateDataBase();
            }
            catch (Exception)
            {
                // Unlike the first tab, the exception is not passed to the message form, so no
                // details are shown.
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("CreateDatabaseFailed"));
                fma.ShowDialog(); return;
            }

            var fma2 = new FormMessageDescription(ResourceHelper.GetString("Sucess"), ResourceHelper.GetString("CreateDatabaseSucess"));
            fma2.ShowDialog();
        }

        /// <summary>
        /// Upgrades the accounts cache to VersionCache. The button state uses the version read
        /// back, while the label shows the target constant.
        /// </summary>
        private void BtnAtt2_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateManager.DoUpdateHostCache(Convert.ToInt32(VersionCache));
                btnHostCacheVersion.Enabled = !(JalvaTec.tormeTro.Host.Cache.Business.Settings.DataBaseVersion == VersionCache);
                lblHostCacheVersion.Text = ResourceHelper.GetString("DBVersion") + VersionCache;
                MessageBox.Show(ResourceHelper.GetString("UpdateSuccessfullyExecuted"), ResourceHelper.GetString("Sucess"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("ErrorUpdatingDatabase") + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Collects a new password for tormeTroHost360.sdf but does not apply it;
        /// SaveHost360Configuration does that. With no stored password the user enters the one that
        /// opens the file now. Otherwise FormLogin must confirm the stored one, and cancelling
        /// there ends the handler.
        /// </summary>
        private void btnHost360SqlCePass_Click(object sender, EventArgs e)
        {
            // Starts from the encrypted stored password. An empty value means no password is on
            // record, which selects the first-time branch below.
            var cePassword = _currentHost360SqlCePassword;
            var connectionString = string.Empty;

            try
            {
                // The file is expected in the PathInstall folder. A missing PathInstall value
                // leaves only "\tormeTroHost360.sdf".
                var drivePath = Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", "")
                    ?.ToString() + @"\tormeTroHost360.sdf";

                if (!File.Exists(drivePath))
                {
                    MessageBox.Show(ResourceHelper.GetString("FileNotFound") + " " + ResourceHelper.GetString("Details") + ": " + drivePath, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (string.IsNullOrEmpty(cePassword))
                {
                    #region Set password - Defines the password into Database

                    var frmLogin = new FormLogin();

                    if (frmLogin.ShowDialog() == DialogResult.OK)
                    {
                        // The field keeps the encrypted form, while the connection string gets the
                        // plain text the user typed.
                        cePassword = Cryptography.Encrypt(frmLogin.CurrentPassword);
                        connectionString = $"Data Source={drivePath};Password={frmLogin.CurrentPassword}";
                    }

                    #endregion
                }
                else
                {
                    #region Update password - Modify the database to the password - The current user must inform the original password

                    // FormLogin receives the encrypted stored password and DataBaseType.Host360 to
                    // confirm it. The connection string then uses the decrypted stored password.
                    var frmLogin = new FormLogin(cePassword, (int)DataBaseType.Host360);

                    if (frmLogin.ShowDialog() == DialogResult.OK)
                        connectionString = $"Data Source={drivePath};Password={Cryptography.Decrypt(cePassword)}";
                    else
                        return;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("ServerDatabaseConnectionFalied") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            // Compacting in place with the current password succeeds only if that password opens
            // the file, so it serves as a check. A failure shows a message and returns before any
            // field changes.
            SqlCeEngine engine = new SqlCeEngine(connectionString);
            try
            {
                engine.Compact(null);
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("ServerDatabaseConnectionFalied"), ex);
                fma.ShowDialog();
                return;
            }

            // The new password is collected only after the check, and the fields change only when
            // the dialog returns OK.
            var formConfigPass = new FormConfigPassword();
            if (formConfigPass.ShowDialog() == DialogResult.OK)
            {
                _newHost360SqlCePassword = formConfigPass.Pass;
                // The verified password is kept encrypted so SaveHost360Configuration can open the
                // file with it before setting the new one.
                _currentHost360SqlCePassword = cePassword;
                _host360SqlCePasswordChanged = true;
                // Enabling Apply also makes btnHost360OK_Click save before closing.
                btnHost360Apply.Enabled = true;
            }
        }

        /// <summary>
        /// Requires an instance name, then tests with the typed database name, so the database
        /// itself must be reachable.
        /// </summary>
        private void btnHost360DbConnectionTest_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtHost360SqlInstance.Text))
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("DBInstanceCannotBeEmpty"));
                fma.ShowDialog();
                return;
            }

            try
            {
                // The OLEDB path runs whenever the SQL Server radio is not checked.
                // TestConnectionOLEDB turns a blank name into Master.
                if (rbHost360SqlServer.Checked)
                    _host360DbManagerBusiness.TestConecetion(txtHost360SqlInstance.Text, txtHost360SqlUser.Text,
                        txtHost360SqlPass.Text, txtHost360DbName.Text);
                else
                    TestConnectionOLEDB(txtHost360SqlInstance.Text, txtHost360SqlUser.Text,
                        txtHost360SqlPass.Text, txtHost360DbName.Text);

                var fma = new FormMessageDescription(ResourceHelper.GetString("Sucess"), ResourceHelper.GetString("TestConnectionSuccessful"));
                fma.ShowDialog();
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("ServerDatabaseConnectionFalied"), ex);
                fma.ShowDialog();
            }
        }

        /// <summary>
        /// Creates the Host 360 database in this order: a name is required, the create script must
        /// be present, Master must open, and the typed database must not open. Only then does the
        /// script run.
        /// </summary>
        private void btnHost360DbCreate_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtHost360DbName.Text))
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("DatabaseNameCannotBeEmpty"));
                fma.ShowDialog();
                return;
            }

            if (!File.Exists(System.Windows.Forms.Application.StartupPath + @"\Scripts\Create\tormeTroHost360.sql"))
            {
                MessageBox.Show(ResourceHelper.GetString("CreateScriptNotFound") + " " + ResourceHelper.GetString("Details") + ": " + System.Windows.Forms.Application.ExecutablePath + @"\Scripts\Create\tormeTroHost360.sql", ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // A failure here means the server or the credentials are wrong, so creation stops
                // with details.
                _host360DbManagerBusiness.TestConecetion(txtHost360SqlInstance.Text, txtHost360SqlUser.Text, txtHost360SqlPass.Text, "Master");
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("ServerDatabaseConnectionFalied"), ex);
                fma.ShowDialog();
                return;
            }

            try
            {
                // If the typed database opens, it already exists and creation stops. An exception
                // is swallowed and counts as absence.
                _host360DbManagerBusiness.TestConecetion(txtHost360SqlInstance.Text, txtHost360SqlUser.Text, txtHost360SqlPass.Text, txtHost360DbName.Text);

                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), string.Format(ResourceHelper.GetString("DatabaseExistsInThisServer"), txtHost360DbName.Text));
                fma.ShowDialog();
                return;
            }
            catch { }

            try
            {
                // Always connects to Master with the SQL Server provider, whichever radio is
                // checked.
                var provider = DataBaseProvider.CreateProvider(DataBaseProviders.SqlServer,
                    "Data Source=" + txtHost360SqlInstance.Text + "; Initial Catalog=Master; Application Name =tormeTroHost; User Id=" +
                    txtHost360SqlUser.Text + "; Password=" + txtHost360SqlPass.Text + ";");
                // Every occurrence of DB_Name in the script, matched case-sensitively, becomes the
                // typed name. Typing Host360 turns "CREATE DATABASE DB_Name" into "CREATE DATABASE
                // Host360".
                var scriptTxt = File.ReadAllText(System.Windows.Forms.Application.StartupPath + @"\Scripts\Create\tormeTroHost360.sql").Replace("DB_Name", txtHost360DbName.Text);
                ExecuteScript(scriptTxt, provider);


            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("CreateDatabaseFailed"), ex);
                fma.ShowDialog();
                return;
            }

            var fma2 = new FormMessageDescription(ResourceHelper.GetString("Sucess"), ResourceHelper.GetString("CreateDatabaseSucess"));
            fma2.ShowDialog();
        }

        /// <summary>
        /// Upgrades Host 360 to VersionHost360, then reads the version back. If that read throws,
        /// the error message is shown even though the update call returned.
        /// </summary>
        private void btnHost360DbUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateManager.DoUpdateHost360(VersionHost360);

                var versionHos360Result = 1;
                using (var unitOfWork = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create())
                {
                    versionHos360Result = Convert.ToInt32(unitOfWork.Parameters.Retrieve(Host360ParameterType.DataBaseVersion).ParameterValue);
                }

                // Update stays enabled if the version read back differs from the target, for
                // example 7 against 8.
                btnHost360DbUpdate.Enabled = !(versionHos360Result == VersionHost360);
                lblHost360Version.Text = ResourceHelper.GetString("DBVersion") + " " + versionHos360Result;

                MessageBox.Show(ResourceHelper.GetString("UpdateSuccessfullyExecuted"), ResourceHelper.GetString("Sucess"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("ErrorUpdatingDatabase") + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// When Apply is disabled there is nothing unsaved, so the form closes without saving.
        /// Otherwise it closes only if the save succeeds.
        /// </summary>
        private void btnHost360OK_Click(object sender, EventArgs e)
        {
            if (!btnHost360Apply.Enabled || SaveHost360Configuration())
                this.Close();
        }

        /// <summary>
        /// Writes the Host 360 provider and connection data to the registry and returns true.
        /// Failures show a message and return false, so callers keep the form open and Apply
        /// enabled.
        /// </summary>
        private bool SaveHost360Configuration()
        {
            try
            {
                string host360DataProviderType = string.Empty;
                string host360ConnectionString = string.Empty;

                if (rbHost360SqlCe.Checked)
                {
                    // A pending password is applied to the file before anything is written to the
                    // registry.
                    if (_host360SqlCePasswordChanged)
                    {
                        var connectionString = Registry.Read(RegistryRoot.LocalMachine,
                            @"Software\JalvaTec\tormeTro\Host", "PathInstall", "")?.ToString() + @"\tormeTroHost360.sdf";
                        var engine = new SqlCeEngine(string.Format("Data Source={0};Password={1}", connectionString, Cryptography.Decrypt(_currentHost360SqlCePassword)));
                        // Compacting in place with the old, decrypted password first confirms that
                        // it still opens the file.
                        engine.Compact(null);
                        // With an empty Data Source, the destination is the same file, so this
                        // rewrites it under the new password.
                        engine.Compact($"Data Source=; Password ={_newHost360SqlCePassword}");
                        // The new password is stored encrypted so the registry write below and
                        // later changes use it as the current one.
                        _currentHost360SqlCePassword = Cryptography.Encrypt(_newHost360SqlCePassword);
                    }

                    host360DataProviderType = "1";
                    // For SQL Compact, the registry connection value holds only the encrypted
                    // password, the form that LoadConfiguration reads back.
                    host360ConnectionString = _currentHost360SqlCePassword;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(txtHost360DbName.Text))
                    {
                        MessageBox.Show(ResourceHelper.GetString("DatabaseNameCannotBeEmpty"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    try
                    {
                        _host360DbManagerBusiness.TestConecetion(txtHost360SqlInstance.Text, txtHost360SqlUser.Text, txtHost360SqlPass.Text, txtHost360DbName.Text);
                        // Type 3 is written whenever the server test passes, since the OLEDB
                        // radios on this tab are hidden and disabled.
                        host360DataProviderType = "3";
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToTestConnectionWithDB") + txtHost360DbName.Text + ". " + ResourceHelper.GetString("PleaseCheckInformationProvided") + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // The password goes into the stored string in encrypted form. The other parts
                    // are the typed values as they are.
                    host360ConnectionString = $"Data Source={txtHost360SqlInstance.Text}; Initial Catalog={txtHost360DbName.Text}; ;Application Name =tormeTroHost;User Id={txtHost360SqlUser.Text}; Password={Cryptography.Encrypt(txtHost360SqlPass.Text)};";
                }

                // The connection value is written before the type. Any exception here, or in the
                // Compact calls above, is shown in full and returns false.
                Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "Host360ConnectionString", host360ConnectionString);
                Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "Host360DataProviderType", host360DataProviderType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Apply is disabled only after a successful save, so a failed save can be retried.
        /// </summary>
        private void btnHost360Apply_Click(object sender, EventArgs e)
        {
            if (SaveHost360Configuration())
            {
                MessageBox.Show(ResourceHelper.GetString("DataOfDatabaseAccessSavedSuccessfully"), ResourceHelper.GetString("Sucess"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                btnHost360Apply.Enabled = false;
            }
        }

        /// <summary>
        /// Wired to all four Host 360 radios, so it runs for both the unchecked and the checked
        /// one. Each run tests rbHost360SqlServer.Checked, so the last run sets the final state.
        /// </summary>
        private void rbHost360SqlCe_CheckedChanged(object sender, EventArgs e)
        {
            if (rbHost360SqlServer.Checked)
            {
                btnHost360Apply.Enabled = true;
                gbHost360Configurations.Enabled = true;
                btnHost360SqlCePass.Enabled = false;

                // The boxes are refilled only when the stored type is server-based. A stored
                // Compact value holds just the encrypted password and is not a key=value
                // connection string.
                var connectionString = DatabaseSettings.Host360ConnectionString;
                if (!string.IsNullOrEmpty(connectionString))
                {
                    var databaseType = DatabaseSettings.Host360DatabaseProviderType;
                    if (databaseType == DatabaseProviderType.MicrosoftSQLServer || databaseType == DatabaseProviderType.OLEDBSQLServer)
                    {
                        // SqlConnectionStringBuilder parses the key=value pairs, and Password
                        // receives the stored value as written.
                        var connStringBuilder = new SqlConnectionStringBuilder(connectionString);
                        txtHost360SqlPass.Text = connStringBuilder.Password;
                        txtHost360SqlInstance.Text = connStringBuilder.DataSource;
                        txtHost360SqlUser.Text = connStringBuilder.UserID;
                        txtHost360DbName.Text = connStringBuilder.InitialCatalog;
                    }
                }
            }
            else
            {
                // The Compact choice needs only the password button. Apply is enabled because the
                // provider change is unsaved.
                gbHost360Configurations.Enabled = false;
                btnHost360SqlCePass.Enabled = true;
                btnHost360Apply.Enabled = true;
            }
        }
        #region events

        /// <summary>
        /// Wired to all four Host 360 server boxes, so any edit enables Apply.
        /// </summary>
        private void txtHost360SqlInstance_TextChanged(object sender, EventArgs e)
        {
            btnHost360Apply.Enabled = true;
        }

        #endregion

        #region Tab Host LdapSyncCache

        /// <summary>
        /// The result of the LDAP sync ConfigPassword becomes the state of that tab's Apply button.
        /// </summary>
        private void btnHostLdapSyncqlCePass_Click(object sender, EventArgs e)
        {
            try
            {
                this.btnHostLdapSyncApply.Enabled = this._hostLdapSyncDbManagerBusiness.ConfigPassword();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("ServerDatabaseConnectionFalied") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates the LDAP sync cache database: a name is required, Master must open, and the
        /// typed database must not open, in the same steps as the other tabs.
        /// </summary>
        private void btnHostLdapSyncDbCreate_Click(object sender, EventArgs e)
        {
            var dbName = txtLdapDbName.Text;
            string dbServer = txtLdapServer.Text;
            string dbUser = this.txtLdapSyncUser.Text;
            string dbPass = txtLdapUserPass.Text;
            if (txtLdapDbName.Text.Length <= 0)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("DatabaseNameCannotBeEmpty"));
                fma.ShowDialog(); return;
            }
            try
            {
                if (this._hostLdapSyncDbManagerBusiness.TestConecetion(dbServer, dbUser, dbPass, "Master"))
                {
                    try
                    {
                        // If the typed database opens, it already exists and creation stops.
                        // Exceptions are swallowed and count as absence.
                        if (this._hostLdapSyncDbManagerBusiness.TestConecetion(dbServer, dbUser, dbPass, dbName))
                        {
                            var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), string.Format(ResourceHelper.GetString("DatabaseExistsInThisServer"), txtLdapDbName.Text));
                            fma.ShowDialog();
                            return;
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("ServerDatabaseConnectionFalied"), ex);
                fma.ShowDialog();
                return;
            }

            if (!File.Exists(SApplication.StartupPath + @"\Scripts\Create\tormeTroHostDBCreate.sql") && tabControl1.SelectedIndex == 0)
            {
                MessageBox.Show(ResourceHelper.GetString("CreateScriptNotFound") + " " + ResourceHelper.GetString("Details") + ": " + SApplication.ExecutablePath + @"\Scripts\Create\tormeTroHostDBCreate.sql", ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {

                // Always built for the SQL Server provider, because this tab offers no visible
                // OLEDB choice.
                DBCreateManager dbCreate = new DbHostLdapSyncCreateManager(dbName, dbServer, dbUser, dbPass, ProviderType.SQLServer);


                dbCreate.CreateDataBase();
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("CreateDatabaseFailed"), ex);
                fma.ShowDialog(); return;
            }

            var fma2 = new FormMessageDescription(ResourceHelper.GetString("Sucess"), ResourceHelper.GetString("CreateDatabaseSucess"));
            fma2.ShowDialog();
        }

        /// <summary>
        /// Requires an instance name, then connects to Master, so only the server and the
        /// credentials are tested.
        /// </summary>
        private void btnHostLdapSyncDbConnectionTest_Click(object sender, EventArgs e)
        {
            if (txtLdapServer.Text.Length <= 0)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("DBInstanceCannotBeEmpty"));
                fma.ShowDialog(); return;
            }
            try
            {
                if (_hostCacheDbManagerBusiness.TestConecetion(txtLdapServer.Text, this.txtLdapSyncUser.Text, txtLdapUserPass.Text, "Master"))
                {
                    var fma = new FormMessageDescription(ResourceHelper.GetString("Sucess"), ResourceHelper.GetString("TestConnectionSuccessful"));
                    fma.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                var fma = new FormMessageDescription(ResourceHelper.GetString("Error"), ResourceHelper.GetString("ServerDatabaseConnectionFalied"), ex);
                fma.ShowDialog();
            }
        }

        /// <summary>
        /// Upgrades the LDAP sync cache to VersionHostLdapSync, then reads the version parameter
        /// back for the label and the button.
        /// </summary>
        private void btnHostLdapSyncDbUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateManager.DoUpdateHostLdapSyncCache(Convert.ToInt32(VersionHostLdapSync));
                var versionLdapSyncResult = 1;
                using (var unitOfWork = IoC.GetInstance().Get<ILdapSyncCacheUnitOfWorkFactory>().Create())
                {
                    versionLdapSyncResult = Convert.ToInt32(unitOfWork.Parameters.Retrieve(LdapSyncParameterType.DataBaseVersion).ParameterValue);
                }

                this.lblHostLdapSyncVersion.Text = ResourceHelper.GetString("DBVersion") + " " + versionLdapSyncResult.ToString();
                // Update stays enabled if the version read back is not 2.
                btnHostLdapSyncDbUpdate.Enabled = !(VersionHostLdapSync == versionLdapSyncResult);
                MessageBox.Show(ResourceHelper.GetString("UpdateSuccessfullyExecuted"), ResourceHelper.GetString("Sucess"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("ErrorUpdatingDatabase") + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only the SQL Server radio is wired. Because both radios share the group, switching to
        /// Compact unchecks it and runs the else branch.
        /// </summary>
        private void rbHostLdapSyncSqlServer_CheckedChanged(object sender, EventArgs e)
        {
            if (rbHostLdapSyncSqlServer.Checked)
            {
                this.btnHostLdapSyncApply.Enabled = true;
                gbHosLdapSyncConfigurations.Enabled = true;
                btnHostLdapSyncqlCePass.Enabled = false;

                // As on the Host 360 tab, the boxes are refilled only when the stored LDAP type is
                // server-based.
                var connectionString = DatabaseSettings.LdapSyncCacheConnectionString;
                if (!string.IsNullOrEmpty(connectionString))
                {
                    var databaseType = DatabaseSettings.LdapSyncCacheDatabaseProviderType;
                    if (databaseType == DatabaseProviderType.MicrosoftSQLServer || databaseType == DatabaseProviderType.OLEDBSQLServer)
                    {
                        var connStringBuilder = new SqlConnectionStringBuilder(connectionString);
                        txtLdapUserPass.Text = connStringBuilder.Password;
                        txtLdapServer.Text = connStringBuilder.DataSource;
                        txtLdapSyncUser.Text = connStringBuilder.UserID;
                        txtLdapDbName.Text = connStringBuilder.InitialCatalog;
                    }
                }
            }
            else
            {
                gbHosLdapSyncConfigurations.Enabled = false;
                btnHostLdapSyncqlCePass.Enabled = true;
                this.btnHostLdapSyncApply.Enabled = true;
            }
        }

        /// <summary>
        /// Apply is disabled only after SaveLdapSyncConfiguration returns true.
        /// </summary>
        private void btnHostLdapSyncApply_Click(object sender, EventArgs e)
        {
            if (SaveLdapSyncConfiguration())
            {
                MessageBox.Show(ResourceHelper.GetString("DataOfDatabaseAccessSavedSuccessfully"), ResourceHelper.GetString("Sucess"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.btnHostLdapSyncApply.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the LDAP sync provider and connection to the registry and returns true, or false
        /// after showing an error.
        /// </summary>
        private bool SaveLdapSyncConfiguration()
        {
            try
            {
                // A name is required only while the server group is enabled.
                if (txtLdapDbName.Text.Length <= 0 && gbHosLdapSyncConfigurations.Enabled)
                {
                    MessageBox.Show(ResourceHelper.GetString("DatabaseNameCannotBeEmpty"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // SQL Compact copies the encrypted LdapSyncCacheConnect value, re-encrypted, to
                // LdapSyncCacheConnectionString, records type 1 and returns at once.
                if (rbLdapSyncCe.Checked)
                {
                    string Config = Cryptography.Decrypt(Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheConnect", "").ToString());
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheConnectionString", Cryptography.Encrypt(Config.ToString()));
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheDataProviderType", "1");
                    return true;
                }
                else if (rbHostLdapSyncSqlServer.Checked)
                {
                    string ConnectionString = "";
                    try
                    {
                        // Blocks the UI thread for two seconds before the test, as on the first
                        // tab.
                        Thread.Sleep(2000);

                        _hostLdapSyncDbManagerBusiness.TestConecetion(txtLdapServer.Text, txtLdapSyncUser.Text, txtLdapUserPass.Text, txtLdapDbName.Text);
                        // The connection string is built only after the test passes, with the
                        // password encrypted and the other fields as typed.
                        ConnectionString = string.Format("Data Source={0}; Initial Catalog={1}; Application Name =tormeTroHost;User Id={2}; Password={3};", txtLdapServer.Text, txtLdapDbName.Text, txtLdapSyncUser.Text, Cryptography.Encrypt(txtLdapUserPass.Text));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToTestConnectionWithDB") + txtLdapDbName.Text + ". " + ResourceHelper.GetString("PleaseCheckInformationProvided") + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The rethrow reaches the outer catch, which shows a second dialog with
                        // the full exception and returns false.
                        throw (ex);
                    }

                    // The type is written before the connection string, as in the other save
                    // paths.
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheDataProviderType", "3");
                    Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "LdapSyncCacheConnectionString", ConnectionString);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Also reached when neither radio is checked, which returns true without writing
            // anything.
            return true;
        }

        /// <summary>
        /// Closes without saving, so unapplied LDAP edits are dropped.
        /// </summary>
        private void btnHostLdapSyncCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// With Apply disabled nothing is unsaved, so the form closes at once. Otherwise it closes
        /// only after a successful save.
        /// </summary>
        private void btnHostLdapSyncOK_Click(object sender, EventArgs e)
        {
            if (!this.btnHostLdapSyncApply.Enabled || this.SaveLdapSyncConfiguration())
                this.Close();
        }
        #endregion


    }
}
