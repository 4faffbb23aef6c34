/*
 * Collects one hand-entered printer to add to the contract printer list passed in. The constructor
 * keeps the list and localizes the texts. OK trims all four fields and rejects an empty serial or
 * a serial already in the list, ignoring case. Only then does it build Printer and close with OK.
 * The dialog never adds to the list itself; the caller reads Printer after the dialog returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using Printer = tormeTro.Host.ContractManager.Business.Printer;

namespace JalvaTec.tormeTro.Host.Administration.ContractManager
{
    /// <summary>
    /// Adds a printer by hand to the contract printers (one the host does not monitor). The serial
    /// number is required, because contract printers are matched by serial; a serial already in
    /// the list is refused. <see cref="Printer"/> stays null unless the dialog is confirmed.
    /// </summary>
    public class FrmAddPrinter : Form
    {
        /// <summary>
        /// Used as the caption of both warning boxes.
        /// </summary>
        private const string APPLICATION_NAME = "tormeTro Host - Contract Manager";
        /// <summary>
        /// Used only for the duplicate-serial check. When it is null, any non-empty serial is
        /// accepted.
        /// </summary>
        private readonly List<Printer> _printersList;

        private Label lblPrinterName;
        private TextBox txtPrinterName;
        private Label lblSerialNumber;
        private TextBox txtSerialNumber;
        private Label lblNetworkAddress;
        private TextBox txtNetworkAddress;
        private Label lblMacAddress;
        private TextBox txtMacAddress;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// The printer to add, or null when the dialog was cancelled.
        /// </summary>
        public Printer Printer { get; private set; }

        /// <summary>
        /// The list is kept by reference, so the check sees the caller's list as it stands when OK
        /// is pressed.
        /// </summary>
        public FrmAddPrinter(List<Printer> printersList)
        {
            _printersList = printersList;
            InitializeComponent();
            LoadResourceHelper();
        }

        private void LoadResourceHelper()
        {
            Text = ResourceHelper.GetString("AddPrinter");
            lblPrinterName.Text = ResourceHelper.GetString("PrinterName") + ":";
            lblSerialNumber.Text = ResourceHelper.GetString("SerialNumber") + ":";
            lblNetworkAddress.Text = ResourceHelper.GetString("NetworkAddress") + ":";
            lblMacAddress.Text = ResourceHelper.GetString("MacAddress") + ":";
            btnOk.Text = ResourceHelper.GetString("OK");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string serialNumber = txtSerialNumber.Text.Trim();
            // The text is trimmed first, so a serial of blanks only counts as empty.
            if (serialNumber == string.Empty)
            {
                MessageBox.Show(ResourceHelper.GetString("InvalitedValuesPleaseTypeFieldsCorrects") + "\n" + ResourceHelper.GetString("SerialNumber"), APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Both sides are upper-cased, so typing "ab12" is refused when "AB12" is already
            // listed.
            if (_printersList != null && _printersList.Exists(p => p.SerialNumber.ToUpper().Equals(serialNumber.ToUpper())))
            {
                MessageBox.Show(ResourceHelper.GetString("PrinterIsAlreadyRegistered"), APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Printer is set only after both checks pass, so it stays null after Cancel or a
            // rejected entry. The name, network address and MAC address may be empty strings.
            Printer = new Printer
            {
                PrinterName = txtPrinterName.Text.Trim(),
                SerialNumber = serialNumber,
                NetworkAddress = txtNetworkAddress.Text.Trim(),
                MACAddress = txtMacAddress.Text.Trim()
            };
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblPrinterName = new Label { AutoSize = true, Location = new Point(12, 15) };
            txtPrinterName = new TextBox { Location = new Point(130, 12), Size = new Size(250, 20) };
            lblSerialNumber = new Label { AutoSize = true, Location = new Point(12, 41) };
            txtSerialNumber = new TextBox { Location = new Point(130, 38), Size = new Size(250, 20) };
            lblNetworkAddress = new Label { AutoSize = true, Location = new Point(12, 67) };
            txtNetworkAddress = new TextBox { Location = new Point(130, 64), Size = new Size(250, 20) };
            lblMacAddress = new Label { AutoSize = true, Location = new Point(12, 93) };
            txtMacAddress = new TextBox { Location = new Point(130, 90), Size = new Size(250, 20) };
            btnOk = new Button { Text = "OK", Location = new Point(224, 124), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(305, 124), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            btnOk.Click += btnOk_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblPrinterName, txtPrinterName, lblSerialNumber, txtSerialNumber, lblNetworkAddress, txtNetworkAddress, lblMacAddress, txtMacAddress, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(392, 159);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FrmAddPrinter";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
