/*
 * Lets the user edit host settings in a modal dialog: the start-up tab, the data send schedule,
 * where printer names come from, and the UI language kept in the registry. The constructor hides
 * pages according to the mode and selects the stored start tab. Load translates the labels, fills
 * the controls from Settings, SendFileSettings and the registry, then disables Apply. Each change
 * handler turns Apply back on. button1_Click is the one save path, and OK also calls it while
 * Apply is enabled. When validation or saving fails, DialogResult becomes Ignore, and FormClosing
 * uses that to keep the dialog open.
 */
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;


namespace JalvaTec.tormeTro.Host.Administration.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    public partial class FormConfigurations : Form
    {
        /// <summary>
        /// Supplies the combo's items and also limits which registry language can be preselected.
        /// </summary>
        private string[] tormeTroHostLanguages = { "en-US", "es-ES", "pt-BR", "ca-ES" };

        public FormConfigurations(bool isSendDataConfig)
        {
            InitializeComponent();
            // In send-data mode the general and preferences pages are removed, leaving the time
            // and printer pages. Otherwise the time page is removed.
            if (isSendDataConfig)
            {
                if (tabControl1.TabPages.Contains(tabPage1))
                    tabControl1.TabPages.Remove(tabPage1);

                if (!tabControl1.TabPages.Contains(tabPage2))
                    tabControl1.TabPages.Remove(tabPage2);

                if (tabControl1.TabPages.Contains(tabPage3))
                    tabControl1.TabPages.Remove(tabPage3);
            }
            else
            {
                if (tabControl1.TabPages.Contains(tabPage2))
                    tabControl1.TabPages.Remove(tabPage2);
                if (!tabControl1.TabPages.Contains(tabPage1))
                    tabControl1.TabPages.Remove(tabPage2);
            }
            LoadPreferenceTab();
        }

        private void LoadPreferenceTab()
        {
            // Maps the stored tab number to a radio button: 1 is overview, 2 is printers, 3 is
            // schedule, and any other value falls back to overview. button1_Click writes the same
            // numbers back.
            switch (Settings.HostDefaultTab)
            {
                case 1:
                    rbOverView.Checked = true;
                    break;
                case 2:
                    rbPrinters.Checked = true;
                    break;
                case 3:
                    rbSchedule.Checked = true;
                    break;
                default:
                    rbOverView.Checked = true;
                    break;
            }
        }

        private void FormConfigurations_Load(object sender, EventArgs e)
        {
            // Setting control texts here does not affect Apply, but the value assignments below
            // fire change handlers that enable it.
            LoadResourcesHelper();

            this.cmbLanguage.Items.AddRange(tormeTroHostLanguages);

            txtFolderName.Text = Settings.WorkFolder;

            var localizeLanguage = JalvaTec.Core.Win32.Registry.Read64(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\Framework\Globalization", "LocalizeLanguage", "pt-BR");

            // Matching ignores case, so a stored "PT-br" selects "pt-BR". A value not in the list,
            // such as "fr-FR", gives null and falls back to "pt-BR".
            cmbLanguage.SelectedItem = tormeTroHostLanguages.Where(lg => lg.Equals(localizeLanguage.ToString(), StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault() ?? "pt-BR";

            if (AdvancedSettings.SendFileSettings.SendTimeType == SendTimeType.Interval)
                rbInterval.Checked = true;
            else
                rbFixed.Checked = true;

            // Both times are shown as "HH:mm" so they fit the "00:00" masks. For example, 14:05
            // shows as "14:05".
            txtHour.Text = AdvancedSettings.SendFileSettings.SendSpecificHour.ToString("HH:mm");
            txtInterval.Text = AdvancedSettings.SendFileSettings.SendInterval.ToString("HH:mm");

            rbGetDeviceNamedFromDeviceMIB.Checked = Settings.GetDeviceNamedFromDeviceMIB;
            rbGetDeviceNamedFromTormeTroHost.Checked = !Settings.GetDeviceNamedFromDeviceMIB;
            // Comes last because the radio, combo and text assignments above have already set
            // Apply to enabled through their handlers.
            btnApply.Enabled = false;
        }

        private void LoadResourcesHelper()
        {
            this.tabPage1.Text = ResourceHelper.GetString("General");
            this.tabPage2.Text = ResourceHelper.GetString("Time2");
            this.lblHours0.Text = this.lblHours1.Text = ResourceHelper.GetString("Hours");
            this.label1.Text = ResourceHelper.GetString("lblInfoSettings");
            // This appends to the designer title "tormeTro Host - ".
            this.Text += ResourceHelper.GetString("Settings02");
            this.lblInfoGeneral.Text = ResourceHelper.GetString("ConfigWorkFolder");
            this.lblWorkFolder.Text = ResourceHelper.GetString("WorkFolder");
            this.lblInfoConfigLanguage.Text = ResourceHelper.GetString("ConfigLanguageTormeTro");
            this.lblChoseLanguage.Text = ResourceHelper.GetString("SelectedLanguage");
            this.lblConfigSendData.Text = ResourceHelper.GetString("ConfigSendData");
            this.rbFixed.Text = ResourceHelper.GetString("FixedTime");
            this.lblSendDataAlways.Text = ResourceHelper.GetString("SendDataAlways");
            this.lblSendDataToEach.Text = ResourceHelper.GetString("SendDataToEach");
            this.rbFixed.Text = ResourceHelper.GetString("FixedTime");
            this.lblHours1.Text = lblHours0.Text;
            btnOk.Text = ResourceHelper.GetString("OK");
            btnApply.Text = ResourceHelper.GetString("Apply");
            btnCancel.Text = ResourceHelper.GetString("Cancel");

            this.rbInterval.Text = ResourceHelper.GetString("Interval");
            this.rbOverView.Text = ResourceHelper.GetString("Overview");
            this.rbPrinters.Text = ResourceHelper.GetString("PrinterListTab");
            this.rbSchedule.Text = ResourceHelper.GetString("ImportSchedule");
            this.tabPage3.Text = ResourceHelper.GetString("PreferencesTab");
            this.lblInitialLabel.Text = ResourceHelper.GetString("InitialTabText");

            this.label2.Text = ResourceHelper.GetString("ChooseOrigenDefaultPrinterNamed");
            this.rbGetDeviceNamedFromDeviceMIB.Text = ResourceHelper.GetString("UseInfosInsideThePrinter");
            this.rbGetDeviceNamedFromTormeTroHost.Text = ResourceHelper.GetString("UseInfosInsidenddHost");
            this.label3.Text = ResourceHelper.GetString("ObsTheChangesNotAffectBehaviorAlreradyRegistredPrinters");
            this.tabPrinters.Text = ResourceHelper.GetString("Printer");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The three start-tab radios share one container, so exactly one of these checks
                // matches.
                if (rbOverView.Checked)
                    Settings.HostDefaultTab = 1;
                if (rbPrinters.Checked)
                    Settings.HostDefaultTab = 2;
                if (rbSchedule.Checked)
                    Settings.HostDefaultTab = 3;

                if (rbInterval.Checked)
                {
                    // The send mode is stored before its time is validated, so an early return
                    // below leaves the new mode saved.
                    AdvancedSettings.SendFileSettings.SendTimeType = SendTimeType.Interval;

                    if (!IsDateTimeValid(txtInterval.Text))
                    {
                        // Ignore blocks the close in FormClosing when this runs from OK, and it
                        // re-enables Apply so that OK will retry the save.
                        MessageBox.Show(ResourceHelper.GetString("invalidinterval"),
                         ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.Ignore;
                        btnApply.Enabled = true;
                        return;

                    }
                }
                else
                {
                    AdvancedSettings.SendFileSettings.SendTimeType = SendTimeType.SpecificHour;
                    if (!IsDateTimeValid(txtHour.Text))
                    {

                        MessageBox.Show(ResourceHelper.GetString("Invalidhour"),
                            ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.Ignore;
                        btnApply.Enabled = true;
                        return;
                    }
                }

                // Both fields are saved whatever the mode, but only the active one went through
                // IsDateTimeValid. If converting the other fails, the outer catch handles it. The
                // specific hour gets today's date. The interval gets a fixed date, and only its
                // time of day comes from the field.
                AdvancedSettings.SendFileSettings.SendSpecificHour = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd") + " " + txtHour.Text);
                AdvancedSettings.SendFileSettings.SendInterval = Convert.ToDateTime("2013/04/01 " + txtInterval.Text);

                Settings.GetDeviceNamedFromDeviceMIB = rbGetDeviceNamedFromDeviceMIB.Checked;

                // Uses an empty default here, unlike Load, so a missing registry value always
                // counts as a change. The comparison with the selected item is case-sensitive.
                var localizeLanguage = JalvaTec.Core.Win32.Registry.Read64(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\Framework\Globalization", "LocalizeLanguage", "");

                if (localizeLanguage.ToString() != this.cmbLanguage.SelectedItem.ToString())
                {
                    try
                    {

                        // The user is asked before the write, but the language is written either
                        // way. The answer only decides whether the application restarts.
                        var result = MessageBox.Show(ResourceHelper.GetString("TheChangedLanguage"), ResourceHelper.GetString("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        // Writes the same value through both Write64 and Write.
                        JalvaTec.Core.Win32.Registry.Write64(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\Framework\Globalization", "LocalizeLanguage", cmbLanguage.SelectedItem.ToString());
                        JalvaTec.Core.Win32.Registry.Write(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\Framework\Globalization", "LocalizeLanguage", cmbLanguage.SelectedItem.ToString());

                        if (result == DialogResult.Yes)
                            System.Windows.Forms.Application.Restart();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailedToSalvelanguage") + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including conversion errors, ends here.
                // Settings written before the failure stay written.
                MessageBox.Show(ResourceHelper.GetString("FailedToSaveTheSettingsInTheDatabase") + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Ignore;
                btnApply.Enabled = true;
                return;
            }
            // Reached only after a full save, so OK will not save again on close.
            btnApply.Enabled = false;
        }

        /// <summary>
        /// Splits "HH:mm" at the colon and checks only the upper bounds. "07:30" passes and "25:00"
        /// fails. A part that is not all digits, such as an unfilled mask, makes Convert.ToInt32
        /// throw, and the caller's catch reports that.
        /// </summary>
        private bool IsDateTimeValid(string strDate)
        {
            var hours = strDate.Split(':')[0];
            var minutes = strDate.Split(':')[1];

            if (Convert.ToInt32(hours) > 23 || Convert.ToInt32(minutes) > 59)
                return false;
            return true;
        }

        private void button2_Click(object sender, EventArgs e)
        {

        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Saves only when something changed since the last load or save. If the save fails, it
            // sets DialogResult to Ignore, which overrides the OK result.
            if (btnApply.Enabled)
                button1_Click(null, null);
        }

        /// <summary>
        /// Bound to both rbFixed and rbInterval. It enables the controls of the chosen mode and
        /// disables those of the other.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            lblSendDataAlways.Enabled = rbFixed.Checked;
            lblHours0.Enabled = rbFixed.Checked;
            txtHour.Enabled = rbFixed.Checked;

            txtInterval.Enabled = !rbFixed.Checked;
            lblHours1.Enabled = !rbFixed.Checked;
            lblSendDataToEach.Enabled = !rbFixed.Checked;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Also bound to TextChanged on txtHour and txtInterval, so editing either time enables
        /// Apply.
        /// </summary>
        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void FormConfigurations_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Ignore is set only by a failed save. Cancelling the close keeps the entered values
            // on screen.
            if (DialogResult == DialogResult.Ignore)
                e.Cancel = true;
        }

        private void lblHours0_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared by the three start-tab radios.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void rbGetDeviceNamedFromTormeTroHost_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }
    }
}
