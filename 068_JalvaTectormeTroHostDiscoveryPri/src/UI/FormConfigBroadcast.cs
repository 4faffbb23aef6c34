using System;
using System.Net;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI
{
    /// <summary>
    /// Edits the broadcast addresses the broadcast search sends to (the IpsBroadcast rows). Each
    /// add or remove is stored at once; OK tells the caller the list was edited by hand.
    /// </summary>
    public partial class FormConfigBroadcast : Form
    {
        public FormConfigBroadcast()
        {
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            SetResources();
            LoadList();
        }

        public void SetResources()
        {
            this.Text = ResourceHelper.GetString("FormConfigBroadcastTitle");
            lblAddress.Text = ResourceHelper.GetString("IPAddress");
            lblMask.Text = ResourceHelper.GetString("Mask");
            colAddress.Text = ResourceHelper.GetString("IPAddress");
            colMask.Text = ResourceHelper.GetString("Mask");
            btnAdd.Text = ResourceHelper.GetString("Add");
            btnRemove.Text = ResourceHelper.GetString("Remove");
            btnOK.Text = ResourceHelper.GetString("OK");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        private void LoadList()
        {
            lvBroadcasts.Items.Clear();
            foreach (IPBroadcast ipBroadcast in IPBroadcast.GetIpsBroadcastList())
            {
                ListViewItem item = new ListViewItem(new[] { ipBroadcast.IPAddress, ipBroadcast.Mask });
                item.Tag = ipBroadcast;
                lvBroadcasts.Items.Add(item);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            IPAddress address, mask;
            if (!IPAddress.TryParse(txtAddress.Text.Trim(), out address) || !IPAddress.TryParse(txtMask.Text.Trim(), out mask))
            {
                MessageBox.Show(ResourceHelper.GetString("EnterValidValueNetworkAddress"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (IPBroadcast.GetIPBroadcast(address.ToString()) == null)
            {
                IPBroadcast ipBroadcast = new IPBroadcast();
                ipBroadcast.IPAddress = address.ToString();
                ipBroadcast.Mask = mask.ToString();
                ipBroadcast.Save();
            }
            txtAddress.Clear();
            txtMask.Clear();
            LoadList();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvBroadcasts.SelectedItems)
            {
                ((IPBroadcast)item.Tag).Remove();
            }
            LoadList();
        }
    }
}
