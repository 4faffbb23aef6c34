/*
 * Shows one network printer's identity, supply levels and page counters in a fixed-size dialog.
 * Loading always runs through btnLoadData_Click, whether from the button, the Enter key or the
 * constructor that takes an address. It clears the display and builds a PrinterDevice from the
 * typed address. It fills the device through DataInformation's SNMP loading, then tries stored
 * HTTP credentials until counters and supplies both come back. The resulting device goes to
 * LoadInterfaceData, which fills the text boxes and rebuilds both list views, with counters sorted
 * by OrderList. Failures are shown in message boxes and not passed to the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Policy;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public class FormPrinterMonitorationInfo : Form
    {
        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The text boxes in this group are read-only and are filled only by LoadInterfaceData.
        /// </summary>
        private GroupBox gbPrinterData;
        private Label lblManufacter;
        private TextBox txtMnufacturer;
        private Label lblModel;
        private TextBox txtModel;
        private Label lblSerial;
        private TextBox txtSerialNumber;
        private TextBox txtFirmwareVersion;
        private Label lblFirmWare;
        private Label lblMacAddres;
        private TextBox txtMacAddress;

        /// <summary>
        /// Both list views get their columns at run time, so each load clears and recreates the
        /// headers.
        /// </summary>
        private ListView lvCountersList;
        private ListView lvSupplies;
        private TabControl tabControl;
        private TabPage tabPage1;
        private TabPage tabPage2;
        /// <summary>
        /// This button is also the form's AcceptButton, so pressing Enter starts a load.
        /// </summary>
        private Button btnLoadData;
        private Label lblIPAddress;
        /// <summary>
        /// The only editable input; ClearInterfaceData leaves it alone so the next load can still
        /// read the address.
        /// </summary>
        private TextBox txtIPAddress;
        private Button btnClose;

        /// <summary>
        /// Receives the device chosen by GetCountersAndSuppliesWithBestHttCredential and shows the
        /// address stored on the device, not the text typed by the user.
        /// </summary>
        void LoadInterfaceData(PrinterDevice printer)
        {
            txtIPAddress.Text = printer.AddressName;
            txtMacAddress.Text = printer.MacAddress;
            txtMnufacturer.Text = printer.Manufacturer;
            txtModel.Text = printer.Model;
            txtSerialNumber.Text = printer.SerialNumber;
            txtFirmwareVersion.Text = printer.FirmwareVersion;

            LoadLVCounters(printer);
            LoadLVSupplies(printer);
        }

        /// <summary>
        /// Runs before every load so that a failed or partial fetch never leaves a previous
        /// printer's values on screen.
        /// </summary>
        void ClearInterfaceData()
        {
            txtMacAddress.Text = string.Empty;
            txtMnufacturer.Text = string.Empty; 
            txtModel.Text = string.Empty;
            txtSerialNumber.Text = string.Empty;
            txtFirmwareVersion.Text = string.Empty;
            lvCountersList.Items.Clear();
            lvCountersList.Columns.Clear();
            lvSupplies.Items.Clear();
            lvSupplies.Columns.Clear();
        }

        /// <summary>
        /// Sets the address and loads at once, so the dialog opens already filled or shows an error
        /// box before it is displayed.
        /// </summary>
        public FormPrinterMonitorationInfo(string ipAddress)
        {
            this.InitializeComponent();
            LoadResourceHelper();
            this.txtIPAddress.Text = ipAddress;
            btnLoadData_Click(null, null);
        }

        public FormPrinterMonitorationInfo()
        {
            this.InitializeComponent();
            LoadResourceHelper();
        }

        /// <summary>
        /// Replaces the designer's default captions with localized strings and must run after
        /// InitializeComponent, because the controls are null until then.
        /// </summary>
        private void LoadResourceHelper()
        {
            this.Text = ResourceHelper.GetString("PrinterIndicators");            
            this.gbPrinterData.Text = ResourceHelper.GetString("Properties");
            this.lblManufacter.Text = ResourceHelper.GetString("Manufacturer");
            this.lblModel.Text = ResourceHelper.GetString("Model");
            this.lblMacAddres.Text = ResourceHelper.GetString("MACAdd");
            this.lblSerial.Text = ResourceHelper.GetString("SerialNumber");
            this.tabPage1.Text = ResourceHelper.GetString("Supplies");
            this.tabPage2.Text = ResourceHelper.GetString("Counters");
            this.lblIPAddress.Text = ResourceHelper.GetString("IPAddress");
            this.btnClose.Text = ResourceHelper.GetString("Close");
            this.btnLoadData.Text = ResourceHelper.GetString("LoadInformation");
        }

        /// <summary>
        /// Builds four columns (name, total, mono, color) and adds one row per counter in OrderList
        /// order.
        /// </summary>
        private void LoadLVCounters(PrinterDevice printer)
        {
            try
            {
                this.lvCountersList.Items.Clear();
                this.lvCountersList.Columns.Clear();
                this.lvCountersList.View = View.Details;
                this.lvCountersList.Columns.Add(ResourceHelper.GetString("Name"), 250, HorizontalAlignment.Center);
                this.lvCountersList.Columns.Add("Total", 85, HorizontalAlignment.Center);
                this.lvCountersList.Columns.Add("Mono", 85, HorizontalAlignment.Center);
                this.lvCountersList.Columns.Add("Color", 85, HorizontalAlignment.Center);

                List<Counter> countersList = printer.CountersList;

                // With no counters, the headers stay visible but no rows are added.
                if (countersList.Count == 0)
                {
                    MessageBox.Show(ResourceHelper.GetString("EmptyCounterListError"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The first cell shows the counter type's enum name.
                foreach (Counter counter in OrderList(countersList))
                {
                    ListViewItem lvi = new ListViewItem();
                    lvi.SubItems[0].Text = counter.Type.ToString();
                    lvi.SubItems.Add(counter.Total.ToString());
                    lvi.SubItems.Add(counter.Mono.ToString());
                    lvi.SubItems.Add(counter.Color.ToString());
                    this.lvCountersList.Items.Add(lvi);
                }
            }
            catch (Exception)
            {
                // Any failure, such as a missing CountersList, shows the same message as an empty
                // list, under an Attention caption.
                MessageBox.Show(ResourceHelper.GetString("EmptyCounterListError"), ResourceHelper.GetString("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        /// <summary>
        /// Builds four columns (description, remaining, serial, part number) and adds one row per
        /// supply in list order.
        /// </summary>
        private void LoadLVSupplies(PrinterDevice printer)
        {
            try
            {
                this.lvSupplies.Items.Clear();
                this.lvSupplies.Columns.Clear();
                this.lvSupplies.View = View.Details;

                this.lvSupplies.Columns.Add(ResourceHelper.GetString("Description"), 100, HorizontalAlignment.Center);
                this.lvSupplies.Columns.Add("%", 45, HorizontalAlignment.Center);
                this.lvSupplies.Columns.Add(ResourceHelper.GetString("SerialNumber"), 90, HorizontalAlignment.Center);
                this.lvSupplies.Columns.Add("Part Number", 90, HorizontalAlignment.Center);

                List<JalvaTec.tormeTro.Host.Business.Supplies.Supply> supplyList = printer.SuppliesList;

                if (supplyList.Count == 0)
                {
                    MessageBox.Show(ResourceHelper.GetString("EmptySuppliesListError"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                foreach (var supply in supplyList)
                {
                    ListViewItem lvi = new ListViewItem();
                    lvi.SubItems[0].Text = supply.Description;
                    lvi.SubItems.Add(supply.StatusRemain.ToString());
                    lvi.SubItems.Add(supply.SerialNumber);
                    lvi.SubItems.Add(supply.PartNumber);
                    this.lvSupplies.Items.Add(lvi);
                    // In WinForms, a width of -1 sizes the column to its longest item and -2 sizes
                    // it to its header. Because this runs after each added row, the widths set
                    // after the last row are the ones that remain.
                    this.lvSupplies.Columns[0].Width = -1;
                    this.lvSupplies.Columns[1].Width = -2;
                    this.lvSupplies.Columns[2].Width = -2;
                    this.lvSupplies.Columns[3].Width = -2;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sorts counters by a fixed priority. The five listed types take ranks 0 to 4, and every
        /// other CounterType value gets rank 5 or higher.
        /// </summary>
        private IEnumerable OrderList(List<Counter> cList)
        {
            var orderMap = new Dictionary<CounterType, int>
            {
                { CounterType.BwPrintedSheets, 0 },
                { CounterType.FcPrintedSheets, 1 },
                { CounterType.PageCount, 2 },
                { CounterType.DuplexSheets, 3 },
                { CounterType.Multiple, 4 }
            };

            // Collects each enum value that has no rank yet, in the order Enum.GetValues returns
            // them.
            var otherTypes = Enum.GetValues(typeof(CounterType))
                .Cast<CounterType>()
                .Where(counterType => !orderMap.ContainsKey(counterType));

            // Starts at the last fixed rank and is incremented before each Add. With two extra
            // types A and B, A gets 5 and B gets 6.
            var index = 4;

            foreach (var counterType in otherTypes)
            {
                index++;
                orderMap.Add(counterType, index);
            }

            // Every named CounterType has a key here, so the lookup succeeds. OrderBy is stable,
            // so counters of the same type keep their list order.
            return cList
                .OrderBy(m => orderMap[m.Type]);
        }
        

        private void btnLoadData_Click(object sender, System.EventArgs e)
        {
            ClearInterfaceData();
            // The check uses the trimmed text, but the untrimmed text is the one copied to
            // AddressName below.
            if (string.IsNullOrEmpty(this.txtIPAddress.Text.Trim()))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseAddressIP"), ResourceHelper.GetString("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            PrinterDevice device = new PrinterDevice();
            device.AddressName = this.txtIPAddress.Text;

            try
            {
                // LoadSnmpEntry takes the device by ref and may replace it, so DataInformation is
                // built only afterwards, from the updated variable.
                DataInformation.LoadSnmpEntry(ref device, SnmpEntry.GetAllEntries(), AdvancedSettings.MonitorationSettings.EnablePingTest);
                var dataInformation = new DataInformation(device, null, AdvancedSettings.MonitorationSettings.EnablePingTest);

                LoadInterfaceData(GetCountersAndSuppliesWithBestHttCredential(dataInformation));
            }
            catch (Exception exc)
            {
                // The finally block below also restores the cursor. Resetting it here makes the
                // arrow return before the modal error box appears.
                this.Cursor = Cursors.Arrow;
                MessageBox.Show(ResourceHelper.GetString("FailToFetPrinterData") + " " + exc.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns the device after trying HTTP credentials one by one. If none yields both
        /// counters and supplies, the results from the last credential tried are kept.
        /// </summary>
        private PrinterDevice GetCountersAndSuppliesWithBestHttCredential(DataInformation information)
        {
            var httpCredentials = HttpCredential.GetAllHttpCredential();

            // With no stored credentials, one load runs with a new default HttpCredential, so the
            // device never keeps a null credential at this point.
            if (!httpCredentials.Any())
            {
                information.PrinterDevice.HttpCredential = new HttpCredential();
                information.LoadCountersAndSupplies();
                return information.PrinterDevice;
            }

            if (information.PrinterDevice.HttpCredential != null)
            {
                // Ordering by the Boolean puts the credential whose Id matches the device's
                // current one first, since true sorts above false when descending. The stable sort
                // keeps the rest in their original order.
                httpCredentials = httpCredentials.OrderByDescending(httpCred => httpCred.Id == information.PrinterDevice.HttpCredential.Id).ToList();
            }

            foreach (var httpCredential in httpCredentials)
            {
                information.PrinterDevice.HttpCredential = httpCredential;
                information.LoadCountersAndSupplies();

                // Both lists must be non-empty to stop. A credential that returns counters but no
                // supplies is not enough.
                if (information.PrinterDevice.CountersList.Count > 0 && information.PrinterDevice.SuppliesList.Count > 0)
                {
                    break;
                }
            }

            return information.PrinterDevice;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormPrinterMonitorationInfo));
            this.gbPrinterData = new GroupBox();
            this.txtFirmwareVersion = new TextBox();
            this.lblFirmWare = new Label();
            this.lblMacAddres = new Label();
            this.txtMacAddress = new TextBox();
            this.lblManufacter = new Label();
            this.txtMnufacturer = new TextBox();
            this.lblModel = new Label();
            this.txtModel = new TextBox();
            this.lblSerial = new Label();
            this.txtSerialNumber = new TextBox();
            this.lvSupplies = new ListView();
            this.lvCountersList = new ListView();
            this.tabControl = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.lblIPAddress = new Label();
            this.txtIPAddress = new TextBox();
            this.btnLoadData = new Button();
            this.btnClose = new Button();
            this.gbPrinterData.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPrinterData
            // 
            this.gbPrinterData.Controls.Add(this.btnLoadData);
            this.gbPrinterData.Controls.Add(this.lblIPAddress);
            this.gbPrinterData.Controls.Add(this.txtIPAddress);
            this.gbPrinterData.Controls.Add(this.txtFirmwareVersion);
            this.gbPrinterData.Controls.Add(this.lblFirmWare);
            this.gbPrinterData.Controls.Add(this.lblMacAddres);
            this.gbPrinterData.Controls.Add(this.txtMacAddress);
            this.gbPrinterData.Controls.Add(this.lblManufacter);
            this.gbPrinterData.Controls.Add(this.txtMnufacturer);
            this.gbPrinterData.Controls.Add(this.lblModel);
            this.gbPrinterData.Controls.Add(this.txtModel);
            this.gbPrinterData.Controls.Add(this.lblSerial);
            this.gbPrinterData.Controls.Add(this.txtSerialNumber);
            this.gbPrinterData.Location = new System.Drawing.Point(12, 12);
            this.gbPrinterData.Name = "gbPrinterData";
            this.gbPrinterData.Size = new System.Drawing.Size(525, 168);
            this.gbPrinterData.TabIndex = 0;
            this.gbPrinterData.TabStop = false;
            this.gbPrinterData.Text = "Printer Data";
            // 
            // txtFirmwareVersion
            // 
            this.txtFirmwareVersion.Location = new System.Drawing.Point(186, 135);
            this.txtFirmwareVersion.Name = "txtFirmwareVersion";
            this.txtFirmwareVersion.ReadOnly = true;
            this.txtFirmwareVersion.Size = new System.Drawing.Size(325, 20);
            this.txtFirmwareVersion.TabIndex = 31;
            // 
            // lblFirmWare
            // 
            this.lblFirmWare.AutoSize = true;
            this.lblFirmWare.Location = new System.Drawing.Point(183, 116);
            this.lblFirmWare.Name = "lblFirmWare";
            this.lblFirmWare.Size = new System.Drawing.Size(49, 13);
            this.lblFirmWare.TabIndex = 30;
            this.lblFirmWare.Text = "Firmware";
            // 
            // lblMacAddres
            // 
            this.lblMacAddres.Location = new System.Drawing.Point(6, 116);
            this.lblMacAddres.Name = "lblMacAddres";
            this.lblMacAddres.Size = new System.Drawing.Size(157, 16);
            this.lblMacAddres.TabIndex = 28;
            this.lblMacAddres.Text = "MacAddress:";
            // 
            // txtMacAddress
            // 
            this.txtMacAddress.Location = new System.Drawing.Point(9, 135);
            this.txtMacAddress.Name = "txtMacAddress";
            this.txtMacAddress.ReadOnly = true;
            this.txtMacAddress.Size = new System.Drawing.Size(167, 20);
            this.txtMacAddress.TabIndex = 29;
            // 
            // lblManufacter
            // 
            this.lblManufacter.Location = new System.Drawing.Point(6, 69);
            this.lblManufacter.Name = "lblManufacter";
            this.lblManufacter.Size = new System.Drawing.Size(133, 16);
            this.lblManufacter.TabIndex = 13;
            this.lblManufacter.Text = "Manufacturer:";
            // 
            // txtMnufacturer
            // 
            this.txtMnufacturer.Location = new System.Drawing.Point(9, 88);
            this.txtMnufacturer.Name = "txtMnufacturer";
            this.txtMnufacturer.ReadOnly = true;
            this.txtMnufacturer.Size = new System.Drawing.Size(167, 20);
            this.txtMnufacturer.TabIndex = 14;
            // 
            // lblModel
            // 
            this.lblModel.Location = new System.Drawing.Point(183, 69);
            this.lblModel.Name = "lblModel";
            this.lblModel.Size = new System.Drawing.Size(122, 16);
            this.lblModel.TabIndex = 15;
            this.lblModel.Text = "Model:";
            // 
            // txtModel
            // 
            this.txtModel.Location = new System.Drawing.Point(186, 88);
            this.txtModel.Name = "txtModel";
            this.txtModel.ReadOnly = true;
            this.txtModel.Size = new System.Drawing.Size(153, 20);
            this.txtModel.TabIndex = 16;
            // 
            // lblSerial
            // 
            this.lblSerial.Location = new System.Drawing.Point(346, 69);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(147, 16);
            this.lblSerial.TabIndex = 17;
            this.lblSerial.Text = "Serial Number:";
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.Location = new System.Drawing.Point(349, 88);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.ReadOnly = true;
            this.txtSerialNumber.Size = new System.Drawing.Size(162, 20);
            this.txtSerialNumber.TabIndex = 18;
            // 
            // lvSupplies
            // 
            this.lvSupplies.Location = new System.Drawing.Point(8, 6);
            this.lvSupplies.Name = "lvSupplies";
            this.lvSupplies.Size = new System.Drawing.Size(503, 205);
            this.lvSupplies.TabIndex = 0;
            this.lvSupplies.UseCompatibleStateImageBehavior = false;
            // 
            // lvCountersList
            // 
            this.lvCountersList.Location = new System.Drawing.Point(6, 6);
            this.lvCountersList.Name = "lvCountersList";
            this.lvCountersList.Size = new System.Drawing.Size(505, 205);
            this.lvCountersList.TabIndex = 0;
            this.lvCountersList.UseCompatibleStateImageBehavior = false;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            this.tabControl.Location = new System.Drawing.Point(12, 189);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(525, 243);
            this.tabControl.TabIndex = 2;            
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lvSupplies);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(517, 217);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Supplies";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lvCountersList);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(517, 217);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Counters";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.Location = new System.Drawing.Point(6, 20);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(133, 16);
            this.lblIPAddress.TabIndex = 32;
            this.lblIPAddress.Text = "IP Address:";
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(9, 39);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(167, 20);
            this.txtIPAddress.TabIndex = 33;
            // 
            // btnLoadData
            // 
            this.btnLoadData.Location = new System.Drawing.Point(186, 36);
            this.btnLoadData.Name = "btnLoadData";
            this.btnLoadData.Size = new System.Drawing.Size(153, 23);
            this.btnLoadData.TabIndex = 34;
            this.btnLoadData.Text = "Load Data";
            this.btnLoadData.UseVisualStyleBackColor = true;
            this.btnLoadData.Click += new System.EventHandler(this.btnLoadData_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(418, 438);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(109, 23);
            this.btnClose.TabIndex = 35;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormPrinterMonitorationInfo
            // 
            this.AcceptButton = this.btnLoadData;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 470);            
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.gbPrinterData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormPrinterMonitorationInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PrinterMonitorationInfo";
            this.gbPrinterData.ResumeLayout(false);
            this.gbPrinterData.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
