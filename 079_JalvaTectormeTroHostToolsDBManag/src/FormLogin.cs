using System;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;

namespace JalvaTec.tormeTro.Host.Tools.DBManager
{
    /// <summary>
    /// Asks for the password that opens a SQL Server Compact file now. Built with the stored
    /// (encrypted) password, OK is accepted only when the typed one matches it; built without one,
    /// the typed password is taken as it is and read back from <see cref="CurrentPassword"/>.
    /// </summary>
    public partial class FormLogin : Form
    {
        private readonly string _storedPassword;
        private readonly bool _checkStoredPassword;

        public FormLogin()
        {
            InitializeComponent();
            LoadResourceHelper();
        }

        /// <param name="storedPassword">The password as the registry keeps it, encrypted.</param>
        /// <param name="dataBaseType">A <see cref="DataBaseType"/> value: the database named in the caption.</param>
        public FormLogin(string storedPassword, int dataBaseType)
            : this()
        {
            _storedPassword = storedPassword;
            _checkStoredPassword = true;
            Text = ResourceHelper.GetString("Pass") + " - " + (DataBaseType)dataBaseType;
        }

        /// <summary>
        /// The password typed, in plain text.
        /// </summary>
        public string CurrentPassword
        {
            get { return txtPassword.Text; }
        }

        private void LoadResourceHelper()
        {
            Text = ResourceHelper.GetString("Pass");
            lblPassword.Text = ResourceHelper.GetString("PleaseEnterPass");
            btnOK.Text = ResourceHelper.GetString("OK");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_checkStoredPassword && txtPassword.Text != Cryptography.Decrypt(_storedPassword))
            {
                MessageBox.Show(ResourceHelper.GetString("UserOrPassInvalid"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtPassword.SelectAll();
                txtPassword.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
