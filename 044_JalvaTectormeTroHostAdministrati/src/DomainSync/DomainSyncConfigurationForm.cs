/*
 * A WinForms dialog for creating or editing one domain connection. A side menu of three groups
 * switches the right-hand panel among sub-editors, and every one of them is given the same
 * DomainConnectionSettings instance, so their edits accumulate in that shared object. The
 * constructors build the controls, load services and the attribute-mapping editor, then apply
 * localized texts, and that order matters because each step touches controls the earlier one
 * creates. Link labels inside the sub-editors jump to other tabs, and the form keeps the bolded
 * menu item in step. OK and Apply validate the shared settings, fill in defaults, and add or
 * update them through the settings service.
 */
using System;
using System.Drawing;
using JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Domain;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;
using Infragistics.Win.UltraWinExplorerBar;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.DomainSync
{
    public class DomainSyncConfigurationForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Public so code outside the form can reach it; it starts disabled and is turned on only
        /// through EnableApply.
        /// </summary>
        public System.Windows.Forms.Button btnApply;
        /// <summary>
        /// The one settings object every sub-editor is built from and writes into; SaveChanges
        /// validates and persists this same instance.
        /// </summary>
        private readonly DomainConnectionSettings _domainConnectionSettings;
        private IDomainConnectionSettingsService _domainConnectionSettingsService;
        private ISyncExecutionApiService _syncApiHelper;
        /// <summary>
        /// Built once in LoadCofiguration and reused on each visit to the mapping tab, so its state
        /// survives tab switches; most other editors are rebuilt on every visit.
        /// </summary>
        private DomainAttributeMapping _domainAttributeMapping;
        private SyncAccounts _syncAccounts;
        private SyncSettings _syncSettings;
        private ConfigSyncInterval _syncInterval;
        private SyncUsers _syncUsers;
        private DomainSearchBase _domainBaseOfSearch;
        private FailedDomainSearchBases _failedDomainSearchBases;
        /// <summary>
        /// The menu item shown in bold; each navigation path un-bolds it before bolding the new
        /// one.
        /// </summary>
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem _lastSelectedItem;
        private IDataCenterStatusService _dataCenterStatusService;
        private IntegratedAuthentication _integratedAuthentication;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private UltraExplorerBar ConfigMenu;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblDescription;

        /// <summary>
        /// Chooses Add versus Update in SaveChanges and the OK caption in SetResources; the edit
        /// constructor leaves it at its default of false.
        /// </summary>
        public bool IsNewDomain { get; set; }

        /// <summary>
        /// Constructor for a new domain: starts from empty settings, so IsNewDomain must be true
        /// before SetResources runs for the OK button to read Add.
        /// </summary>
        public DomainSyncConfigurationForm()
        {
            IsNewDomain = true;
            _domainConnectionSettings = new DomainConnectionSettings();
            _syncApiHelper = IoC.GetInstance().Get<ISyncExecutionApiService>();

            // InitializeComponent has to come first, because the following calls index ConfigMenu
            // groups by key and would find nothing otherwise.
            InitializeComponent();
            GlobalizationSettings.InitializeCulture();
            ConfigMenu.Groups.ExpandAll();
            LoadCofiguration();
            SetResources();
        }

        /// <summary>
        /// Constructor for Edit
        /// </summary>
        /// <param name="domainConnectionSettings"></param>
        public DomainSyncConfigurationForm(DomainConnectionSettings domainConnectionSettings)
        {
            // IsNewDomain is not set here, so it stays false and SaveChanges will call Update on
            // the settings passed in.
            _domainConnectionSettings = domainConnectionSettings;
            _syncApiHelper = IoC.GetInstance().Get<ISyncExecutionApiService>();

            InitializeComponent();
            GlobalizationSettings.InitializeCulture();
            ConfigMenu.Groups.ExpandAll();
            LoadCofiguration();
            SetResources();
        }

        /// <summary>
        /// Groups[0] is the DomainControl group, so this shows and bolds the Connection editor as
        /// though the user had clicked it.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            var item = ConfigMenu.Groups[0].Items["Connection"];
            ConfigMenu_ItemClick(this, new ItemEventArgs(item));
        }

        /// <summary>
        /// Replaces the designer's hard-coded captions with localized strings looked up by group
        /// and item key; those keys must match the ones set in InitializeComponent.
        /// </summary>
        private void SetResources()
        {
            //DomainGroup
            ConfigMenu.Groups["DomainControl"].Text = ResourceHelper.GetString("DomainTabGroupName");
            ConfigMenu.Groups["DomainControl"].Items["Connection"].Text = ResourceHelper.GetString("ConnectionTabName");
            ConfigMenu.Groups["DomainControl"].Items["Map"].Text = ResourceHelper.GetString("MappingTabName");
            ConfigMenu.Groups["DomainControl"].Items["SearchBase"].Text = ResourceHelper.GetString("FiltersTabName");
            ConfigMenu.Groups["DomainControl"].Items["Authentication"].Text = ResourceHelper.GetString("integratedAuthentication");

            //SyncGroup
            ConfigMenu.Groups["SyncOptions"].Text = ResourceHelper.GetString("SynchronizationTabGroupName");
            ConfigMenu.Groups["SyncOptions"].Items["UserCredential"].Text = ResourceHelper.GetString("UserSyncTabName");
            ConfigMenu.Groups["SyncOptions"].Items["GeneralSettings"].Text = ResourceHelper.GetString("GPVGeneralSettings");
            ConfigMenu.Groups["SyncOptions"].Items["Accounts"].Text = ResourceHelper.GetString("AccountSyncTabName");

            //SyncInter
            ConfigMenu.Groups["SyncInterval"].Text = ResourceHelper.GetString("SyncIntervalTabName");

            //Main Panel
            if (Settings.NewAuthentication)
            {
                lblTitle.Text = ResourceHelper.GetString("DomainIntegrationTitle");
                this.Text = ResourceHelper.GetString("DomainIntegrationTitle");
            }
            else
            {
                lblTitle.Text = ResourceHelper.GetString("LdapDomainSync");
                this.Text = ResourceHelper.GetString("LdapDomainSync");
            }
            lblDescription.Text = ResourceHelper.GetString("DomainIntegrationDescription");
            btnApply.Text = ResourceHelper.GetString("Apply");
            btnCancel.Text = ResourceHelper.GetString("Cancel");

            // Read once at construction, so changing IsNewDomain after the form is built leaves
            // the OK caption as it was.
            btnOK.Text = IsNewDomain ? ResourceHelper.GetString("Add") : ResourceHelper.GetString("Ok");
        }

        /// <summary>
        /// Prepares state that the tabs and SaveChanges rely on and gates the sync groups on the
        /// data-center status.
        /// </summary>
        private void LoadCofiguration()
        {
            // Guarantees SyncSettings is non-null, since SaveChanges and ValidateAttributeMapping
            // dereference it without checking.
            _domainConnectionSettings.SyncSettings = _domainConnectionSettings.SyncSettings ?? new DomainSyncSettings();

            _domainAttributeMapping = new DomainAttributeMapping(_domainConnectionSettings.AdvancedParameters);
            _failedDomainSearchBases = new FailedDomainSearchBases();
            _domainConnectionSettingsService = IoC.GetInstance().Get<IDomainConnectionSettingsService>();
            _dataCenterStatusService = IoC.GetInstance().Get<IDataCenterStatusService>();

            // When domain sync is off, the SyncOptions and SyncInterval groups are disabled,
            // leaving only the DomainControl tabs usable.
            var isDomainSyncEnabled = _dataCenterStatusService.IsDomainSyncEnabled();
            ConfigMenu.Groups["SyncOptions"].Enabled = isDomainSyncEnabled;
            ConfigMenu.Groups["SyncInterval"].Enabled = isDomainSyncEnabled;
        }

        /// <summary>
        /// Handles a click on a menu item: moves the bold highlight to it, then swaps panel1's
        /// content for the editor matching the item's key.
        /// </summary>
        private void ConfigMenu_ItemClick(object sender, ItemEventArgs e)
		{
            //change format of item previous selected
            if (_lastSelectedItem != null)
            {
                _lastSelectedItem.Settings.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            }

            e.Item.Settings.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            _lastSelectedItem = e.Item;

            // The key checks are separate ifs, not else-ifs; keys are distinct, so at most one
            // block runs, and an unknown key only moves the highlight.
            if (e.Item.Key == "Connection")
            {
                // A fresh DomainIntegrationAdd is built on each visit, reading current values from
                // the shared settings.
                panel1.Controls.Clear();
                var domainIntegrationAdd = new DomainIntegrationAdd(_domainConnectionSettings);
                panel1.Controls.Add(domainIntegrationAdd);
                domainIntegrationAdd.Focus();
            }

            if (e.Item.Key == "Map")
            {
                panel1.Controls.Clear();
                panel1.Controls.Add(_domainAttributeMapping);
                _domainAttributeMapping.Focus();
            }

            if (e.Item.Key == "SearchBase")
            {
                panel1.Controls.Clear();
                _domainBaseOfSearch = new DomainSearchBase(_domainConnectionSettings);
                panel1.Controls.Add(_domainBaseOfSearch);
                // The failed-filter link is wired on each new instance, so it always leads back
                // through MoveToFailedDomainSearchBasesTab to this panel.
                _domainBaseOfSearch.lblFailedFilter.LinkClicked += MoveToFailedDomainSearchBasesTab;
                _domainBaseOfSearch.Focus();
            }

            if (e.Item.Key == "GeneralSettings")
            {
                panel1.Controls.Clear();
                _syncSettings = new SyncSettings(_domainConnectionSettings);
                _syncSettings.lblAccountNameNotMapped.LinkClicked += MoveToMappingTab;
                panel1.Controls.Add(_syncSettings);
                _syncSettings.Focus();
            }

            if (e.Item.Key == "Accounts")
            {
                // Users and Accounts editors are rebuilt on each click; their "not enabled" and
                // "not mapped" links route to the general-settings or mapping tab.
                _syncAccounts = new SyncAccounts(_domainConnectionSettings);
                _syncAccounts.lblAccountsSyncNotEnabled.LinkClicked += MoveToSyncGeneralSettings;
                _syncAccounts.lblAccountCodeNotMapped.LinkClicked += MoveToMappingTab;
                panel1.Controls.Clear();
                panel1.Controls.Add(_syncAccounts);
                _syncAccounts.Focus();
            }

            if (e.Item.Key == "UserCredential")
            {
                _syncUsers = new SyncUsers(_domainConnectionSettings);
                _syncUsers.lblUsersSyncNotEnabled.LinkClicked += MoveToSyncGeneralSettings;
                _syncUsers.lblEmailNotMapped.LinkClicked += MoveToMappingTab;
                _syncUsers.lblPinNotMapped.LinkClicked += MoveToMappingTab;
                _syncUsers.lblPhysicalIdentifierNotMapped.LinkClicked += MoveToMappingTab;
                panel1.Controls.Clear();
                panel1.Controls.Add(_syncUsers);
                _syncUsers.Focus();
            }

            if (e.Item.Key == "Authentication")
            {
               panel1.Controls.Clear();
               _integratedAuthentication = new IntegratedAuthentication(_domainConnectionSettings);
               panel1.Controls.Add(_integratedAuthentication);
               _integratedAuthentication.Focus();
            }
        }

	    /// <summary>
	    /// Handles a click on a group header: shows the group's default editor, then bolds the
	    /// group's first item.
	    /// </summary>
	    private void ConfigMenu_GroupClick(object sender, GroupEventArgs e)
        {
            //change to domain settings tab
	        if (e.Group.Key == "DomainControl")
            {
                panel1.Controls.Clear();
                var domainIntegrationAdd = new DomainIntegrationAdd(_domainConnectionSettings);
                panel1.Controls.Add(domainIntegrationAdd);
                domainIntegrationAdd.Focus();
            }

            if (e.Group.Key == "SyncOptions")
            {
                _syncSettings = new SyncSettings(_domainConnectionSettings);
                _syncSettings.lblAccountNameNotMapped.LinkClicked += MoveToMappingTab;
                panel1.Controls.Clear();
                panel1.Controls.Add(_syncSettings);
                _syncSettings.Focus();
            }

            // SyncInterval is a group with no items, so its editor is opened from the header click
            // alone.
            if (e.Group.Key == "SyncInterval")
            {
                panel1.Controls.Clear();
                _syncInterval = new ConfigSyncInterval(_domainConnectionSettings);
                panel1.Controls.Add(_syncInterval);
                _syncInterval.Focus();
            }

            //change format of item previous selected
            if (_lastSelectedItem != null)
            {
                _lastSelectedItem.Settings.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            }

            // For an item-less group such as SyncInterval, the old item loses its bold while
            // _lastSelectedItem still points at it.
            if (e.Group.Items.Count > 0)
            {
                e.Group.Items[0].Settings.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                _lastSelectedItem = e.Group.Items[0];
            }
        }

        /// <summary>
        /// Cancels any collapse not started by the expansion button under the mouse, so clicks
        /// elsewhere on a header cannot fold a group.
        /// </summary>
        private void ConfigMenu_GroupCollapsing(object sender, CancelableGroupEventArgs e)
        {
            var lastSelectReferenceGroup = sender as UltraExplorerBar;
            var toggle = false;

            // Hit-tests the current mouse position, then walks up the parent chain; finding an
            // ExpansionButtonUIElement anywhere on that chain allows the collapse.
            var clientPoint = lastSelectReferenceGroup.PointToClient(System.Windows.Forms.Control.MousePosition);
            for (var uiElement = lastSelectReferenceGroup.UIElement.ElementFromPoint(clientPoint);
                 uiElement != null;
                 uiElement = uiElement.Parent)
            {
                if (!(uiElement is ExpansionButtonUIElement)) continue;
                toggle = true;
                break;
            }
            e.Cancel = !toggle;
        }

        /// <summary>
        /// Saves without closing; Apply is disabled after a successful save and stays enabled after
        /// a failed one so the user can retry.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            btnApply.Enabled = !SaveChanges(false);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saves and closes; the return value is ignored because SaveChanges closes the form only
        /// when the save succeeds.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveChanges(true);
        }

        /// <summary>
        /// Return to mapping tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveToMappingTab(object sender, EventArgs e)
        {
            if (_lastSelectedItem != null)
            {
                _lastSelectedItem.Settings.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            }

            // Groups[0].Items[1] is the Map item, given the item order connection, map, search
            // base, authentication set in InitializeComponent; reordering those items breaks this.
            ConfigMenu.Groups[0].Items[1].Settings.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            _lastSelectedItem = ConfigMenu.Groups[0].Items[1];

            panel1.Controls.Clear();
            panel1.Controls.Add(_domainAttributeMapping);
            _domainAttributeMapping.Focus();

            // The sender is cast to LinkLabel and compared by Name, so these strings must match
            // the label names inside the sub-editors.
            if (((System.Windows.Forms.LinkLabel)sender).Name.Equals("lblAccountCodeNotMapped"))
                _domainAttributeMapping.FocusOnParameter(AdvancedParameters.AccountCode);

            if (((System.Windows.Forms.LinkLabel)sender).Name.Equals("lblAccountNameNotMapped"))
                _domainAttributeMapping.FocusOnParameter(AdvancedParameters.AccountName);

            // If the Users editor reports the PIN as mapped, focus goes to the SecurePIN row,
            // otherwise to the plain PIN row; this reads _syncUsers, which exists whenever its PIN
            // link was clicked.
            if (((System.Windows.Forms.LinkLabel)sender).Name.Equals("lblPinNotMapped"))
                _domainAttributeMapping.FocusOnParameter(_syncUsers.IsPinMapped ? AdvancedParameters.SecurePIN : AdvancedParameters.PIN);

            if (((System.Windows.Forms.LinkLabel)sender).Name.Equals("lblPhysicalIdentifierNotMapped"))
                _domainAttributeMapping.FocusOnParameter(AdvancedParameters.PhysicalIdentifier);

            if (((System.Windows.Forms.LinkLabel)sender).Name.Equals("lblFullNameNotMapped"))
                _domainAttributeMapping.FocusOnParameter(AdvancedParameters.FullName);

            if (((System.Windows.Forms.LinkLabel)sender).Name.Equals("lblEmailNotMapped"))
                _domainAttributeMapping.FocusOnParameter(AdvancedParameters.Email);
        }

        /// <summary>
        /// Goes to the general sync settings; Groups[1].Items[0] is the GeneralSettings item, first
        /// in the SyncOptions group.
        /// </summary>
        private void MoveToSyncGeneralSettings(object sender, EventArgs e)
        {
            if (_lastSelectedItem != null)
            {
                _lastSelectedItem.Settings.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            }

            ConfigMenu.Groups[1].Items[0].Settings.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            _lastSelectedItem = ConfigMenu.Groups[1].Items[0];

            _syncSettings = new SyncSettings(_domainConnectionSettings);
            _syncSettings.lblAccountNameNotMapped.LinkClicked += MoveToMappingTab;
            panel1.Controls.Clear();
            panel1.Controls.Add(_syncSettings);
            _syncSettings.Focus();
        }

        /// <summary>
        /// Builds the failed-bases view from the error list held by the current search-base editor,
        /// whose link raised this event; the menu highlight is left unchanged.
        /// </summary>
        private void MoveToFailedDomainSearchBasesTab(object sender, EventArgs e)
        {
            _failedDomainSearchBases = new FailedDomainSearchBases(_domainConnectionSettings, _domainBaseOfSearch.BasesDNWithError);
            _failedDomainSearchBases.lblReturnToFiltersTab.LinkClicked += MoveToDomainSearchBaseTab;
            panel1.Controls.Clear();
            panel1.Controls.Add(_failedDomainSearchBases);
            _failedDomainSearchBases.Focus();
        }

        /// <summary>
        /// Returns from the failed-bases view by rebuilding the search-base editor from the shared
        /// settings and rewiring its failed-filter link.
        /// </summary>
        private void MoveToDomainSearchBaseTab(object sender, EventArgs e)
        {
            _domainBaseOfSearch = new DomainSearchBase(_domainConnectionSettings);
            _domainBaseOfSearch.lblFailedFilter.LinkClicked += MoveToFailedDomainSearchBasesTab;
            panel1.Controls.Clear();
            panel1.Controls.Add(_domainBaseOfSearch);
            _domainBaseOfSearch.Focus();
        }

        /// <summary>
        /// Validates, tests the connection, applies defaults and persists; returns true on success,
        /// and on any exception shows a message box and returns false.
        /// </summary>
        public bool SaveChanges(bool saveAndClose)
        {
            var retorno = true;
            try
            {
                // Throws ArgumentException naming a missing field; the general catch below shows
                // it after the add or edit failure text.
                ValidateFields();
                
                // The connection test only runs when the Connection editor is the one currently in
                // panel1; from any other tab it is skipped.
                foreach (var control in panel1.Controls)
                {
                    if (control is DomainIntegrationAdd)
                        (control as DomainIntegrationAdd).DoConnectionTest();
                }

                // With no search bases configured, BaseDN becomes the only one; ValidateFields has
                // already ensured BaseDN is not empty.
                if (_domainConnectionSettings.SyncSettings.BasesOfSearch.Count == 0)
                {
                    _domainConnectionSettings.SyncSettings.BasesOfSearch.Add(_domainConnectionSettings.BaseDN);
                }

                // Accounts taken from organizational units without a separate account code get
                // their code mapped to objectGUID.
                if (_domainConnectionSettings.SyncSettings.AccountsSettings.IsFromOrganizationalUnit && !_domainConnectionSettings.SyncSettings.AccountsSettings.IncludeAccountCode)
                {
                    _domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountCode] = "objectGUID";
                }
                
                // IsNewDomain picks Add or Update on the domain settings service; a duplicate on
                // add surfaces as DomainAlreadyRegisteredException.
                if (IsNewDomain)
                {
                    _domainConnectionSettingsService.Add(_domainConnectionSettings);
                }
                else
                    _domainConnectionSettingsService.Update(_domainConnectionSettings);

                // Close runs inside the try, so the form stays open whenever validation, the
                // connection test or the service call throws.
                if (saveAndClose)
                    Close();
            }
            catch (DomainAlreadyRegisteredException)
            {
                // A duplicate domain gets its own message, with no exception text appended.
                System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("DomainAlareadyRegisteredMessage"), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                retorno = false;
            }
            catch (Exception ex)
            {
                // Resource strings store line breaks as literal backslash-n and backslash-r
                // sequences; the Replace calls turn them into real control characters before
                // ex.Message is appended.
                if (IsNewDomain)
                    System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("FailureToAddNewDomain").Replace("\\n", "\n").Replace("\\r", "\r") + ex.Message, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                else
                    System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("FailureToEditNewDomain").Replace("\\n", "\n").Replace("\\r", "\r") + ex.Message, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                retorno = false;
            }

            return retorno;
        }

        /// <summary>
        /// Checks the required connection fields, then the attribute mapping; each failing check
        /// overwrites missingField, so only the last one in order is reported.
        /// </summary>
        private void ValidateFields()
        { 
            var missingField = string.Empty;

            // Example: with DomainName and BaseDN both empty, the later BaseDN check wins and the
            // message names "Base DN".
            if (string.IsNullOrEmpty(_domainConnectionSettings.DomainName))
                missingField = ResourceHelper.GetString("DomainName");

            if (string.IsNullOrEmpty(_domainConnectionSettings.ServerAddress))
                missingField = ResourceHelper.GetString("lblDomainServerAddress");

            // Google Cloud Identity connections need no logon or password, so both checks are
            // skipped for that connection type.
            if ((_domainConnectionSettings.LdapConnectionType != LdapConnectionType.GoogleCloudIdentity) && (string.IsNullOrEmpty(_domainConnectionSettings.Logon)))
                missingField = ResourceHelper.GetString("UserToSearch");

            if ((_domainConnectionSettings.LdapConnectionType != LdapConnectionType.GoogleCloudIdentity) && string.IsNullOrEmpty(_domainConnectionSettings.GetDecryptedPassword()))
                missingField = ResourceHelper.GetString("Pass");

            if (string.IsNullOrEmpty(_domainConnectionSettings.BaseDN))
                missingField = "Base DN";

            if (!string.IsNullOrEmpty(missingField))
            {
                throw new ArgumentException(string.Format(ResourceHelper.GetString("RequiredFieldError"), missingField));
            }

            // Mapping is checked only after every connection field is present, because the throw
            // above exits first.
            ValidateAttributeMapping();
        }

        /// <summary>
        /// Checks that each attribute the enabled sync options depend on has a mapping, using the
        /// same rule that the last failing check decides the reported name.
        /// </summary>
        private void ValidateAttributeMapping()
        {
            string missingField = string.Empty;

            if (_domainConnectionSettings.SyncSettings.GroupsSettings.Enabled)
            {
                if (string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.GroupObjectClass]))
                {
                    missingField = "GroupObjectClass";
                }

                if (string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.GroupName]))
                {
                    missingField = ResourceHelper.GetString("TablePropertyGroupName");
                }

                // The group-membership attribute is needed only when group and user sync are both
                // enabled.
                if (_domainConnectionSettings.SyncSettings.UsersSettings.Enabled && string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.UserGroupMemberships]))
                {
                    missingField = "UserGroupMemberships";
                }
            }

            if (_domainConnectionSettings.SyncSettings.AccountsSettings.Enabled)
            {
                if (string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountName]))
                {
                    missingField = ResourceHelper.GetString("TablePropertyUserAccountName");
                }
                if (_domainConnectionSettings.SyncSettings.AccountsSettings.IncludeAccountCode && string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountCode]))
                {
                    missingField = ResourceHelper.GetString("TablePropertyUserAccountCode");
                }
            }

            if (_domainConnectionSettings.SyncSettings.UsersSettings.Enabled)
            {
                if (string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.UserObjectClass]))
                {
                    missingField = "UserObjectClass";
                }

                if (_domainConnectionSettings.SyncSettings.UsersSettings.IncludePIN && string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.PIN]))
                {
                    missingField = "PIN";
                }

                if (_domainConnectionSettings.SyncSettings.UsersSettings.IncludeSecurePIN && string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.SecurePIN]))
                {
                    missingField = ResourceHelper.GetString("TablePropertySecurePin");
                }

                if (_domainConnectionSettings.SyncSettings.UsersSettings.IncludeEmail && string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.Email]))
                {
                    missingField = "Email";
                }

                if (_domainConnectionSettings.SyncSettings.UsersSettings.IncludePhysicalIdentifier && string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.PhysicalIdentifier]))
                {
                    missingField = ResourceHelper.GetString("TablePropertyPhysicalIdentifier");
                }
            }

            // Logon, FullName and both organizational-unit attributes are required whatever sync
            // options are enabled, and these run last, so one of them is reported ahead of any
            // option-specific gap.
            if (string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.Logon]))
            {
                missingField = "Logon";
            }

            if (string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.FullName]))
            {
                missingField = ResourceHelper.GetString("TablePropertyFullName");
            }

            if (string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.OrganizationalUnitName]))
            {
                missingField = ResourceHelper.GetString("TablePropertyOrganizationalUnitName");
            }

            if (string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.OrganizationalUnitObjectClass]))
            {
                missingField = "OrganizationalUnitObjectClass";
            }

            if (!string.IsNullOrEmpty(missingField))
            {
                throw new ArgumentException(string.Format(ResourceHelper.GetString("AttributeNotMapped"), missingField));
            }
        }

        /// <summary>
        /// Change handler for the sub-editors' inputs; for a new domain Apply stays disabled, so
        /// the only way to save it is OK, shown as Add.
        /// </summary>
        private void EnableApply(object sender, EventArgs e)
        {
            btnApply.Enabled = !IsNewDomain;
        }

        /// <summary>
        /// Hooks each given control's change event to EnableApply by runtime type; ComboBox and
        /// ListBox use TextChanged, Button uses Click, and a control of none of the listed types
        /// gets no handler.
        /// </summary>
        public void RegisterControllers(params System.Windows.Forms.Control[] controls)
        {
            foreach (System.Windows.Forms.Control control in controls)
            {
                if (control is System.Windows.Forms.RadioButton)
                {
                    ((System.Windows.Forms.RadioButton)control).CheckedChanged += EnableApply;
                }
                if (control is System.Windows.Forms.NumericUpDown)
                {
                    ((System.Windows.Forms.NumericUpDown)control).ValueChanged += EnableApply;
                }
                if (control is System.Windows.Forms.TextBox)
                {
                    ((System.Windows.Forms.TextBox)control).TextChanged += EnableApply;
                }
                if (control is System.Windows.Forms.ComboBox)
                {
                    ((System.Windows.Forms.ComboBox)control).TextChanged += EnableApply;
                }
                if (control is System.Windows.Forms.CheckBox)
                {
                    ((System.Windows.Forms.CheckBox)control).CheckStateChanged += EnableApply;
                }
                if (control is System.Windows.Forms.ListBox)
                {
                    ((System.Windows.Forms.ListBox)control).TextChanged += EnableApply;
                }
                if (control is System.Windows.Forms.DateTimePicker)
                {
                    ((System.Windows.Forms.DateTimePicker)control).ValueChanged += EnableApply;
                }
                if (control is System.Windows.Forms.DataGridView)
                {
                    ((System.Windows.Forms.DataGridView)control).CellValueChanged += EnableApply;
                }
                if (control is System.Windows.Forms.TreeView)
                {
                    ((System.Windows.Forms.TreeView)control).AfterCheck += EnableApply;
                }
                if (control is MyListView)
                {
                    ((MyListView)control).OnItemsChanged += EnableApply;
                }
                if (control is System.Windows.Forms.Button)
                {
                    ((System.Windows.Forms.Button)control).Click += EnableApply;
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container on explicit disposal, then lets the base Form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three menu groups and their items with the keys the handlers switch on; item
        /// order inside each group is relied on by index in MoveToMappingTab and
        /// MoveToSyncGeneralSettings. Captions set here are placeholders that SetResources
        /// overwrites, and Apply starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            var domainControlGroup = new UltraExplorerBarGroup();
            var connectionItem = new UltraExplorerBarItem();
            var appearance1 = new Infragistics.Win.Appearance();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DomainSyncConfigurationForm));
            var appearance2 = new Infragistics.Win.Appearance();
            var mapItem = new UltraExplorerBarItem();
            var appearance3 = new Infragistics.Win.Appearance();
            var searchBaseItem = new UltraExplorerBarItem();
            var appearance29 = new Infragistics.Win.Appearance();
            var appearance30 = new Infragistics.Win.Appearance();
            var authenticationItem = new UltraExplorerBarItem();
            var authenticationAppearance = new Infragistics.Win.Appearance();
            var appearance19 = new Infragistics.Win.Appearance();
            var appearance20 = new Infragistics.Win.Appearance();
            var appearance18 = new Infragistics.Win.Appearance();
            var appearance21 = new Infragistics.Win.Appearance();
            var appearance22 = new Infragistics.Win.Appearance();
            var syncOptionsGroup = new UltraExplorerBarGroup();
            var generalSettingsItem = new UltraExplorerBarItem();
            var appearance4 = new Infragistics.Win.Appearance();
            var userCredentialItem = new UltraExplorerBarItem();
            var appearance6 = new Infragistics.Win.Appearance();
            var accountsItem = new UltraExplorerBarItem();
            var appearance5 = new Infragistics.Win.Appearance();
            var appearance23 = new Infragistics.Win.Appearance();
            var syncIntervalGroup = new UltraExplorerBarGroup();
            var appearance13 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var appearance14 = new Infragistics.Win.Appearance();
            var appearance15 = new Infragistics.Win.Appearance();
            var appearance16 = new Infragistics.Win.Appearance();
            var appearance9 = new Infragistics.Win.Appearance();
            var appearance10 = new Infragistics.Win.Appearance();
            var appearance11 = new Infragistics.Win.Appearance();
            var appearance8 = new Infragistics.Win.Appearance();
            var appearance12 = new Infragistics.Win.Appearance();
            var appearance17 = new Infragistics.Win.Appearance();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.ConfigMenu = new UltraExplorerBar();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new Point(258, 65);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(498, 445);
            this.panel1.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(516, 521);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new Point(597, 521);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Location = new Point(678, 521);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 23);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "Aplicar";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // ConfigMenu
            // 
            this.ConfigMenu.AnimationEnabled = false;
            this.ConfigMenu.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            connectionItem.Key = "Connection";
            appearance1.Image = resources.GetObject("appearance1.Image");
            connectionItem.Settings.AppearancesSmall.ActiveAppearance = appearance1;
            appearance2.Image = resources.GetObject("appearance2.Image");
            connectionItem.Settings.AppearancesSmall.Appearance = appearance2;
            connectionItem.Text = "Conexão";
            mapItem.Key = "Map";
            appearance3.Image = resources.GetObject("appearance3.Image");
            mapItem.Settings.AppearancesSmall.Appearance = appearance3;
            mapItem.Settings.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            mapItem.Text = "Mapeamento de Atributos";
            searchBaseItem.Key = "SearchBase";
            appearance29.Image = resources.GetObject("appearance29.Image");
            searchBaseItem.Settings.AppearancesSmall.Appearance = appearance29;
            appearance30.Image = resources.GetObject("appearance30.Image");
            searchBaseItem.Settings.AppearancesSmall.HotTrackAppearance = appearance30;
            searchBaseItem.Text = "Filtros";
            authenticationItem.Key = "Authentication";
            authenticationAppearance.Image = Properties.Resources.configurar_autenticacao;
            authenticationItem.Settings.AppearancesSmall.Appearance = authenticationAppearance;
            authenticationItem.Text = "Autenticação integrada";
            domainControlGroup.Items.AddRange(new UltraExplorerBarItem[] { connectionItem, mapItem, searchBaseItem, authenticationItem });
            domainControlGroup.Key = "DomainControl";
            domainControlGroup.Settings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
            domainControlGroup.Settings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            domainControlGroup.Settings.AllowItemDrop = Infragistics.Win.DefaultableBoolean.False;
            appearance19.Image = resources.GetObject("appearance19.Image");
            domainControlGroup.Settings.AppearancesSmall.ActiveAppearance = appearance19;
            appearance20.Image = resources.GetObject("appearance20.Image");
            domainControlGroup.Settings.AppearancesSmall.ActiveHeaderAppearance = appearance20;
            appearance18.Image = resources.GetObject("appearance18.Image");
            domainControlGroup.Settings.AppearancesSmall.Appearance = appearance18;
            appearance21.Image = resources.GetObject("appearance21.Image");
            domainControlGroup.Settings.AppearancesSmall.EditAppearance = appearance21;
            appearance22.Image = resources.GetObject("appearance22.Image");
            domainControlGroup.Settings.AppearancesSmall.HeaderAppearance = appearance22;
            domainControlGroup.Settings.ContainerHeight = 114;
            domainControlGroup.Settings.NavigationAllowHide = Infragistics.Win.DefaultableBoolean.False;
            domainControlGroup.Settings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.False;
            domainControlGroup.Text = "Controlador de dominios";
            generalSettingsItem.Key = "GeneralSettings";
            appearance4.Image = resources.GetObject("appearance4.Image");
            generalSettingsItem.Settings.AppearancesSmall.Appearance = appearance4;
            generalSettingsItem.Text = "Configurações gerais";
            userCredentialItem.Key = "UserCredential";
            appearance6.Image = resources.GetObject("appearance6.Image");
            userCredentialItem.Settings.AppearancesSmall.Appearance = appearance6;
            userCredentialItem.Text = "Usuários";
            accountsItem.Key = "Accounts";
            appearance5.Image = resources.GetObject("appearance5.Image");
            accountsItem.Settings.AppearancesSmall.Appearance = appearance5;
            accountsItem.Text = "Contas";
            syncOptionsGroup.Items.AddRange(new UltraExplorerBarItem[] { generalSettingsItem, userCredentialItem, accountsItem });
            syncOptionsGroup.Key = "SyncOptions";
            syncOptionsGroup.Settings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
            syncOptionsGroup.Settings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            syncOptionsGroup.Settings.AllowItemDrop = Infragistics.Win.DefaultableBoolean.False;
            appearance23.Image = resources.GetObject("appearance23.Image");
            syncOptionsGroup.Settings.AppearancesSmall.HeaderAppearance = appearance23;
            syncOptionsGroup.Settings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.False;
            syncOptionsGroup.Text = "Sincronia";
            appearance13.Image = resources.GetObject("appearance13.Image");
            syncIntervalGroup.ItemSettings.AppearancesSmall.ActiveAppearance = appearance13;
            appearance7.Image = resources.GetObject("appearance7.Image");
            syncIntervalGroup.ItemSettings.AppearancesSmall.Appearance = appearance7;
            appearance14.Image = resources.GetObject("appearance14.Image");
            syncIntervalGroup.ItemSettings.AppearancesSmall.CheckedAppearance = appearance14;
            appearance15.Image = resources.GetObject("appearance15.Image");
            syncIntervalGroup.ItemSettings.AppearancesSmall.EditAppearance = appearance15;
            appearance16.Image = resources.GetObject("appearance16.Image");
            syncIntervalGroup.ItemSettings.AppearancesSmall.HotTrackAppearance = appearance16;
            syncIntervalGroup.Key = "SyncInterval";
            syncIntervalGroup.Settings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
            syncIntervalGroup.Settings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            syncIntervalGroup.Settings.AllowItemDrop = Infragistics.Win.DefaultableBoolean.False;
            appearance9.Image = resources.GetObject("appearance9.Image");
            syncIntervalGroup.Settings.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = resources.GetObject("appearance10.Image");
            syncIntervalGroup.Settings.AppearancesSmall.ActiveAppearance = appearance10;
            appearance11.Image = resources.GetObject("appearance11.Image");
            syncIntervalGroup.Settings.AppearancesSmall.ActiveHeaderAppearance = appearance11;
            appearance8.Image = resources.GetObject("appearance8.Image");
            syncIntervalGroup.Settings.AppearancesSmall.Appearance = appearance8;
            appearance12.Image = resources.GetObject("appearance12.Image");
            syncIntervalGroup.Settings.AppearancesSmall.EditAppearance = appearance12;
            appearance17.Image = resources.GetObject("appearance17.Image");
            syncIntervalGroup.Settings.AppearancesSmall.HeaderAppearance = appearance17;
            syncIntervalGroup.Settings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.False;
            syncIntervalGroup.Text = "Intervalo de sincronia";
            this.ConfigMenu.Groups.AddRange(new UltraExplorerBarGroup[] { domainControlGroup, syncOptionsGroup, syncIntervalGroup });
            this.ConfigMenu.GroupSettings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.False;
            this.ConfigMenu.GroupSettings.Style = GroupStyle.SmallImages;
            this.ConfigMenu.ItemSettings.Style = ItemStyle.Button;
            this.ConfigMenu.Location = new Point(7, 88);
            this.ConfigMenu.Name = "ConfigMenu";
            this.ConfigMenu.Size = new Size(252, 422);
            this.ConfigMenu.TabIndex = 1;
            this.ConfigMenu.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ConfigMenu.ViewStyle = UltraExplorerBarViewStyle.XP;
            this.ConfigMenu.GroupClick += new GroupClickEventHandler(this.ConfigMenu_GroupClick);
            this.ConfigMenu.GroupCollapsing += new GroupCollapsingEventHandler(this.ConfigMenu_GroupCollapsing);
            this.ConfigMenu.ItemClick += new ItemClickEventHandler(this.ConfigMenu_ItemClick);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new Point(13, 13);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(137, 13);
            this.lblTitle.TabIndex = 6;
            this.lblTitle.Text = "Integração de Domínio";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = Color.Transparent;
            this.lblDescription.Location = new Point(13, 34);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(423, 13);
            this.lblDescription.TabIndex = 7;
            this.lblDescription.Text = "Configure as propriedades de conexão e sincronia com controladores de domínio LDAP.";
            // 
            // DomainSyncConfigurationForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new Size(764, 556);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ConfigMenu);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "DomainSyncConfigurationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Domain integration";
            this.Load += new EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ConfigMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
