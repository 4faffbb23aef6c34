/*
 * Sets constant flags for a model with duplex, fax, copy and scan, and reads firmware from the
 * system description. It does not override counter loading, so XeroxStatistics handles counters.
 * In the base supply list it sets kit part numbers, serials and colorants, and it sets types from
 * description text.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	public class XeroxVersaLinkB605 : XeroxStatistics
	{
		#region [Constructor]
		public XeroxVersaLinkB605(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}
		#endregion

		#region [Method]
		public override void GetIsColor()
		{
			_printerDevice.IsColor = false;
		}


		public override void GetIsDuplex()
		{
			_printerDevice.IsDuplex = true;
		}


		public override void GetIsFax()
		{
			_printerDevice.IsFax = true;
		}


		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = true;
		}


		public override void GetIsScan()
		{
			_printerDevice.IsScan = true;
		}

		public override string GetFirmwareVersion()
		{
			// Firmware is the text after the first "; ", with "; " removed and ", " turned into
			// "¬". If "; " is missing, Remove throws and the base version is returned.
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

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();

			foreach (Supply s in _printerDevice.SuppliesList)
			{
				// Transfer kits get a parsed part number, a shortened serial and the colorant
				// Black. Reimager kits below get only the serial and colorant changes.
				if (s.Type.Equals(SupplyType.TRANSFER_KIT))
				{
					s.PartNumber = GetPartNumberFromDescription(s.Description);
					s.SerialNumber = ClearSerial(s.SerialNumber);
					s.ColorantValue = "Black";
				}

				if (s.Type.Equals(SupplyType.REIMAGER_KIT))
				{
					s.SerialNumber = ClearSerial(s.SerialNumber);
					s.ColorantValue = "Black";
				}

				// These description checks, in Portuguese or English, run after the kit checks
				// above, and the types they set replace the earlier ones.
				if (s.Description.ToLower().Contains("rolo de transfer") || s.Description.ToLower().Contains("transfer roller"))
				{
					s.Type = SupplyType.BELT_WITH_CLEANER;
				}

				if (s.Description.ToLower().Contains("rolo do alimentador da bandeja") || s.Description.ToLower().Contains("tray 1 feed roller"))
				{
					s.Type = SupplyType.FEED_ROLLER_KIT;
				}
			}
		}

		/// <summary>
		/// Removes the last 4 characters. A serial shorter than 4 makes Remove throw and gives an
		/// empty string.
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

		private static string GetPartNumberFromDescription(string description)
		{
			try
			{
				// Without "pn ", the part number is the text after the first "(", with ")" turned
				// into a space and trimmed, so "Transfer Roller (ABC123)" gives "ABC123". With no
				// "(", IndexOf gives -1, so the whole trimmed description is returned.
				if(description.ToLower().IndexOf("pn ") == -1)
				{
					return description.Substring(description.IndexOf('(') + 1).Replace(')', ' ').Trim();
				}

				// Otherwise the part number is the text from "pn " to the end, minus those 3
				// characters.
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
				return string.Empty;
			}
		}
		#endregion
	}
}
