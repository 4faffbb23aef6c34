using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// Shows the details of a failure found on the overview or in the 360 sync status: a title
    /// and a read-only text that can be copied. One instance may be reused, with its title and
    /// text replaced before each ShowDialog.
    /// </summary>
    public class FormErrorDescription : Form
    {
        private Label lblErrorTitle;
        private TextBox txtErrorDescription;
        private Button btnCopy;
        private Button btnClose;

        public FormErrorDescription(string errorTitle, string errorDescription)
        {
            InitializeComponent();
            Text = ResourceHelper.GetString("Error");
            btnClose.Text = ResourceHelper.GetString("Close");
            SetErrorTitle(errorTitle);
            SetErrorDescription(errorDescription);
        }

        /// <summary>
        /// The exception's full text (type, message and stack) is the description; a null
        /// exception leaves it empty.
        /// </summary>
        public FormErrorDescription(string errorTitle, Exception exception)
            : this(errorTitle, exception?.ToString() ?? string.Empty)
        {
        }

        public void SetErrorTitle(string errorTitle)
        {
            lblErrorTitle.Text = errorTitle;
        }

        /// <summary>
        /// Line breaks are shown as in the text, whether it uses "\r\n" or "\n".
        /// </summary>
        public void SetErrorDescription(string errorDescription)
        {
            txtErrorDescription.Text = (errorDescription ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            txtErrorDescription.SelectionStart = 0;
            txtErrorDescription.SelectionLength = 0;
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtErrorDescription.Text))
                Clipboard.SetText(lblErrorTitle.Text + Environment.NewLine + txtErrorDescription.Text);
        }

        private void InitializeComponent()
        {
            lblErrorTitle = new Label { AutoSize = true, Location = new Point(12, 12), Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold) };
            txtErrorDescription = new TextBox
            {
                Location = new Point(12, 38), Size = new Size(520, 250), Multiline = true, ReadOnly = true,
                ScrollBars = ScrollBars.Both, WordWrap = false, BackColor = SystemColors.Window,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            btnCopy = new Button { Text = "Copy", Location = new Point(376, 298), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnClose = new Button { Text = "Close", Location = new Point(457, 298), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.OK };
            btnCopy.Click += btnCopy_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblErrorTitle, txtErrorDescription, btnCopy, btnClose });
            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new Size(544, 333);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FormErrorDescription";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
