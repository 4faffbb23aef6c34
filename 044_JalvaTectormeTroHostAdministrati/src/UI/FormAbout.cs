/*
 * Shows the localized product name and the version of the executing assembly beside a logo, with
 * one OK button that serves as both the accept and the cancel button.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// The console's name and the version of the running build.
    /// </summary>
    public class FormAbout : Form
    {
        private PictureBox pbxLogo;
        private Label lblProduct;
        private Label lblVersion;
        private Button btnOK;

        public FormAbout()
        {
            InitializeComponent();
            Text = ResourceHelper.GetString("About");
            lblProduct.Text = ResourceHelper.GetString("tormeTroHostAdministration");
            // The version comes from the assembly that holds this form and is shown as its full
            // version, such as 2.3.0.0.
            lblVersion.Text = ResourceHelper.GetString("Version") + ": " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        private void InitializeComponent()
        {
            pbxLogo = new PictureBox { Location = new Point(15, 15), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom, Image = Properties.Resources.sobre };
            lblProduct = new Label { AutoSize = true, Location = new Point(75, 18), Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold) };
            lblVersion = new Label { AutoSize = true, Location = new Point(75, 45) };
            btnOK = new Button { Text = "OK", Location = new Point(245, 80), Size = new Size(75, 23), DialogResult = DialogResult.OK };

            SuspendLayout();
            Controls.AddRange(new Control[] { pbxLogo, lblProduct, lblVersion, btnOK });
            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new Size(335, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FormAbout";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
