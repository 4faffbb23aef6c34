using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.ContractManager
{
    /// <summary>
    /// Progress window of the n-Billing import. FrmMain drives it from the import worker's
    /// progress: <see cref="ProgressValue"/> is the bar (0 to 100), <see cref="Message"/> the step
    /// label and <see cref="ShowLogMessage"/> the current text with its detail (the counts of a
    /// step, or the path of the import log when the import ends with errors).
    /// </summary>
    public class FrmLoading : Form
    {
        private Label lblMessage;
        private ProgressBar progressBar;
        private Label lblLogMessage;
        private TextBox txtLogDetail;
        private Button btnClose;

        public FrmLoading()
        {
            InitializeComponent();
            Text = ResourceHelper.GetString("ImportFromNBilling");
            btnClose.Text = ResourceHelper.GetString("Close");
        }

        /// <summary>
        /// Value of the progress bar, from 0 to 100.
        /// </summary>
        public int ProgressValue
        {
            get { return progressBar.Value; }
            set { progressBar.Value = value; }
        }

        /// <summary>
        /// Text of the step label above the bar.
        /// </summary>
        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        /// <summary>
        /// Shows <paramref name="message"/> below the bar and <paramref name="detail"/> under it,
        /// in a read-only box so a log path can be copied.
        /// </summary>
        public void ShowLogMessage(string message, string detail)
        {
            lblLogMessage.Text = message;
            txtLogDetail.Text = detail;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            lblMessage = new Label { AutoSize = true, Location = new Point(12, 12) };
            progressBar = new ProgressBar { Location = new Point(12, 34), Size = new Size(420, 23), Minimum = 0, Maximum = 100 };
            lblLogMessage = new Label { Location = new Point(12, 68), Size = new Size(420, 32) };
            txtLogDetail = new TextBox { Location = new Point(12, 104), Size = new Size(420, 20), ReadOnly = true, BorderStyle = BorderStyle.None };
            btnClose = new Button { Text = "Close", Location = new Point(357, 136), Size = new Size(75, 23) };

            btnClose.Click += btnClose_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblMessage, progressBar, lblLogMessage, txtLogDetail, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(444, 171);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FrmLoading";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
