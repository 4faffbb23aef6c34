using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// A modal wait message without buttons. The caller's background work ends it, by closing it
    /// or by restarting the application; the user cannot close it.
    /// </summary>
    public class FormMessage : Form
    {
        private Label lblMessage;

        public FormMessage(string message)
        {
            InitializeComponent();
            lblMessage.Text = message;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only the program (not the user) may close the message.
            if (e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;

            base.OnFormClosing(e);
        }

        private void InitializeComponent()
        {
            lblMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Padding = new Padding(12) };

            SuspendLayout();
            Controls.Add(lblMessage);
            ClientSize = new Size(360, 100);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            UseWaitCursor = true;
            Name = "FormMessage";
            ResumeLayout(false);
        }
    }
}
