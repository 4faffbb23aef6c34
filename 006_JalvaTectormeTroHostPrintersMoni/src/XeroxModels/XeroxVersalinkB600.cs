/*
 * Sets constant flags for a duplex-only model and reads firmware from the system description.
 * Counters come from XeroxVersaLinkEngine. The base supplies are adjusted: transfer kit colorant,
 * feed roller type, serial length, and a transfer roller's type and part number.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	public class XeroxVersalinkB600 : XeroxStatistics
	{
		#region [Constructor]
		public XeroxVersalinkB600(PrinterDevice pd)
		{
			_printerDevice = pd;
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
			_printerDevice.IsFax = false;
		}

		public override void GetIsScan()
		{
			_printerDevice.IsScan = false;
		}

		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = false;
		}

		public override string GetFirmwareVersion()
		{
			try
			{
				string deviceDescription = (SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice)).ToString();

				int start = deviceDescription.IndexOf(";");
				int length = deviceDescription.Length - deviceDescription.IndexOf(";");
				// Keeps the system description from its first ";" onward, then turns ", " into "¬"
				// and removes "; ". With no ";", start is -1, Substring throws, and an empty
				// string is returned.
				return deviceDescription.Substring(start, length).Replace(", ", "¬").Replace("; ", "");
			}
			catch
			{
				return "";
			}
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();

			foreach (Supply s in _printerDevice.SuppliesList)
			{
				if (s.Type == SupplyType.TRANSFER_KIT)
				{
					s.ColorantValue = "Black";
				}

				if (s.Type == SupplyType.ADF_MAINTENANCE_KIT)
				{
					s.Type = SupplyType.FEED_ROLLER_KIT;
				}

				// Non-empty serials longer than 12 characters keep only their first 12, so a
				// 15-character serial loses its last 3.
				if (s.SerialNumber != string.Empty)
				{
					int indexToCut = 12;
					if (s.SerialNumber.Length > indexToCut)
					{
						s.SerialNumber = s.SerialNumber.Remove(indexToCut, s.SerialNumber.Length - indexToCut);
					}
				}

				// A description with this text makes the supply a belt-with-cleaner. Its last
				// word, with the parentheses removed, becomes the part number, so "(ABC123)" gives
				// "ABC123".
				if (s.Description.ToLower().Contains("rolo de transfe"))
				{
					s.Type = SupplyType.BELT_WITH_CLEANER;
					int inicioPN = s.Description.LastIndexOf(" ");
					int tamanhoPN = s.Description.Length - inicioPN;
					s.PartNumber = s.Description.Substring(inicioPN, tamanhoPN).Trim().Replace("(", "").Replace(")", "");
				}
			}
		}

		public override void LoadCountersList()
		{
			new XeroxVersaLinkEngine(_printerDevice).LoadCountersList();
		}
		#endregion
	}
}
