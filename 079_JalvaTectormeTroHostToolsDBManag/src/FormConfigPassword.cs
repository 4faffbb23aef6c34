using System;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Tools.DBManager
{
    /// <summary>
    /// Asks for a new SQL Server Compact password twice; OK is accepted only when both entries
    /// match. The password is read back, in plain text, from <see cref="Pass"/>.
    /// </summary>
    public partial class FormConfigPassword : Form
    {
        public FormConfigPassword()
        {
            InitializeComponent();
            LoadResourceHelper();
        }

        /// <summary>
        /// The new password.
        /// </summary>
        public string Pass
        {
            get { return txtPass.Text; }
        }

        private void LoadResourceHelper()
        {
            Text = ResourceHelper.GetString("SetPass");
            lblPass.Text = ResourceHelper.GetString("Pass") + ":";
            lblConfirmPass.Text = ResourceHelper.GetString("ConfirmPass") + ":";
            btnOK.Text = ResourceHelper.GetString("OK");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtPass.Text != txtConfirmPass.Text)
            {
                MessageBox.Show(ResourceHelper.GetString("PasswordConfirmationDoesNotMatch"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtConfirmPass.SelectAll();
                txtConfirmPass.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
