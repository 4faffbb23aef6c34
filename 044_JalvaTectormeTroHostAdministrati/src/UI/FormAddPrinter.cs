/*
 * Runs the add-printer dialog: it fills the SNMP and HTTP credential lists, keeps the Add button
 * enabled only while an address and an SNMP entry are present, and on Add builds a PrinterDevice
 * and saves it. The flow is ValidateFields first, then copying the inputs onto _printer, an
 * optional live query of the device through DataInformation, duplicate checks by resolved IP,
 * serial or MAC, and finally two saves. Any exception thrown along the way, including validation
 * failures, ends up in a single error message box. The dialog closes with DialogResult.OK only
 * when the save keeps the typed address.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.PrintersImporter;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public partial class FormAddPrinter : Form
    {
        /// <summary>
        /// Created once per dialog, so a declined or failed Add leaves that attempt's values on it
        /// for the next click; after a device query it is replaced by the query's PrinterDevice.
        /// </summary>
        PrinterDevice _printer;
        
        
        public FormAddPrinter()
        {
            _printer = new PrinterDevice();            

            InitializeComponent();
            GlobalizationForms.LocalizeResources(this);
            GlobalizationSettings.InitializeCulture();


            // Stays disabled until one of the FormAddPrinter_KeyPress overloads sees a non-empty
            // address and a selected SNMP entry.
            this.btnAdd.Enabled = false;            
        }

        void LoadCmbHttp()
        {
            cmbHttp.Items.Clear();
            // Index 0 is always a placeholder string, so selecting it makes the "as
            // HttpCredential" cast in btnAdd_Click yield null.
            cmbHttp.Items.Add("<" +ResourceHelper.GetString("SelectValue") + ">");
            HttpCredential.GetAllHttpCredential().ForEach(x => cmbHttp.Items.Add(x));                
        }
               
        private void FormAddPrinter_Load(object sender, EventArgs e)
        {           
            SnmpEntry.GetAllEntries().ForEach(x => cmbSnmp.Items.Add(x));
            checkBox1.Checked = true;
            // If the default entry is not among the items, nothing gets selected and
            // ValidateFields will reject the Add.
            cmbSnmp.SelectedItem = Settings.DefaultSnmpEntry;
            LoadResourcesHelper();
            LoadCmbHttp();
            cmbHttp.SelectedIndex = 0;
            // Assigning Checked raises CheckedChanged when the value changes, which enables or
            // disables the printer name box to match.
            this.ckbIsUseMibPrinterDeviceName.Checked = Settings.GetDeviceNamedFromDeviceMIB;
        }

        private void LoadResourcesHelper()
        {
            GlobalizationSettings.InitializeCulture();
            this.lblInfo.Text = ResourceHelper.GetString("TypeTheAdressAndCredential");
            this.lblAddresName.Text = ResourceHelper.GetString("NetworkAdd") + ":";			
            this.lblPrinterDeviceName.Text = ResourceHelper.GetString("PrinterDeviceName");
            this.lblSelectSnmp.Text = ResourceHelper.GetString("SelectASnmp");					
            this.checkBox1.Text = ResourceHelper.GetString("DeviceIsOnline");			
            this.linkLabelHttpCredential.Text = ResourceHelper.GetString("AddANewSnmpntry");
            this.linkLabelSnmp.Text = ResourceHelper.GetString("AddANewHttpCredential");
            this.btnAdd.Text = ResourceHelper.GetString("Add");
            this.btnCancel.Text = ResourceHelper.GetString("Cancel");
            this.lblHttpCredential.Text = ResourceHelper.GetString("SelectTheCredentilaHttp")  + ":";
            this.lblAdressNameInfo.Text = ResourceHelper.GetString("CanBeIPOrDns");
            this.lblPrinterDeviceInfo.Text = ResourceHelper.GetString("MustUniqueOrEmpty");
            // Appends to the designer caption, so the title reads as the product prefix followed
            // by the localized title; calling this method again would append the title a second
            // time.
            this.Text = this.Text + ResourceHelper.GetString("AddNewPrinter");
            this.ckbIsUseMibPrinterDeviceName.Text = ResourceHelper.GetString("GetNameFromPrinterDeviceMib");
        }

        /// <summary>
        /// Handles KeyPress for the form and both text boxes: it updates the Add button's state on
        /// every key and treats Enter (char 13) as a click on Add.
        /// </summary>
        private void FormAddPrinter_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (txbAdressName.Text == "" || cmbSnmp.SelectedItem == null)
            {
                btnAdd.Enabled = false;
            }
            else
            {
                btnAdd.Enabled = true;
            }

            if (e.KeyChar == Convert.ToChar(13))
            {                
                // Passes null sender and args; btnAdd_Click reads neither of them.
                btnAdd_Click(null, null);
            }

        }

        private void cmbSnmp_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks every typed character as handled, so key presses in this list are consumed
            // here.
            e.Handled = true;
        }

        private void cbmHttp_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Wired in the designer to the linkLabelSnmp click; it opens FormAddNewHttp and, unless
        /// that dialog was cancelled, reloads the HTTP list.
        /// </summary>
        private void linkLabel1_Click(object sender, EventArgs e)
        {
            FormAddNewHttp fanh = new FormAddNewHttp();
            if (fanh.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            cmbHttp.Items.Clear();
            LoadCmbHttp();
            // Selects the last item, which is the placeholder when no credentials exist.
            cmbHttp.SelectedIndex = cmbHttp.Items.Count - 1;
        }

        /// <summary>
        /// Wired in the designer to the linkLabelHttpCredential click; it opens FormAddSnmpEntries
        /// and, unless that dialog was cancelled, reloads the SNMP list and selects the last entry
        /// returned.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FormAddSnmpEntries fase = new FormAddSnmpEntries();
            if (fase.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            cmbSnmp.Items.Clear();
            SnmpEntry.GetAllEntries().ForEach(x => cmbSnmp.Items.Add(x));
            if (SnmpEntry.GetAllEntries().Count > 0)
            {
                cmbSnmp.SelectedItem = SnmpEntry.GetAllEntries().Last();
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {                        
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Throws with a localized message on bad input, and the outer catch shows that
                // message.
                ValidateFields();

                _printer.IsUseMibPrinterDeviceName = this.ckbIsUseMibPrinterDeviceName.Checked;
                if (_printer.IsUseMibPrinterDeviceName == false)
                {
                    // When the MIB name option is on, the name is left to the device query, so the
                    // typed name is ignored.
                    _printer.PrinterDeviceNamed = txbPrinterName.Text;                    
                }
                _printer.AddressName = txbAdressName.Text;
                _printer.SnmpEntry = (SnmpEntry)cmbSnmp.SelectedItem;   
                

                HttpCredential httpCredential = cmbHttp.SelectedItem as HttpCredential;
                if (httpCredential != null)
                {
                    // The monitoring HTTP port from advanced settings overrides the port on the
                    // selected credential object.
                    httpCredential.Port = AdvancedSettings.MonitorationSettings.MonitorHttpPort;
                    _printer.HttpCredential = httpCredential;
                }
                else
                {
                    // A placeholder credential is kept only so the device query has a port to use;
                    // it is dropped before saving if its Id is 0.
                    _printer.HttpCredential = new HttpCredential() { Port = AdvancedSettings.MonitorationSettings.MonitorHttpPort };
                }

                if (checkBox1.Checked)
                {
                    try
                    {
                        // If constructing DataInformation throws, control jumps to the catch at
                        // 491, where declining aborts the Add and accepting saves the printer
                        // without device data or LastComunication.
                        DataInformation di = new DataInformation(_printer,null,AdvancedSettings.MonitorationSettings.EnablePingTest);                        
                        try
                        {
                            di.LoadCountersAndSupplies();

                            // A device that answers but returns no counters or no supplies
                            // triggers a yes/no prompt, and answering No aborts the Add.
                            if (((di.PrinterDevice.CountersList == null) || (di.PrinterDevice.CountersList.Count == 0)) ||
                                ((di.PrinterDevice.SuppliesList == null) || (di.PrinterDevice.SuppliesList.Count == 0)))
                            {
                                if (MessageBox.Show(ResourceHelper.GetString("PleaseVerifyIfEquipamentContainsSomeRestriction").Replace("\\n", "\n"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    return;
                                }
                            }
                            _printer = di.PrinterDevice;
                        }
                        catch (Exception)
                        {
                            if (MessageBox.Show(ResourceHelper.GetString("FailedToFetchDataFromDevice"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }
                            // Even after a failed load, the partially filled device from the query
                            // is adopted when the user answers Yes.
                            _printer = di.PrinterDevice;
                        }

                        _printer.LastComunication = DateTime.Now;
                    }
                    catch
                    {
                        if (MessageBox.Show(ResourceHelper.GetString("NoCommunicationWithPrinter"), ResourceHelper.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        {
                            return;
                        }
                    }
                }

                // The typed address was already checked in ValidateFields, so this looks up the
                // resolved IP only when it differs from the typed address, for example when a DNS
                // name resolves to an IP.
                if (_printer.IpAddressResolved != _printer.AddressName)
                {
                    PrinterDevice _printerDeviceExist = PrinterDevice.GetPrinterDeviceByAdressName(_printer.IpAddressResolved);
                    if (_printerDeviceExist != null && (_printerDeviceExist.IsRemoved==false))
                    {
                        MessageBox.Show(ResourceHelper.GetString("PrinterIsAlreadyRegistered") + " " + _printer.IpAddressResolved, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (checkBox1.Checked == true)
                {
                    PrinterDevice _printerDevice = null;

                    // The serial number is preferred and the MAC address is used only when the
                    // serial is blank; a match that is flagged as removed gets Remove(true) before
                    // the new record is saved.
                    if (_printer.SerialNumber.Trim() != "")
                    {
                        _printerDevice = PrinterDevice.GetPrinterDeviceBySerialNumber(_printer.SerialNumber);
                    }
                    else if (_printer.MacAddress.Trim() != "")
                    {
                        _printerDevice = PrinterDevice.GetPrinterDeviceByMacAddress(_printer.MacAddress);
                    }

                    if (_printerDevice != null && _printerDevice.IsRemoved )
                    {
                        _printerDevice.Remove(true);
                    }
                }
                

                // Clears a credential whose Id is 0, such as the placeholder created at 456, so no
                // credential is linked.
                if(_printer.HttpCredential != null && _printer.HttpCredential.Id == 0)
                {
                    _printer.HttpCredential = null;
                }

                string addressName = _printer.AddressName;
                _printer.Save();
                _printer.IsRemoved = false;
                // The record is saved, IsRemoved is cleared, and it is saved again, so what is
                // stored last has IsRemoved set to false.
                _printer.Save();

                // If saving changed AddressName, the user is told which name is now in use, and
                // the dialog stays open with its DialogResult unset.
                if (addressName != _printer.AddressName)
                {
                    MessageBox.Show(ResourceHelper.GetString("PrinterIsAlreadyRegisteredWithTheDNS") + _printer.AddressName, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception pe)
            {
                MessageBox.Show(pe.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit, including the early returns after declined prompts.
                Cursor.Current = Cursors.Default;
            }
        }

        void ValidateFields()
        {
            // Single quotes are swapped for double quotes only for this uniqueness lookup;
            // btnAdd_Click stores the raw text.
            string _printerDeviceName = txbPrinterName.Text.Replace('\'', '"');
                
            // The empty check trims the address, but the lookup at 580 uses it exactly as typed.
            if (string.IsNullOrEmpty(txbAdressName.Text.Trim()))
            {
                throw new Exception(ResourceHelper.GetString("EnterValidValueNetworkAddress"));
            }
            if (cmbSnmp.SelectedItem == null)
            {
                throw new Exception(ResourceHelper.GetString("ErrorAddingEquipment"));
            }

            // Name uniqueness is enforced only for a non-empty typed name when the MIB option is
            // off; records flagged as removed do not count as duplicates.
            if ((!string.IsNullOrEmpty(_printerDeviceName))
                &&(ckbIsUseMibPrinterDeviceName.Checked == false))
            {
                PrinterDevice _printerOn = PrinterDevice.GetPrinterDeviceByPrinterName(_printerDeviceName);
                if ((_printerOn != null) && (!_printerOn.IsRemoved))
                {
                    throw new Exception(ResourceHelper.GetString("ItIsNotPossibleToRegisterTwoDevices"));
                }                                               
            }
    
            PrinterDevice _printerDevice = PrinterDevice.GetPrinterDeviceByAdressName(txbAdressName.Text);
            if (_printerDevice != null && _printerDevice.IsRemoved == false)
            {
                throw new Exception(ResourceHelper.GetString("PrinterIsAlreadyRegistered") + " " + _printerDevice.AddressName);                
            }            
        }
        
        

        /// <summary>
        /// Overload with EventArgs so it can serve as the TextChanged handler of the address box,
        /// keeping the button state current when text is pasted or changed without a key press.
        /// </summary>
        private void FormAddPrinter_KeyPress(object sender, EventArgs e)
        {
            if (txbAdressName.Text == "" || cmbSnmp.SelectedItem == null)
            {
                btnAdd.Enabled = false;
            }
            else
            {
                btnAdd.Enabled = true;
            }
        }

        private void ckbIsUseMibPrinterDeviceName_CheckedChanged(object sender, EventArgs e)
        {
            // Disables the name box whenever the name is to be read from the device.
            txbPrinterName.Enabled = !this.ckbIsUseMibPrinterDeviceName.Checked;
        }       
        
    }
}
