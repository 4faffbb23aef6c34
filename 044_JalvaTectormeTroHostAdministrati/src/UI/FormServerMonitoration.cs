/*
 * Loads the server monitoring settings into a tabbed dialog, lets the user edit the weekly
 * monitoring intervals and the USB counter options, and writes them back when OK is clicked. Load
 * first fills the controls from AdvancedSettings, Settings and the Parameters store, then asks the
 * MPS status API for its version to decide whether the USB tab can be edited. The intervals live
 * in two parallel places, the _monitorIntervals list and the rows of lvlDaysInterval, kept at the
 * same indices by every add, remove and reset. btnOk_Click serializes the list into
 * Settings.MonitorationsIntervals and saves the USB options through Parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
	public partial class FormServerMonitoration : Form
	{
		/// <summary>
		/// When true, every tab except the USB one is disabled on load, and the USB parameters are
		/// not saved on OK.
		/// </summary>
		private bool _disableEdit;
		/// <summary>
		/// Backing list for lvlDaysInterval; index i here matches row i of the list view.
		/// </summary>
		private List<MonitorationInterval> _monitorIntervals;
		private IRepositorioParameters _parameterCacheRepository;
		private StatusApi _statusApi;
		/// <summary>
		/// Stays 0 when the server is Local or the version call throws, which
		/// LoadUsbMonitoringControls treats as too old for USB monitoring.
		/// </summary>
		private int apiVersion;

		public FormServerMonitoration(bool disableEdit)
		{
			InitializeComponent();

			_disableEdit = disableEdit;
			_parameterCacheRepository = new RepositorioAdoParameters();

			// The address depends on Settings.ServerType and is empty for a Local server, whose
			// StatusApi is never queried by Load.
			var mpsServerAddress = this.GetMPSServerAddress();

			_statusApi = new StatusApi(mpsServerAddress);
		}

		private void FormServerMonitoration_Load(object sender, EventArgs e)
		{
			ckEvents.Checked = AdvancedSettings.MonitorationSettings.EventsMonitorEnabled;
			ckCountersSuplies.Checked = AdvancedSettings.MonitorationSettings.CountersSuppliesMonitorEnabled;
			npDays.Value = AdvancedSettings.MonitorationSettings.DaysLimitPrinterOffline;
			chbEnableRemovalEquipment.Checked = AdvancedSettings.MonitorationSettings.EnableRemovalEquipment;
			// Keeps the day count usable only while removal is enabled; checkBox1_CheckedChanged
			// keeps this in step afterwards.
			npDays.Enabled = lblNumberDays.Enabled = chbEnableRemovalEquipment.Checked;

			this.LoadResourcesHelp();

			TabMonitoration.Enabled = !_disableEdit;
			TabDevicesWithoutCommunication.Enabled = !_disableEdit;
			tbMonitorationInterval.Enabled = !_disableEdit;

			try
			{
				// The USB tab stays in its designer state for a Local server; only API version 5
				// or later makes it follow _disableEdit.
				if (Settings.ServerType != ServerSettings.ServerType.Local)
				{
					apiVersion = _statusApi.GetVersion();

					if (apiVersion >= 5)
					{
						tbUsbMonitoring.Enabled = !_disableEdit;
					}
				}
			}
			catch (Exception)
			{
				tbUsbMonitoring.Enabled = false;
			}

			// The order matters: LoadList and btnAddDay_Click map a stored day number n to item
			// n-1 here, so Monday is 1 and All is 9.
			cmbDays.DataSource = new List<string>()
			{
				ResourceHelper.GetString("Monday"),
				ResourceHelper.GetString("Tuesday"),
				ResourceHelper.GetString("Wednesday"),
				ResourceHelper.GetString("Thursday"),
				ResourceHelper.GetString("Friday"),
				ResourceHelper.GetString("Saturday"),
				ResourceHelper.GetString("Sunday"),
				ResourceHelper.GetString("Weekly"),
				ResourceHelper.GetString("All")
			};
			lvlDaysInterval.Columns.Clear();
			lvlDaysInterval.View = View.Details;

			lvlDaysInterval.Columns.Add(ResourceHelper.GetString("Day"), 180, HorizontalAlignment.Center);
			lvlDaysInterval.Columns.Add(ResourceHelper.GetString("Time2"), 95, HorizontalAlignment.Center);

			// Must exist before LoadList, which appends each loaded interval to it.
			_monitorIntervals = new List<MonitorationInterval>();

			this.LoadList(HostMonitorationInterval.GetMonitorarationsIntervals());

			this.EnabledDisableBtnADD(_monitorIntervals);

			LoadUsbConfigurations();
		}

		private void LoadUsbConfigurations()
		{
			lvlUsbPrinterList.Columns.Clear();
			lvlUsbPrinterList.View = View.Details;

			lvlUsbPrinterList.Columns.Add(ResourceHelper.GetString("Manufacturer"), 180, HorizontalAlignment.Left);
			lvlUsbPrinterList.Columns.Add(ResourceHelper.GetString("Model"), 95, HorizontalAlignment.Left);

			// Each missing parameter falls back to a default: counter disabled, 120 minutes, and
			// monitor-all-but-block mode.
			string enabledCounterConfiguration = Parameters.Get("UsbEnableCounter");

			if (enabledCounterConfiguration != null)
			{
				// Setting Checked may raise cbEnableUsbMonitoring_CheckedChanged and refresh the
				// controls before the remaining values are loaded.
				cbEnableUsbMonitoring.Checked = Convert.ToBoolean(enabledCounterConfiguration);
			}
			else
			{
				cbEnableUsbMonitoring.Checked = false;
			}

			string monitorTimeConfiguration = Parameters.Get("UsbSendTimeInterval");

			if (monitorTimeConfiguration != null)
			{
				// The stored value must lie in the 1 to 1440 range of numUsbMinutes, or setting
				// Value throws.
				numUsbMinutes.Value = Convert.ToInt32(monitorTimeConfiguration);
			}
			else
			{
				numUsbMinutes.Value = 120;
			}

			string monitorAllModelsConfiguration = Parameters.Get("UsbMonitorAllModels");
			if (monitorAllModelsConfiguration != null)
			{
				if (Convert.ToBoolean(monitorAllModelsConfiguration))
				{
					rbUsbMonitorUnregistered.Checked = true;
				}
				else
				{
					rbUsbMonitorRegistered.Checked = true;
				}
			}
			else
			{
				rbUsbMonitorUnregistered.Checked = true;
			}

			string modelListConfiguration = Parameters.Get("UsbMonitorModelList");

			if (modelListConfiguration != null)
			{
				LoadUsbList(modelListConfiguration);
			}

			// Called again here because Checked raises no event when it stays false, so the
			// controls would otherwise keep their designer state.
			LoadUsbMonitoringControls();
		}

		private void LoadUsbList(string localInventoryListPrinters)
		{
			lvlUsbPrinterList.Items.Clear();

			// Entries are separated by ';'; for example "HP LaserJet 400;Epson" gives rows (HP,
			// LaserJet 400) and (Epson, empty).
			var printers = localInventoryListPrinters.Split(';');
			foreach (var printer in printers)
			{
				if (!string.IsNullOrWhiteSpace(printer))
				{
					// An entry with no space is read as a manufacturer with an empty model.
					var spaceIndex = printer.IndexOf(" ");
					var subitem = new ListViewItem(spaceIndex < 0 ? printer : printer.Substring(0, spaceIndex));
					subitem.SubItems.Add(spaceIndex < 0 ? string.Empty : printer.Substring(spaceIndex + 1));

					lvlUsbPrinterList.Items.Add(subitem);
				}
			}
		}

		private void LoadList(List<MonitorationInterval> list)
		{
			foreach (MonitorationInterval monitorationInterval in list)
			{
				var subItem = new ListViewItem();
				// DayOftheWeek is stored 1-based as text, so "3" picks item 2, Wednesday; a value
				// outside 1 to 9 makes this indexer throw.
				var indx = Convert.ToInt32(monitorationInterval.DayOftheWeek) - 1;
				subItem.SubItems[0].Text = cmbDays.Items[indx].ToString();
				// The shown time range is the two stored strings joined by a hyphen, such as
				// "08:00-18:00".
				subItem.SubItems.Add(monitorationInterval.BeginMonitoration + "-" + monitorationInterval.EndMonitoration);
				_monitorIntervals.Add(monitorationInterval);

				lvlDaysInterval.Items.Add(subItem);
			}
		}

		private void LoadResourcesHelp()
		{
			lblDetailsOfMonitoration.Text = ResourceHelper.GetString("DetailsOfMonitoration");
			TabMonitoration.Text = ResourceHelper.GetString("Monitoring");
			lblInfoMonitoration.Text = ResourceHelper.GetString("ViewConfigMonitoration");
			// Appends to the designer caption instead of replacing it, so the title keeps its
			// fixed prefix.
			this.Text += ResourceHelper.GetString("ServerMonitoration");
			ckEvents.Text = ResourceHelper.GetString("EventsMonitoration");
			ckCountersSuplies.Text = ResourceHelper.GetString("CountersAndEventsMonitoration");
			TabDevicesWithoutCommunication.Text = ResourceHelper.GetString("DevicesWithoutCommunication");
			lblInfoDevicesWithoutCommunication.Text = ResourceHelper.GetString("RecordsWithoutBurdeningCommunication");
			lblDetermineNumberDays.Text = ResourceHelper.GetString("DetermineNumberOfDays");
			chbEnableRemovalEquipment.Text = ResourceHelper.GetString("EnableRemovalEquipment");
			lblNumberDays.Text = ResourceHelper.GetString("NumberOfDays");
			btnOk.Text = ResourceHelper.GetString("OK");
			btnAddDay.Text = ResourceHelper.GetString("Add");
			btnRemove.Text = ResourceHelper.GetString("Remove");
			btnDefault.Text = ResourceHelper.GetString("UseDefault");
			lblBegin.Text = ResourceHelper.GetString("Begin") + ":";
			lblEnd.Text = ResourceHelper.GetString("End") + ":";
			lblDay.Text = ResourceHelper.GetString("Day") + ":";
			tbMonitorationInterval.Text = ResourceHelper.GetString("MonitorationInterval");
			lblAddMonitorationIntervals.Text = ResourceHelper.GetString("AddMonitorationIntervals") + ":";

			lblUsbMonitoringInformation.Text = ResourceHelper.GetString("360CaptureCountersInfo");
			cbEnableUsbMonitoring.Text = ResourceHelper.GetString("GPVEnableCounterUSB");
			rbUsbMonitorUnregistered.Text = ResourceHelper.GetString("GPVMonitoreModelsButBlockThis");
			rbUsbMonitorRegistered.Text = ResourceHelper.GetString("GPVBlockModelsButMonitoreThis");
			btnAddUsbPrinter.Text = ResourceHelper.GetString("Add");
			btnRemoveUsbPrinter.Text = ResourceHelper.GetString("Remove");
			lblUsbInterval.Text = ResourceHelper.GetString("USBCounterCaptureTime");
			lblUsbMinutes.Text = ResourceHelper.GetString("360Minutes");
			tbUsbMonitoring.Text = ResourceHelper.GetString("USBMonitor");
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			AdvancedSettings.MonitorationSettings.EnableRemovalEquipment = chbEnableRemovalEquipment.Checked;
			// npDays caps this at 45 and floors it at 1, so the conversion cannot overflow.
			AdvancedSettings.MonitorationSettings.DaysLimitPrinterOffline = Convert.ToInt32(npDays.Value);

			string intervalsInText = string.Empty;
			foreach (MonitorationInterval monitorationInterval in _monitorIntervals)
			{
				// Each interval becomes day¬begin¬end followed by a pipe; two intervals give
				// "1¬08:00¬18:00|7¬00:00¬23:59|" before the trailing pipe is dropped.
				intervalsInText += monitorationInterval.DayOftheWeek + "¬" +
								   monitorationInterval.BeginMonitoration + "¬" +
								   monitorationInterval.EndMonitoration + "|";
			}

			// An empty list stores an empty string, since there is no trailing pipe to remove.
			if (string.IsNullOrEmpty(intervalsInText))
			{
				Settings.MonitorationsIntervals = intervalsInText;
			}
			else
			{
				Settings.MonitorationsIntervals = intervalsInText.Remove(intervalsInText.LastIndexOf("|"), 1);
			}

			// The USB settings are written only when editing is allowed, even if the tab itself
			// was disabled for an old API.
			if (!_disableEdit)
			{
				Parameters.Set("UsbEnableCounter", cbEnableUsbMonitoring.Checked.ToString());
				Parameters.Set("UsbSendTimeInterval", numUsbMinutes.Value.ToString());
				Parameters.Set("UsbMonitorAllModels", rbUsbMonitorUnregistered.Checked.ToString());
				Parameters.Set("UsbMonitorModelList", this.CreatePrinterModelString());
			}
		}

		/// <summary>
		/// Builds "manufacturer model" pairs joined by ';', the format LoadUsbList reads back by
		/// splitting each entry at its first space; a row with an empty model yields "Manufacturer
		/// " with a trailing space, which reads back as an empty model.
		/// </summary>
		private string CreatePrinterModelString()
		{
			string printerModels = "";

			if (lvlUsbPrinterList.Items.Count > 0)
			{
				foreach (ListViewItem printer in lvlUsbPrinterList.Items)
				{
					if (string.IsNullOrEmpty(printerModels))
					{
						printerModels = printer.SubItems[0].Text + " " + printer.SubItems[1].Text;
					}
					else
					{
						printerModels += ";" + printer.SubItems[0].Text + " " + printer.SubItems[1].Text;
					}
				}
			}

			return printerModels;
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			// The sender is expected to be chbEnableRemovalEquipment, the only control wired to
			// this handler in the designer.
			npDays.Enabled = lblNumberDays.Enabled = (sender as CheckBox).Checked;
		}

		private void btnAddDay_Click(object sender, EventArgs e)
		{
			//Verifica se o intervalo já existe
			if (CheckIntervals())
			{
				MessageBox.Show(ResourceHelper.GetString("IntervalAlraedyExists"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			var subItem = new ListViewItem();
			// The stored day number is SelectedIndex + 1 so that LoadList can map it back with the
			// same offset.
			subItem.SubItems[0].Text = cmbDays.Items[cmbDays.SelectedIndex].ToString();
			subItem.SubItems.Add(dtpBegin.Text + "-" + dtpEnd.Text);
			// The interval is added to the list and the view together to keep their indices
			// aligned.
			_monitorIntervals.Add(new MonitorationInterval()
			{
				DayOftheWeek = (cmbDays.SelectedIndex + 1).ToString(),
				BeginMonitoration = dtpBegin.Text,
				EndMonitoration = dtpEnd.Text
			});

			lvlDaysInterval.Items.Add(subItem);

			this.EnabledDisableBtnADD(_monitorIntervals);
		}

		private void EnabledDisableBtnADD(List<MonitorationInterval> monitorIntervals)
		{
			// Adding stops at 16 intervals; the button is enabled again as soon as a removal
			// brings the count below that.
			if (_monitorIntervals.Count >= 16)
			{
				btnAddDay.Enabled = false;
				return;
			}

			btnAddDay.Enabled = true;

		}
		/// <summary>
		/// Returns true only for an exact match of day number, begin text and end text; overlapping
		/// ranges are not compared.
		/// </summary>
		private bool CheckIntervals()
		{
			foreach (MonitorationInterval interval in _monitorIntervals)
			{
				// The comparison uses the picker text in HH:mm format, the same strings stored by
				// btnAddDay_Click.
				if (interval.DayOftheWeek == (cmbDays.SelectedIndex + 1).ToString() && interval.BeginMonitoration == dtpBegin.Text && interval.EndMonitoration == dtpEnd.Text)
				{
					return true;
				}
			}
			return false;
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in lvlDaysInterval.SelectedItems)
			{
				var indx = lvlDaysInterval.SelectedIndices[0];

				// Removes the list entry at the selected row's index before removing the row,
				// keeping both collections aligned.
				_monitorIntervals.RemoveAt(indx);
				lvlDaysInterval.Items.Remove(item);
			}

			this.EnabledDisableBtnADD(_monitorIntervals);
		}

		/// <summary>
		/// Clears both the view and the list, so OK then saves an empty interval string.
		/// </summary>
		private void btnDefault_Click(object sender, EventArgs e)
		{
			lvlDaysInterval.Items.Clear();
			_monitorIntervals.Clear();
		}

		private void dtpBegin_ValueChanged(object sender, EventArgs e)
		{
			// Convert.ToDateTime on the HH:mm text yields the current date at that time, which
			// becomes the earliest value dtpEnd accepts.
			dtpEnd.MinDate = Convert.ToDateTime(dtpBegin.Text);
		}

		private void cbEnableUsbMonitoring_CheckedChanged(object sender, EventArgs e)
		{
			this.LoadUsbMonitoringControls();
		}

		private void LoadUsbMonitoringControls()
		{
			// For a Local server or an API below version 5, only the checkbox and the interval
			// controls are disabled, and the enabled state of the others is left unchanged.
			if (Settings.ServerType == ServerSettings.ServerType.Local || apiVersion < 5)
			{
				cbEnableUsbMonitoring.Enabled = false;
				lblUsbInterval.Enabled = false;
				numUsbMinutes.Enabled = false;
				lblUsbMinutes.Enabled = false;
				return;
			}

			// Every USB option control follows the checkbox, so unchecking it greys out the mode,
			// list and interval together.
			var enabled = cbEnableUsbMonitoring.Checked;

			rbUsbMonitorRegistered.Enabled = enabled;
			rbUsbMonitorUnregistered.Enabled = enabled;
			lvlUsbPrinterList.Enabled = enabled;
			btnAddUsbPrinter.Enabled = enabled;
			btnRemoveUsbPrinter.Enabled = enabled;
			lblUsbInterval.Enabled = enabled;
			numUsbMinutes.Enabled = enabled;
			lblUsbMinutes.Enabled = enabled;
		}

		private void btnAddUsbPrinter_Click(object sender, EventArgs e)
		{
			var addForm = new FormUsbPrinterAdd();
			if (addForm.ShowDialog() == DialogResult.OK)
			{
				// Manufacturer and model are trimmed before display, which are the values
				// CreatePrinterModelString later joins with a space.
				var subItem = new ListViewItem(addForm.manufacturer.Trim());
				subItem.SubItems.Add(addForm.model.Trim());
				lvlUsbPrinterList.Items.Add(subItem);
			}
		}

		private void btnRemoveUsbPrinter_Click(object sender, EventArgs e)
		{
			// Removal needs exactly one selected row; the list view disallows multi-select, so
			// anything else means nothing is selected and a warning is shown.
			if (lvlUsbPrinterList.SelectedItems.Count == 1)
			{
				var listViewItem = lvlUsbPrinterList.SelectedItems[0];
				lvlUsbPrinterList.Items.Remove(listViewItem);
			}
			else
			{
				MessageBox.Show(
					ResourceHelper.GetString("NoSelectedResourceToRemove"),
					ResourceHelper.GetString("Warning"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
			}
		}

		private string GetMPSServerAddress()
		{
			var mpsServerAddress = string.Empty;

			switch (Settings.ServerType)
			{
				case ServerSettings.ServerType.Cloud:
					mpsServerAddress = ServerSettings.CloudTormetro.IsUseHTTPSCloud ? @"https://" : @"http://";
					if (ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
						mpsServerAddress += ServerSettings.URlsDatacenterJalvaTec.HostCloud_JalvaTec_Server;
					else
						mpsServerAddress += ServerSettings.CloudTormetro.OtherAddressCloud;
					break;
				// Hybrid uses the same pattern as Cloud but reads the MPS flags of the hybrid
				// settings.
				case ServerSettings.ServerType.Hybrid:
					mpsServerAddress = ServerSettings.HybridTormetro.IsUseHTTPSMPS ? @"https://" : @"http://";
					if (ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS)
						mpsServerAddress += ServerSettings.URlsDatacenterJalvaTec.HostCloud_JalvaTec_Server;
					else
						mpsServerAddress += ServerSettings.HybridTormetro.OtherAddressMPS;
					break;
			}

			return mpsServerAddress;
		}
	}
}
