using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Core.Components.UI.ActionControl
{
    /// <summary>
    /// Dialog with the full message of one action: the status text as caption, the status
    /// picture, the action text and the message, which can be selected and copied.
    /// </summary>
    internal partial class MessagePopUp : Form
    {
        public MessagePopUp(string action, string fullMessage, string statusText, Image statusImage)
        {
            InitializeComponent();

            Text = statusText;
            imgStatus.Image = statusImage;
            lbAction.Text = action;
            txtMessage.Text = fullMessage;
        }
    }
}
