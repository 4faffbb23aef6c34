using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// Asks for the new text of one value written to the printer over SNMP (location, contact,
    /// device name). The dialog only collects the text; the caller writes it to the device when
    /// the dialog closes with OK.
    /// </summary>
    public class FormSetMibValue : Form
    {
        private Label lblValue;
        private TextBox txtValue;
        private Button btnOK;
        private Button btnCancel;

        /// <param name="caption">The name of the value, shown as title and label.</param>
        /// <param name="currentValue">The value the printer has now.</param>
        public FormSetMibValue(string caption, string currentValue)
        {
            InitializeComponent();
            Text = caption;
            lblValue.Text = caption + ":";
            btnCancel.Text = ResourceHelper.GetString("Cancel");
            txtValue.Text = currentValue ?? string.Empty;
        }

        /// <summary>
        /// The text typed, without leading and trailing blanks.
        /// </summary>
        public string SetMibValue
        {
            get { return txtValue.Text.Trim(); }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblValue = new Label { AutoSize = true, Location = new Point(12, 15) };
            // SNMP DisplayString values hold at most 255 characters.
            txtValue = new TextBox { Location = new Point(12, 35), Size = new Size(330, 20), MaxLength = 255 };
            btnOK = new Button { Text = "OK", Location = new Point(186, 70), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(267, 70), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblValue, txtValue, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(354, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
