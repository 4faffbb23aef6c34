/*
 * Sets constant capability flags for one model and takes its firmware text from the system
 * description. Counters come from XeroxVersaLinkEngine. Supplies are the base list with kit part
 * numbers, serials, colorants and maintenance-kit types adjusted.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	public class XeroxVersaLinkB400 : XeroxStatistics
	{
		#region [Constructor]
		public XeroxVersaLinkB400(PrinterDevice pd)
		{
			_printerDevice = pd;
		}
		#endregion

		#region [Method]
		public override string GetFirmwareVersion()
		{
			// Firmware is the system description after its first "; ", with "; " removed and ", "
			// turned into "¬". When "; " is absent, start is -1, Remove throws, and the base
			// version is returned.
			string deviceDescription = (SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice)).ToString();

			int start = deviceDescription.IndexOf("; ");
			try
			{
				return deviceDescription.Remove(0, start).Replace("; ", "").Replace(", ", "¬").TrimEnd().TrimStart();
			}
			catch
			{
				return base.GetFirmwareVersion();
			}
		}

		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = false;
		}

		public override void GetIsFax()
		{
			_printerDevice.IsFax = false;
		}

		public override void GetIsColor()
		{
			_printerDevice.IsColor = false;
		}

		public override void GetIsDuplex()
		{
			_printerDevice.IsDuplex = true;
		}

		public override void GetIsScan()
		{
			_printerDevice.IsScan = false;
		}

		public override void LoadCountersList()
		{
			new XeroxVersaLinkEngine(_printerDevice).LoadCountersList();
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();

			// Reimager and transfer kits get a part number parsed from the description, a serial
			// shortened by ClearSerial, and the colorant Black.
			foreach (Supply s in _printerDevice.SuppliesList)
			{
				if (s.Type.Equals(SupplyType.REIMAGER_KIT) || s.Type.Equals(SupplyType.TRANSFER_KIT))
				{
					s.PartNumber = GetPartNumberFromDescription(s.Description);
					s.SerialNumber = ClearSerial(s.SerialNumber);
					s.ColorantValue = "Black";
				}

				// A description containing this text makes the supply a maintenance kit, whatever
				// its earlier type.
				if (s.Description.ToLower().Contains("kit de manuten"))
				{
					s.Type = SupplyType.KIT_MAINTENANCE;
				}
			}

		}

		/// <summary>
		/// Drops the last 4 characters of the serial. A serial shorter than 4 makes Remove throw
		/// and gives an empty string; null or empty is returned unchanged.
		/// </summary>
		private string ClearSerial(string serial)
		{
			try
			{
				if (string.IsNullOrEmpty(serial) == false)
				{
					return serial.Remove(serial.Length - 4);
				}
			}
			catch (Exception)
			{
				serial = string.Empty;
			}
			return serial;
		}

		/// <summary>
		/// Takes the text from the first "pn " (any case) to the end and removes those 3
		/// characters, so "Drum PN ABC123" gives "ABC123". With no "pn ", the start is -1,
		/// Substring throws, and the result is empty.
		/// </summary>
		private static string GetPartNumberFromDescription(string description)
		{
			try
			{
				int inicioPN = description.ToLower().IndexOf("pn ");
				int tamanhoPN = description.Length - inicioPN;

				string partNumber = description.Substring(inicioPN, tamanhoPN).TrimEnd();
				if (partNumber.ToLower().Contains("pn"))
				{
					partNumber = partNumber.Remove(0, 3);
				}
				return partNumber;
			}
			catch
			{
				return "";
			}
		}
		#endregion
	}
}
