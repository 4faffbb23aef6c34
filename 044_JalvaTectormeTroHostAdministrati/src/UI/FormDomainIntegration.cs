/*
 * Lists the non-local domains returned by a DomainManager, keeps each one's user-search record
 * keyed by DomainID, and keeps a combo box of candidate default domains in step with that list and
 * with the system-domain checkbox. Load runs RefreshDomainList first so that _domains exists
 * before LoadDefaultDomainList builds the combo. After the add, remove and properties dialogs the
 * list is re-read, and RefreshDefaultDomainList patches the combo rather than rebuilding it.
 * Ticking the checkbox writes a Business setting. Any change to the combo selection writes the
 * "defaultDomain" policy parameter through the cache repository.
 */
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Text;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Cache.Business;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business.Manager;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

    public partial class FormDomainIntegration : Form
    {
        /// <summary>
        /// Name shown in the combo for the built-in system domain. It is not in _domains, so it is
        /// added or removed by hand according to the checkbox.
        /// </summary>
        private const string LOCAL_DOMAIN_TORMETRO = "tormeTro";

        private string _formTitle;
        private DomainManager _manager;
        /// <summary>
        /// Every domain from the last GetDomains call, local ones included. It is null until the
        /// first successful load, and the combo handlers search it by name.
        /// </summary>
        private List<Domain> _domains;

        /// <summary>
        /// User-search records keyed by DomainID, filled only for non-local domains. Because the
        /// list view shows only those domains, any selected row has an entry here.
        /// </summary>
        Dictionary<Int32, UserSearch> _user;

        public FormDomainIntegration()
        {
            InitializeComponent();
            // Culture is set up after InitializeComponent and before LoadResourceHelper, so the
            // resource lookups replace the designer texts in the current culture.
            JalvaTec.Core.Globalization.GlobalizationSettings.InitializeCulture();
            LoadResourceHelper();

            _manager = new DomainManager();
            _user = new Dictionary<Int32, UserSearch>();
        }

        /// <summary>
        /// Método responsável por configurar os textos do Windows Forms.
        /// </summary>
        private void LoadResourceHelper()
        {
            _formTitle = ResourceHelper.GetString("DomainsIntegration");
            this.Text = _formTitle;

            lblTile.Text = ResourceHelper.GetString("DomainController");
            lblDescription.Text = ResourceHelper.GetString("ConfigureDomains");
            lblListDomains.Text = ResourceHelper.GetString("DomainsList") + ":";

            clDomainName.Text = ResourceHelper.GetString("DomainName");
            clIPAddress.Text = ResourceHelper.GetString("IPAddress");
            clUser.Text = ResourceHelper.GetString("User");

            ckbAllowedAuthSystemDomain.Text = ResourceHelper.GetString("UseSystemDomains");
            lblAllowedAuthSystemDomain.Text = ResourceHelper.GetString("UsersAndPassword");

            btnAdd.Text = ResourceHelper.GetString("Add");
            btnRemove.Text = ResourceHelper.GetString("Remove");
            btnClose.Text = ResourceHelper.GetString("Close");
            btnProperties.Text = ResourceHelper.GetString("Properties");

            lblDefaultDomains.Text = ResourceHelper.GetString("DomainDefault") + ":";
        }

        private void RefreshDefaultDomainList()
        {
            // The system domain is removed when the checkbox is cleared and appended at the end
            // when it is ticked. No other case changes it.
            if (cmbDefaultDomains.Items.Contains(LOCAL_DOMAIN_TORMETRO) && !ckbAllowedAuthSystemDomain.Checked)
                cmbDefaultDomains.Items.Remove(LOCAL_DOMAIN_TORMETRO);
            else if (!cmbDefaultDomains.Items.Contains(LOCAL_DOMAIN_TORMETRO) && ckbAllowedAuthSystemDomain.Checked)
                cmbDefaultDomains.Items.Add(LOCAL_DOMAIN_TORMETRO);

            // Domain names are only added when missing and are never removed here, so
            // btnRemove_Click removes a deleted domain from the combo itself.
            if (_domains != null)
                foreach (Domain domain in _domains)
                    if (!cmbDefaultDomains.Items.Contains(domain.Name))
                        cmbDefaultDomains.Items.Add(domain.Name);
        }

        /// <summary>
        /// Builds the combo from scratch and picks the initial default. Example: with domains A and
        /// B, the box ticked and a stored default of "b", the items are tormeTro, A, B and "B" is
        /// selected through the case-insensitive match. A stored "C", or an empty domain list,
        /// falls through to the system domain.
        /// </summary>
        private void LoadDefaultDomainList()
        {
            cmbDefaultDomains.Items.Clear();

            // The domain list failed to load; the error was already shown.
            if (_domains == null)
                return;

            if (_domains.Count > 0)
            {
                if (ckbAllowedAuthSystemDomain.Checked)
                    cmbDefaultDomains.Items.Add(LOCAL_DOMAIN_TORMETRO);

                foreach (Domain domain in _domains)
                    cmbDefaultDomains.Items.Add(domain.Name);

                // The match is case-insensitive, and the stored name is returned in the domain's
                // own casing.
                string defaultDomainName = Cache.Business.Settings.DefaultDomain;
                Domain defaultDomain = _domains.Find(delegate(Domain d) { return d.Name.Equals(defaultDomainName, StringComparison.InvariantCultureIgnoreCase); });
                if (defaultDomain != null)
                {
                    // Setting SelectedItem raises SelectedIndexChanged, which writes the value
                    // back to the policy parameter.
                    cmbDefaultDomains.SelectedItem = defaultDomain.Name;
                    return;
                }
            }

            SetLocalDomainAsDefault();
        }

        /// <summary>
        /// Setting Checked to true raises CheckedChanged if the box was cleared. That persists the
        /// setting and adds the system domain before it is selected here.
        /// </summary>
        private void SetLocalDomainAsDefault()
        {
            ckbAllowedAuthSystemDomain.Checked = true;
            if (!cmbDefaultDomains.Items.Contains(LOCAL_DOMAIN_TORMETRO))
                cmbDefaultDomains.Items.Add(LOCAL_DOMAIN_TORMETRO);

            cmbDefaultDomains.SelectedItem = LOCAL_DOMAIN_TORMETRO;
        }

        private void FormDomainIntegration_Load(object sender, EventArgs e)
        {
            RefreshDomainList();

            LoadDefaultDomainList();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FormDomainIntegrationAdd formDomainIntegrationAdd = new FormDomainIntegrationAdd();

            if (formDomainIntegrationAdd.ShowDialog() == DialogResult.OK)
            {
                // Re-reading the list replaces _domains, so the combo patch on the next line sees
                // the new domain.
                RefreshDomainList();

                RefreshDefaultDomainList();

                if (cmbDefaultDomains.SelectedItem != null && cmbDefaultDomains.SelectedItem.Equals("<" + ResourceHelper.GetString("SelectDomain") + ">"))
                {
                    cmbDefaultDomains.SelectedItem = _domains[0].Name;
                    cmbDefaultDomains.Items.Remove("<" + ResourceHelper.GetString("SelectDomain") + ">");
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lvDomains.SelectedItems.Count > 0)
            {
                try
                {
                    // The first column holds domain.Name, so this text is the key for the lookup
                    // into _domains.
                    string domainName = lvDomains.SelectedItems[0].SubItems[0].Text;

                    // The current default domain cannot be removed. The user must first pick
                    // another default.
                    if (domainName.Equals(cmbDefaultDomains.SelectedItem.ToString()))
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToRemoveDefaultDomain"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    Domain selectedDomain = _domains.Find(delegate(Domain d) { return d.Name.Equals(domainName); });

                    // RemoveDomain takes the domain together with its user-search record, so both
                    // are fetched before the call.
                    UserSearch selectedUserSearch = _manager.GetDomainUserSerch(selectedDomain);

                    _manager.RemoveDomain(selectedDomain, selectedUserSearch);

                    RefreshDomainList();

                    //Verifica se a opção padrão for o domínio removido, alterar para a primeira opção da lista.
                    if (domainName.Equals(cmbDefaultDomains.SelectedItem))
                        cmbDefaultDomains.SelectedIndex = 0;

                    // Needed because RefreshDefaultDomainList never drops names.
                    cmbDefaultDomains.Items.Remove(domainName);
                }

                catch (Exception ex)
                {
                    MessageBox.Show(ResourceHelper.GetString("FailedToRemoveADomain") + ex.Message, _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnProperties_Click(object sender, EventArgs e)
        {
            if (lvDomains.SelectedItems.Count > 0)
            {
                string domainName = lvDomains.SelectedItems[0].SubItems[0].Text;
                Domain domain = _domains.Find(delegate(Domain d) { return d.Name.Equals(domainName); });
                // The properties dialog gets the cached record from the last refresh rather than
                // querying the manager again.
                UserSearch user = _user[domain.DomainID];

                FormDomainIntegrationProperties formDomainIntegrationProperties = new FormDomainIntegrationProperties(domain, user);

                if (formDomainIntegrationProperties.ShowDialog() == DialogResult.OK)
                    RefreshDomainList();

            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void RefreshDomainList()
        {
            // Loading the stored flag raises CheckedChanged when it differs from the box, which
            // runs the combo patch before _domains is re-read below.
            ckbAllowedAuthSystemDomain.Checked = JalvaTec.tormeTro.Host.Business.Settings.AllowAuhtFromSystemDomain;

            lvDomains.Items.Clear();
            try
            {
                _domains = _manager.GetDomains();

                // Cleared before the loop so that Add does not throw for IDs kept from an earlier
                // refresh.
                _user.Clear();

                foreach (Domain domain in _domains)
                {
                    // Local domains stay in _domains for the combo but get no row and no
                    // user-search entry.
                    if (!domain.IsLocal)
                    {
                        UserSearch us = _manager.GetDomainUserSerch(domain);
                        // A missing record stops the loop. The catch shows the message, and rows
                        // added before it stay in the list.
                        if (us == null)
                            throw (new Exception(ResourceHelper.GetString("CouldNotFindUser") + domain.Name));
                        _user.Add(domain.DomainID, us);

                        ListViewItem item = new ListViewItem();
                        item.SubItems[0].Text = domain.Name;
                        item.SubItems.Add(domain.AddressName);
                        item.SubItems.Add(us.UserSearchLogon);

                        lvDomains.Items.Add(item);
                    }
                }

                // The list was cleared, so nothing is selected and both buttons are disabled here.
                UpdateButtonsStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("FailToUpdateDomainList") + ex.Message, _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lvDomains_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonsStatus();
        }

        private void UpdateButtonsStatus()
        {
            btnRemove.Enabled = (lvDomains.SelectedItems.Count > 0);
            btnProperties.Enabled = (lvDomains.SelectedItems.Count > 0);
        }

        private void ckbAllowedAuthSystemDomain_CheckedChanged(object sender, EventArgs e)
        {
            // The box cannot be cleared while the system domain is the default. Re-checking it
            // raises this handler again, and that second run persists true.
            if (!ckbAllowedAuthSystemDomain.Checked)
                if (LOCAL_DOMAIN_TORMETRO.Equals(cmbDefaultDomains.SelectedItem))
                {
                    MessageBox.Show(ResourceHelper.GetString("FailedUnchecktormeTroDefaultDomain"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ckbAllowedAuthSystemDomain.Checked = true;
                    return;
                }

            // Written before the combo is patched, so the setting matches the box even if later
            // steps throw.
            Business.Settings.AllowAuhtFromSystemDomain = ckbAllowedAuthSystemDomain.Checked;

            RefreshDefaultDomainList();

            if (cmbDefaultDomains.SelectedItem != null && cmbDefaultDomains.SelectedItem.Equals("<" + ResourceHelper.GetString("SelectDomain") + ">"))
            {
                cmbDefaultDomains.SelectedItem = LOCAL_DOMAIN_TORMETRO;
                cmbDefaultDomains.Items.Remove("<" + ResourceHelper.GetString("SelectDomain") + ">");
            }
        }

        /// <summary>
        /// Persists the combo selection whenever it changes, including changes made in code from
        /// other handlers.
        /// </summary>
        private void cmbDefaultDomains_SelectedIndexChanged(object sender, EventArgs e)
        {
            string domainDefaultName = string.Empty;

            // Names are compared with ==, which is case-sensitive, unlike the match in
            // LoadDefaultDomainList.
            var domain = _domains?.Find(d => d.Name == cmbDefaultDomains.SelectedItem.ToString());

            if (domain != null)
            {
                domainDefaultName = domain.Name.ToString();
            }
            else
            {
                if (cmbDefaultDomains.SelectedItem.Equals(LOCAL_DOMAIN_TORMETRO))
                {
                    domainDefaultName = LOCAL_DOMAIN_TORMETRO;
                }
                else
                {
                    // A selection that is neither a loaded domain nor the system domain is stored
                    // as "-1".
                    domainDefaultName = "-1";
                }
            }

            var repository = Cache.Business.LegacyIoC.CacheRepositoryIoC.GetInstance().Get<Cache.Business.DataAccess.Repositorio.Interfaces.IRepositorioPolicyParameter>();
            // The parameter is updated in place if it exists, otherwise it is inserted, so there
            // is one "defaultDomain" row either way.
            var parameter = repository.RetrieveByName("defaultDomain");

            if (parameter != null)
            {
                parameter.PolicyParameterValue = domainDefaultName;
                repository.Update(parameter);
            }
            else
            {
                parameter = new Cache.Business.PolicyParameter();
                parameter.PolicyParameterName = "defaultDomain";
                parameter.PolicyParameterValue = domainDefaultName;
                repository.Insert(parameter);
            }
        }
    }
}
