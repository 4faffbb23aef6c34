/*
 * Shows, in a fixed dialog, the computer name, operating system, strong name and network addresses
 * of this host, read once by General.GetComputerMetadata when the form loads. Copy puts the strong
 * name on the clipboard. An error while reading is shown in a message box, and the fields keep
 * whatever was filled before it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.SplashFiery.UI
{
    /// <summary>
    /// Splash/Fiery integration: shows the identification of this host that a Splash or Fiery
    /// print server is set up with (<see cref="General.GetComputerMetadata"/>): computer name,
    /// operating system, the host's strong name and its network addresses.
    /// </summary>
    public class FrmMain : Form
    {
        /// <summary>
        /// The boxes are read-only so their text can be selected and copied but not edited.
        /// </summary>
        private readonly TextBox txtComputerName = new TextBox { ReadOnly = true, Location = new Point(130, 12), Width = 300 };
        private readonly TextBox txtOperatingSystem = new TextBox { ReadOnly = true, Location = new Point(130, 40), Width = 300 };
        private readonly TextBox txtStrongName = new TextBox { ReadOnly = true, Location = new Point(130, 68), Width = 300 };
        private readonly ListView lvwAddresses = new ListView { View = View.Details, FullRowSelect = true, Location = new Point(12, 104), Size = new Size(418, 120) };

        public FrmMain()
        {
            // The culture is set before any ResourceHelper call below, so every label and column
            // header is in the chosen language.
            GlobalizationSettings.InitializeCulture();
            Text = "Splash/Fiery";
            ClientSize = new Size(442, 270);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;

            lvwAddresses.Columns.Add(ResourceHelper.GetString("IP"), 130);
            lvwAddresses.Columns.Add(ResourceHelper.GetString("Mask"), 130);
            lvwAddresses.Columns.Add(ResourceHelper.GetString("MacAddress"), 150);
            Button btnCopy = new Button { Location = new Point(262, 234), Width = 80, Text = ResourceHelper.GetString("Copy") };
            // With DialogResult Cancel and as the form's CancelButton, this button and the Esc key
            // both close the dialog.
            Button btnClose = new Button { Location = new Point(350, 234), Width = 80, Text = ResourceHelper.GetString("Close"), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[]
            {
                new Label { Location = new Point(12, 15), AutoSize = true, Text = ResourceHelper.GetString("ComputerName") + ":" }, txtComputerName,
                new Label { Location = new Point(12, 43), AutoSize = true, Text = ResourceHelper.GetString("OperatingSystem") + ":" }, txtOperatingSystem,
                new Label { Location = new Point(12, 71), AutoSize = true, Text = ResourceHelper.GetString("Identification") + ":" }, txtStrongName,
                lvwAddresses, btnCopy, btnClose
            });
            CancelButton = btnClose;
            btnCopy.Click += (sender, e) =>
            {
                // Clipboard.SetText throws for an empty string, so Copy does nothing until a
                // strong name has been read.
                if (txtStrongName.Text.Length > 0)
                {
                    Clipboard.SetText(txtStrongName.Text);
                }
            };
            // The metadata is read on Load, after the controls exist, so an error can be shown
            // over the form.
            Load += FrmMain_Load;
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Any exception is caught, so fields filled before the failure stay as they are.
            try
            {
                ComputerMetadata computer = General.GetComputerMetadata();
                txtComputerName.Text = computer.ComputerName;
                txtOperatingSystem.Text = computer.OperationalSystem;
                txtStrongName.Text = computer.StrongName;
                // One row per address, with its values in the order of the IP, mask and MAC
                // address columns.
                foreach (NetworkAddress address in computer.NetworksAddresses)
                {
                    lvwAddresses.Items.Add(new ListViewItem(new[] { address.IP, address.Mask, address.MacAddress }));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
