/*
 * Dialog that collects a manufacturer and model for USB counter capture and hands them to the
 * caller through public fields. Load replaces the designer captions with localized strings, and
 * Add closes the dialog with OK unless either value is blank.
 */
namespace JalvaTec.tormeTro.Host.Administration.UI
{
    using JalvaTec.Core.Globalization;
    using System;
    using System.Windows.Forms;

    public partial class FormUsbPrinterAdd : Form
    {
        public FormUsbPrinterAdd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set on every Add click, even when the check then fails, so read these only after the
        /// dialog returns OK.
        /// </summary>
        public string manufacturer;
        public string model;

        private void btnUsbAdd_Click(object sender, EventArgs e)
        {
            manufacturer = txtUsbManufacturer.Text;
            model = txtUsbModel.Text;

            // Add carries DialogResult.OK and would close the form, so setting None keeps it open.
            // Manufacturer is checked first, so at most one warning appears.
            if (Validate(manufacturer))
            {
                MessageBox.Show(ResourceHelper.GetString("GPVOtherBrandNullError").Replace(":", ""), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.DialogResult = DialogResult.None;
            }
            else if (Validate(model))
            {
                MessageBox.Show(ResourceHelper.GetString("EnterModelName"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.DialogResult = DialogResult.None;
            }
        }

        private void FormUsbPrinterAdd_Load(object sender, EventArgs e)
        {
            LoadResourceHelper();
        }

        private void LoadResourceHelper()
        {
            this.Text = ResourceHelper.GetString("GPVAddBrandAndModel");
            lblAddUsbPrinterInformation.Text = ResourceHelper.GetString("GPVAddBrandAndModelDesc");
            lblUsbManufacturer.Text = ResourceHelper.GetString("Manufacturer") + ":";
            lblUsbModel.Text = ResourceHelper.GetString("Model") + ":";
            btnUsbAdd.Text = ResourceHelper.GetString("Add");
            btnUsbCancel.Text = ResourceHelper.GetString("Cancel");
        }

        /// <summary>
        /// Returns true for a null, empty or whitespace-only value, so "  " gives true.
        /// </summary>
        private bool Validate(string value)
        {
            if (String.IsNullOrWhiteSpace(value))
            {
                return true;
            }

            return false;
        }
    }
}
