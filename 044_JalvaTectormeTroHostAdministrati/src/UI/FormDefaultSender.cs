/*
 * Reads the two cache parameters through the ADO parameter repository when the dialog loads and
 * writes them back through Settings.SetParameter on OK. The check box enables the address box and
 * decides whether the address is validated. The address is saved whatever the check box state.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// The e-mail address given to users who have none. The policies service reads the cache
    /// parameters HasDefaultEmail ("True"/"False") and DefaultEmail that this dialog writes.
    /// </summary>
    public class FormDefaultSender : Form
    {
        private const string HAS_DEFAULT_EMAIL = "HasDefaultEmail";
        private const string DEFAULT_EMAIL = "DefaultEmail";

        private CheckBox ckbUseDefaultEmail;
        private Label lblDefaultEmail;
        private TextBox txtDefaultEmail;
        private Button btnOK;
        private Button btnCancel;

        public FormDefaultSender()
        {
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            Text = ResourceHelper.GetString("DefaultSender");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        private void FormDefaultSender_Load(object sender, EventArgs e)
        {
            try
            {
                var repository = new RepositorioAdoParameters();
                var hasDefaultEmail = repository.Retrieve(HAS_DEFAULT_EMAIL);
                var defaultEmail = repository.Retrieve(DEFAULT_EMAIL);

                // A missing parameter counts as unchecked. A value that is not a boolean string
                // makes Convert.ToBoolean throw, and the error is shown. On save, bool.ToString
                // writes "True" or "False", which reads back here.
                ckbUseDefaultEmail.Checked = hasDefaultEmail != null && Convert.ToBoolean(hasDefaultEmail.Value);
                txtDefaultEmail.Text = defaultEmail == null ? string.Empty : defaultEmail.Value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after the try so the address box matches the check box even when loading
            // failed.
            txtDefaultEmail.Enabled = ckbUseDefaultEmail.Checked;
        }

        private void ckbUseDefaultEmail_CheckedChanged(object sender, EventArgs e)
        {
            txtDefaultEmail.Enabled = ckbUseDefaultEmail.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An address is required, and must look like one, only when the default is used.
            if (ckbUseDefaultEmail.Checked && !Regex.IsMatch(txtDefaultEmail.Text.Trim(), @"^[^@\s]+@[^@\s]+$"))
            {
                MessageBox.Show(ResourceHelper.GetString("DefaultSender") + ": " + txtDefaultEmail.Text, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // The flag is written before the address. If the second write throws, the flag is
                // already stored and the dialog stays open.
                Settings.SetParameter(HAS_DEFAULT_EMAIL, ckbUseDefaultEmail.Checked.ToString());
                Settings.SetParameter(DEFAULT_EMAIL, txtDefaultEmail.Text.Trim());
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
            ckbUseDefaultEmail = new CheckBox { AutoSize = true, Location = new Point(15, 15), Text = "Give users without an e-mail this address" };
            lblDefaultEmail = new Label { AutoSize = true, Location = new Point(15, 45), Text = "E-mail:" };
            txtDefaultEmail = new TextBox { Location = new Point(15, 63), Size = new Size(330, 20), MaxLength = 255 };
            btnOK = new Button { Text = "OK", Location = new Point(189, 100), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(270, 100), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            ckbUseDefaultEmail.CheckedChanged += ckbUseDefaultEmail_CheckedChanged;
            btnOK.Click += btnOK_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { ckbUseDefaultEmail, lblDefaultEmail, txtDefaultEmail, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(360, 136);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FormDefaultSender";
            Load += FormDefaultSender_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
