/*
 * Lets the administrator choose how many minutes pass between cache synchronizations and open the
 * synchronization status window. The constructor fills in the localized texts, Load copies the
 * stored Settings.SyncTormeTroServerInterval into the spinner, and OK writes the spinner's value
 * back to Settings before closing with OK. Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// Synchronization of the host cache with the tormeTro server: the interval, in minutes, at
    /// which the cache sync service synchronizes (Settings.SyncTormeTroServerInterval), and the
    /// status of each synchronized data type with its "sync now".
    /// </summary>
    public class FormSynchronizationSettings : Form
    {
        private Label lblDescription;
        private Label lblSyncInterval;
        private NumericUpDown numSyncInterval;
        private Label lblIntervalUnit;
        private Button btnStatus;
        private Button btnOK;
        private Button btnCancel;

        public FormSynchronizationSettings()
        {
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            Text = ResourceHelper.GetString("Sync");
            lblDescription.Text = ResourceHelper.GetString("SyncIntervalDescription");
            lblSyncInterval.Text = ResourceHelper.GetString("lblSyncInterval") + ":";
            lblIntervalUnit.Text = ResourceHelper.GetString("lblIntervalUnit");
            btnStatus.Text = ResourceHelper.GetString("LdapSyncExecutionStatusTabTitle");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        private void FormSynchronizationSettings_Load(object sender, EventArgs e)
        {
            try
            {
                // The stored value is clamped because NumericUpDown.Value throws when set outside
                // Minimum..Maximum. For example, a stored 0 shows as 1 and a stored 2000 shows as
                // 1440.
                numSyncInterval.Value = Math.Min(numSyncInterval.Maximum, Math.Max(numSyncInterval.Minimum, Settings.SyncTormeTroServerInterval));
            }
            catch (Exception ex)
            {
                // A failure to read the setting only shows a message. The dialog still opens, and
                // the spinner keeps the value it already had.
                MessageBox.Show(ResourceHelper.GetString("errorLoadingSyncInterval") + " " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnStatus_Click(object sender, EventArgs e)
        {
            // The using block disposes the status window after it closes, because a form shown
            // with ShowDialog is not disposed when it closes.
            using (var formStatus = new FormSynchronizationStatus())
            {
                formStatus.ShowDialog(this);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The spinner shows no decimal places, so the conversion gives whole minutes. If
                // this write throws, DialogResult is never set and the dialog stays open.
                Settings.SyncTormeTroServerInterval = Convert.ToInt32(numSyncInterval.Value);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            lblDescription = new Label { Location = new Point(15, 12), Size = new Size(360, 30) };
            lblSyncInterval = new Label { AutoSize = true, Location = new Point(15, 55) };
            // The service counts whole minutes; a day is the longest interval offered.
            numSyncInterval = new NumericUpDown { Location = new Point(150, 52), Size = new Size(70, 20), Minimum = 1, Maximum = 1440 };
            lblIntervalUnit = new Label { AutoSize = true, Location = new Point(225, 55) };
            btnStatus = new Button { Location = new Point(15, 95), Size = new Size(180, 23) };
            btnOK = new Button { Text = "OK", Location = new Point(219, 135), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(300, 135), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            btnStatus.Click += btnStatus_Click;
            btnOK.Click += btnOK_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblDescription, lblSyncInterval, numSyncInterval, lblIntervalUnit, btnStatus, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(390, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FormSynchronizationSettings";
            Load += FormSynchronizationSettings_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
