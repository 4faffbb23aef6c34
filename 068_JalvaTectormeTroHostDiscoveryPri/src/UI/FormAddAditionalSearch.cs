using System;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI
{
    /// <summary>
    /// Asks for one more time of day to run the printers search.
    /// </summary>
    public partial class FormAddAditionalSearch : Form
    {
        /// <summary>
        /// The chosen time as "HH:mm", the form the search dialog keeps its times in; set when the
        /// dialog closes with OK.
        /// </summary>
        public string time;

        public FormAddAditionalSearch()
        {
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            this.Text = ResourceHelper.GetString("AditionalHours");
            lblTime.Text = ResourceHelper.GetString("Time2");
            btnOK.Text = ResourceHelper.GetString("OK");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            time = dtpTime.Value.ToString("HH:mm");
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
