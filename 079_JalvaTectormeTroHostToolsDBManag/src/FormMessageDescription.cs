using System;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Tools.DBManager
{
    /// <summary>
    /// A message box of the tool: a title, a message and, when an exception is given, its text
    /// under Details.
    /// </summary>
    public partial class FormMessageDescription : Form
    {
        public FormMessageDescription(string title, string message)
            : this(title, message, null)
        {
        }

        public FormMessageDescription(string title, string message, Exception exception)
        {
            InitializeComponent();
            Text = title;
            lblMessage.Text = message;
            btnOK.Text = ResourceHelper.GetString("OK");
            lblDetails.Text = ResourceHelper.GetString("Details") + ":";

            // Without an exception there are no details: the box shrinks to the message.
            if (exception == null)
            {
                lblDetails.Visible = false;
                txtDetails.Visible = false;
                Height -= txtDetails.Height + lblDetails.Height;
            }
            else
            {
                txtDetails.Text = exception.Message;
            }
        }
    }
}
