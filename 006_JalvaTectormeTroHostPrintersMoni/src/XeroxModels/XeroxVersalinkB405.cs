/*
 * Sets constant capability flags for a model with copy, fax, scan and duplex, and reads its
 * firmware from the system description. Counters come from XeroxVersaLinkEngine. The base supply
 * list is adjusted: kit capacities, kit types, unknown serials, and part numbers parsed from
 * descriptions that contain ", pn".
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	public class XeroxVersalinkB405 : XeroxStatistics
	{
		#region [Constructor]
		public XeroxVersalinkB405(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}
		#endregion

		#region [Method]
		public override string GetFirmwareVersion()
		{
			try
			{
				// Firmware is the second comma-separated field of the system description, trimmed,
				// with spaces turned into ":". For example, "X, 1.2 3.4, Y" gives "1.2:3.4". A
				// description with fewer than two fields throws and returns an empty string.
				return SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice).ToString().Split(new char[] { ',' })[1].Trim().Replace(" ", ":");
			}
			catch
			{
				return "";
			}
		}

		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = true;
		}

		public override void GetIsFax()
		{
			_printerDevice.IsFax = true;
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
			_printerDevice.IsScan = true;
		}

		public override void LoadCountersList()
		{
			new XeroxVersaLinkEngine(_printerDevice).LoadCountersList();
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();

			foreach (Supply s in _printerDevice.SuppliesList)
			{
				if (s.Type == SupplyType.REIMAGER_KIT)
				{
					// Reimager and transfer kit capacities come from fixed rows 1 and 6 under the
					// same prefix XeroxPhaser7800DN uses as maxCapacityOid, not from each supply's
					// own index.
					s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
				}

				if (s.Type == SupplyType.TRANSFER_KIT)
				{
					s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.6", _printerDevice);
					s.ColorantValue = "Black";
				}

				if (s.Type == SupplyType.ADF_MAINTENANCE_KIT)
				{
					s.Type = SupplyType.KIT_MAINTENANCE;
				}

				// Serials containing "unknown" in any case are cleared.
				if (s.SerialNumber.ToLower().Contains("unknown"))
				{
					s.SerialNumber = string.Empty;
				}

				//01/11/2017 - Foi necessário fazer esta correção para o suprimento Feed Roller Assembly, parte serial mostrando PartNumber.
				s.Description = s.Description.Trim();

				// Descriptions are trimmed just before this, so the last space found below is
				// never a trailing one. There is no catch in this loop, so a failing Substring
				// here, for example on a missing comma, leaves the method with an exception.
				if (s.Description.ToLower().IndexOf(", pn") > -1)
				{
					int inicioPN = s.Description.LastIndexOf(" ");
					int tamanhoPN = s.Description.Length;
					// With no "(", the last word is the part number. If that word contains
					// "unknown", PartNumber is empty and the rebuilt description ends in " ()".
					if (s.Description.IndexOf("(") == -1)
					{
						tamanhoPN = s.Description.Length - inicioPN;

						string stringPN = s.Description.Substring(inicioPN, tamanhoPN).Trim();
						if (stringPN.ToLower().Contains("unknown"))
						{
							s.PartNumber = string.Empty;
							s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
						}
						else
						{
							s.PartNumber = stringPN;
							s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
						}

					}
					else
					{
						if (s.Description.ToLower().IndexOf("110 v") > -1)
						{
							// With "110 v", the part number runs from 14 characters before the
							// last space up to the last "(".
							inicioPN = inicioPN - 14;
							tamanhoPN = s.Description.LastIndexOf("(");
							s.PartNumber = s.Description.Substring(inicioPN, tamanhoPN - inicioPN).Trim(); //113r00736
							s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
						}
						else
						{
							// Otherwise the last word is the part number. It is dropped when it
							// contains "unknown" or the description contains "genuine".
							tamanhoPN = s.Description.Length - inicioPN;

							string stringPN = s.Description.Substring(inicioPN, tamanhoPN).Trim();
							if (stringPN.ToLower().Contains("unknown") || s.Description.ToLower().Contains("genuine"))
							{
								s.PartNumber = string.Empty;
								s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
							}
							else
							{
								s.PartNumber = stringPN;
								s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
							}

						}

				}
			}
			}
		}
		#endregion
	}
}
