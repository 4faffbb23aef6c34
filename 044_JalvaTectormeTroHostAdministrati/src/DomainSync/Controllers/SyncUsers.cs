/*
 * A user sync page that shows which user attributes (email, PIN, secure PIN, physical identifier)
 * will be synchronized, working on the DomainConnectionSettings it receives. The constructor works
 * out PIN and secure PIN mapping before SetResources so the PIN warning can pick its wording. Load
 * reads the physical identifier mapping, lays out the panel, checks boxes from stored flags and
 * enables a box only when users sync is on and its attribute is mapped. Leave writes the include
 * flags back into the same settings.
 */
using System;
using System.Windows.Forms;

using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;


namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    public partial class SyncUsers : UserControl
    {
        #region Fields

        /// <summary>
        /// Source of the mapping parameters and the user sync flags; Leave writes into this same
        /// instance.
        /// </summary>
        private readonly DomainConnectionSettings _domainConnectionSettings;

        /// <summary>
        /// Set once in the constructor from whether the parameter is non-empty; this class does not
        /// recompute it later.
        /// </summary>
        private bool _isPinMapped;
        private bool _isSecurePinMapped;
        /// <summary>
        /// Unlike the PIN flags, recomputed on each Load, so it reflects the parameter at load
        /// time.
        /// </summary>
        private bool _isPhysicalIdentifierMapped;
        #endregion

        #region Properties

        /// <summary>
        /// Reports the PIN mapping captured at construction.
        /// </summary>
        public bool IsPinMapped
        {
            get { return _isPinMapped; }
        }
        #endregion

        #region C'tor

        public SyncUsers(DomainConnectionSettings domainConnectionSettings)
        {
            _domainConnectionSettings = domainConnectionSettings;

            // These must be set before SetResources below, which picks the PIN warning text from
            // _isPinMapped.
            _isPinMapped = !string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.PIN]);
            _isSecurePinMapped = !string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.SecurePIN]);


            // The controls must exist before SetResources assigns their texts.
            InitializeComponent();
            SetResources();
        }
        #endregion

        #region Event Handlers

        private void SyncUsersProperties_Load(object sender, EventArgs e)
        {
            _isPhysicalIdentifierMapped = !string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.PhysicalIdentifier]);

            // With users sync on, the not-enabled link is hidden and the attributes panel moves up
            // from y=116 to y=83 to fill its space; otherwise both keep their designer placement.
            if (_domainConnectionSettings.SyncSettings.UsersSettings.Enabled)
            {
                lblUsersSyncNotEnabled.Visible = false;
                pnlUserAttributes.Location = new System.Drawing.Point(0, 83);
            }

            // Boxes show the stored flags even when they are disabled below, so Leave writes those
            // values back unchanged unless the user edits an enabled box.
            ckbEmail.Checked = _domainConnectionSettings.SyncSettings.UsersSettings.IncludeEmail;
            ckbSyncPIN.Checked = _domainConnectionSettings.SyncSettings.UsersSettings.IncludePIN;
            ckbUseSecurePIN.Checked = _domainConnectionSettings.SyncSettings.UsersSettings.IncludeSecurePIN;
            ckbSyncCards.Checked = _domainConnectionSettings.SyncSettings.UsersSettings.IncludePhysicalIdentifier;

            // The divider texts are greyed out while users sync is off.
            lblPropertiesDivider.Enabled = _domainConnectionSettings.SyncSettings.UsersSettings.Enabled;
            lblPropertiesDividerDescription.Enabled = _domainConnectionSettings.SyncSettings.UsersSettings.Enabled;

            lblEmailNotMapped.Visible =
                _domainConnectionSettings.SyncSettings.UsersSettings.Enabled &&
                string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.Email]);

            lblPhysicalIdentifierNotMapped.Visible =
                _domainConnectionSettings.SyncSettings.UsersSettings.Enabled &&
                !_isPhysicalIdentifierMapped;

            // One link covers both PIN kinds: it appears if either is unmapped, and its text names
            // secure PIN only when PIN is mapped; e.g. PIN mapped and secure PIN empty gives the
            // secure PIN text, both empty gives PIN.
            lblPinNotMapped.Visible =
                _domainConnectionSettings.SyncSettings.UsersSettings.Enabled &&
                (!_isPinMapped || !_isSecurePinMapped);



            // Email is gated through the link visibility set just above, so the two expressions
            // must stay in step; the other boxes combine users sync with their own mapping flag.
            ckbEmail.Enabled = !lblEmailNotMapped.Visible && _domainConnectionSettings.SyncSettings.UsersSettings.Enabled;
            ckbSyncPIN.Enabled = _domainConnectionSettings.SyncSettings.UsersSettings.Enabled && _isPinMapped;
            ckbUseSecurePIN.Enabled = _domainConnectionSettings.SyncSettings.UsersSettings.Enabled && _isSecurePinMapped;
            ckbSyncCards.Enabled = _domainConnectionSettings.SyncSettings.UsersSettings.Enabled && _isPhysicalIdentifierMapped;


            ((DomainSyncConfigurationForm) ParentForm).RegisterControllers(new[]
            {
                ckbEmail,
                ckbSyncPIN,
                ckbUseSecurePIN,
                ckbSyncCards
            });
        }

        /// <summary>
        /// Called from the constructor, before Load, so the PIN link text depends only on the
        /// constructor-time mapping.
        /// </summary>
        private void SetResources()
        {
            lblTitle.Text = ResourceHelper.GetString("UserSyncTabTitle");
            lblDescription.Text = ResourceHelper.GetString("UserSyncDescription");
            lblPropertiesDivider.Text = ResourceHelper.GetString("UserSyncDivider");
            lblPropertiesDividerDescription.Text = ResourceHelper.GetString("UserSyncDividerDescription");
            ckbSyncPIN.Text = ResourceHelper.GetString("SyncPinCheckbox");
            ckbUseSecurePIN.Text = ResourceHelper.GetString("SyncSecurePinCheckbox");
            ckbSyncCards.Text = ResourceHelper.GetString("SyncPhysicalIdentifiersCheckbox");

            lblEmailNotMapped.Text = string.Format(ResourceHelper.GetString("AttributeNotMapped"), "email");
            lblPhysicalIdentifierNotMapped.Text = string.Format(ResourceHelper.GetString("AttributeNotMapped"), ResourceHelper.GetString("TablePropertyPhysicalIdentifier").ToLower());
            lblPinNotMapped.Text = string.Format(ResourceHelper.GetString("AttributeNotMapped"), _isPinMapped ? ResourceHelper.GetString("TablePropertySecurePin") : "PIN");

            lblUsersSyncNotEnabled.Text = ResourceHelper.GetString("UserSyncNotEnabled");
        }

        #endregion

        /// <summary>
        /// Copies each include box into the users settings when focus leaves; the Enabled line
        /// reassigns the stored value, so this page never changes whether users sync is on.
        /// </summary>
        private void SyncUsersProperties_Leave(object sender, EventArgs e)
        {
            _domainConnectionSettings.SyncSettings.UsersSettings.Enabled = _domainConnectionSettings.SyncSettings.UsersSettings.Enabled;
            _domainConnectionSettings.SyncSettings.UsersSettings.IncludeEmail = ckbEmail.Checked;
            _domainConnectionSettings.SyncSettings.UsersSettings.IncludePIN = ckbSyncPIN.Checked;
            _domainConnectionSettings.SyncSettings.UsersSettings.IncludeSecurePIN = ckbUseSecurePIN.Checked;
            _domainConnectionSettings.SyncSettings.UsersSettings.IncludePhysicalIdentifier = ckbSyncCards.Checked;
        }
    }
}
