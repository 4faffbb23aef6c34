/*
 * Sets fixed capability flags, reads two firmware strings over SNMP and adds four supply entries
 * whose remaining life is scraped from the device's supply web page. LoadSuppliesList downloads
 * the page once with the device's HTTP credentials. It then runs four independent blocks, for the
 * black drum, color drum, transfer unit and fuser. Each block cuts the page down by text labels,
 * isolates an HTML table and reads the first number after "width". GetValueAtRigthOf extracts that
 * number and GetStatusPercent scales it. A block whose labels or number are missing throws inside
 * its own try and adds nothing.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohSPC352DN : RicohStatistics
	{
		#region [Ctor.]
		public RicohSPC352DN(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}
		#endregion //Ctor.

		#region [Abstracts]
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
			_printerDevice.IsColor = true;
		}
		public override void GetIsDuplex()
		{
			_printerDevice.IsDuplex = true;
		}
		public override void GetIsScan()
		{
			_printerDevice.IsScan = false;
		}
		public override string GetFirmwareVersion()
		{
			string firmwarePDL = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", _printerDevice).ToString();
			string firmwareWebService = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice).ToString();

			// The two versions are joined with "¬", so anyone reading FirmwareVersion has to split
			// on that character. No exception is caught here, so an SNMP failure reaches the
			// caller.
			return firmwarePDL + "¬" + firmwareWebService;
		}
		public override void LoadSuppliesList()
		{
			// The scraped supplies are appended after whatever the base list holds.
			base.LoadSuppliesList();
			string responseHtmlSupply = string.Empty;

			HttpInspector inspector = new HttpInspector("http://" + _printerDevice.IpAddressResolved + "/web/entry/br/webprinter/supply.cgi", _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
			// If the request fails, responseHtmlSupply stays empty. Each block below then takes
			// the Portuguese branch, gets -1 from IndexOf, throws in Substring and is skipped, so
			// nothing is added.
			try
			{
				responseHtmlSupply = inspector.RequestHTML();
			}
			catch (Exception) { }

			try
			{
				int indexInicial = 0;
				int indexFinal = 0;
				string searchFirstPart = "";
				// Finding "supplies" selects the English labels; otherwise the Portuguese ones are
				// used. The black drum table lies between the drum label and the others label,
				// before the first color label in that stretch.
				if (responseHtmlSupply.ToLower().IndexOf("supplies") > -1)
				{
					indexInicial = responseHtmlSupply.ToLower().IndexOf("drum");
					indexFinal = responseHtmlSupply.ToLower().IndexOf("others");
					searchFirstPart = "color";
				}
				else
				{
					indexInicial = responseHtmlSupply.ToLower().IndexOf("tambor");
					indexFinal = responseHtmlSupply.ToLower().IndexOf("outros");
					searchFirstPart = "cor";
				}
				string stockpile = responseHtmlSupply.Substring(indexInicial, indexFinal - indexInicial);

				indexFinal = stockpile.ToLower().IndexOf(searchFirstPart);

				// Cutting at the color label keeps the color drum's table out of this slice.
				string censorApproach = stockpile.Substring(0, indexFinal);

				indexInicial = censorApproach.ToLower().IndexOf("table class=");

				int indexLast = censorApproach.ToLower().LastIndexOf("</table>");

				// The table runs from the first "table class=" to the last "</table>" in the
				// slice, so the width read below is the first one inside that table.
				string tableSurplus = censorApproach.Substring(indexInicial, indexLast - indexInicial);

				int statusWidth = 0;
				// An entry is added only when a width number is found. MaxCapacity and Level are
				// set to -2, and the scaled value goes to StatusRemain.
				if (GetValueAtRigthOf(tableSurplus, "width", ref statusWidth))
				{
					Supply supply = new Supply();
					supply.MaxCapacity = -2;
					supply.Level = -2;
					supply.StatusRemain = GetStatusPercent(statusWidth);
					supply.Description = "Drum Black";
					supply.ColorantValue = "Black";
					supply.Type = SupplyType.PrintCartridge;
					_printerDevice.SuppliesList.Add(supply);
				}
			}
			catch (Exception) { }

			try
			{
                int indexInicial = 0;
				int indexFinal = 0;
				string searchFirstPart = "";
				string searchSecondPart = "";
				if (responseHtmlSupply.ToLower().IndexOf("supplies") > -1)
				{
					indexInicial = responseHtmlSupply.ToLower().IndexOf("drum");
					indexFinal = responseHtmlSupply.ToLower().IndexOf("others");
					searchFirstPart = "color";
					searchSecondPart = "others";
				}
				else
				{
                    indexInicial = responseHtmlSupply.ToLower().IndexOf("tambor");
					indexFinal = responseHtmlSupply.ToLower().IndexOf("outros");

					searchFirstPart = "cor";
					searchSecondPart = "outros";
				}

                // Here the slice runs from the drum label to the end of the page. The color drum
                // table sits between the first color label and the first others label after the
                // drum label.
                string stockpile = responseHtmlSupply.Substring(indexInicial, responseHtmlSupply.Length - indexInicial);

                indexInicial = stockpile.ToLower().IndexOf(searchFirstPart);
				indexFinal = stockpile.ToLower().IndexOf(searchSecondPart);

                string censorApproach = stockpile.Substring(indexInicial, indexFinal - indexInicial);

                indexInicial = censorApproach.ToLower().IndexOf("table class=");

                int indexLast = censorApproach.ToLower().LastIndexOf("</table>");

                string tableSurplus = censorApproach.Substring(indexInicial, indexLast - indexInicial);

				int statusWidth = 0;
				if (GetValueAtRigthOf(tableSurplus, "width", ref statusWidth))
				{
					Supply supply = new Supply();
					supply.MaxCapacity = -2;
					supply.Level = -2;
					supply.StatusRemain = GetStatusPercent(statusWidth);
					supply.Description = "Drum Color";
					supply.Type = SupplyType.PrintCartridge;
					supply.ColorantValue = "NoApply";
					_printerDevice.SuppliesList.Add(supply);
				}
			}
			catch (Exception) { }

			try
			{
				int indexInicial = 0;
				int indexFinal = 0;
				string searchFirstPart = "";
				if (responseHtmlSupply.ToLower().IndexOf("supplies") > -1)
				{
					indexInicial = responseHtmlSupply.ToLower().IndexOf("others");
					// The transfer unit table is searched between the others label and the last
					// "status" in the page, before the fuser label.
					indexFinal = responseHtmlSupply.ToLower().LastIndexOf("status");

					searchFirstPart = "fuser";
				}
				else
				{
					indexInicial = responseHtmlSupply.ToLower().IndexOf("outros");
					indexFinal = responseHtmlSupply.ToLower().LastIndexOf("status");

					searchFirstPart = "fusor";
				}
                string stockpile = responseHtmlSupply.Substring(indexInicial, indexFinal - indexInicial);

                indexFinal = stockpile.ToLower().IndexOf(searchFirstPart);

                string censorApproach = stockpile.Substring(0, indexFinal);

                indexInicial = censorApproach.ToLower().IndexOf("table class=");

				int indexLast = censorApproach.ToLower().LastIndexOf("</table>");

                string tableSurplus = censorApproach.Substring(indexInicial, indexLast - indexInicial);

				int statusWidth = 0;
				if (GetValueAtRigthOf(tableSurplus, "width", ref statusWidth))
				{
					Supply supply = new Supply();
					supply.MaxCapacity = -2;
					supply.Level = -2;
					supply.StatusRemain = GetStatusPercent(statusWidth);
					supply.Description = "Intermediate Transfer Unit";
					supply.Type = SupplyType.TransferUnit;
					supply.ColorantValue = "NoApply";
					_printerDevice.SuppliesList.Add(supply);
				}
			}
			catch (Exception) { }

			try
			{
				int indexInicial = 0;
				int indexFinal = 0;
                string searchFirstPart = "";
				string searchSecondPart = "";
				if (responseHtmlSupply.ToLower().IndexOf("supplies") > -1)
				{
					indexInicial = responseHtmlSupply.ToLower().IndexOf("others");
					indexFinal = responseHtmlSupply.ToLower().LastIndexOf("status");

					searchFirstPart = "fuser";
					searchSecondPart = "toner";
				}
				else
				{
					indexInicial = responseHtmlSupply.ToLower().IndexOf("outros");
					indexFinal = responseHtmlSupply.ToLower().LastIndexOf("status");

					searchFirstPart = "fusor";
					searchSecondPart = "toner";
				}
                string stockpile = responseHtmlSupply.Substring(indexInicial, indexFinal - indexInicial);

                indexInicial = stockpile.ToLower().IndexOf(searchFirstPart);
				// The fuser table runs from the fuser label to the last "toner" in the
				// others-to-status stretch.
				indexFinal = stockpile.ToLower().LastIndexOf(searchSecondPart);

                string censorApproach = stockpile.Substring(indexInicial, indexFinal - indexInicial);

                indexInicial = censorApproach.ToLower().IndexOf("table class=");

                int indexLast = censorApproach.ToLower().LastIndexOf("</table>");

                string tableSurplus = censorApproach.Substring(indexInicial, indexLast - indexInicial);

				int statusWidth = 0;
				if (GetValueAtRigthOf(tableSurplus, "width", ref statusWidth))
				{
					Supply supply = new Supply();
					supply.MaxCapacity = -2;
					supply.Level = -2;
					supply.StatusRemain = GetStatusPercent(statusWidth);
					supply.Description = "Fuser Unit";
					supply.Type = SupplyType.Fuser;
					supply.ColorantValue = "NoApply";
					_printerDevice.SuppliesList.Add(supply);
				}
			}
			catch (Exception) { }
		}
		private int GetStatusPercent(int statusWidth)
		{
			try
			{
				// Integer division maps a width of 162 to 100. For example, width 81 gives 8100 /
				// 162 = 50, and width 200 gives 123, because nothing clamps the result.
				return statusWidth * 100 / 162;
			}
			catch (Exception)
			{
				return -2;
			}
		}
		private bool GetValueAtRigthOf(string content, string point, ref int value)
		{
			// Only point is lowercased and stripped of spaces. Content is searched as given, so
			// "width" must appear there in lowercase.
			point = point.ToLower().Replace(" ", string.Empty);
			// Empty or null content throws instead of returning false. The callers here catch that
			// inside their block.
			if (string.IsNullOrEmpty(content))
				throw new NullReferenceException("Content is not set");

			if (content.Contains(point))
			{
				// The method takes the first run of digits after the first occurrence of point.
				// For example, width="81%" leaves ="81%", so begin = 2, end = 2 and the text "81"
				// parses to 81.
				content = content.Substring(content.IndexOf(point) + point.Length);
				int begin = -1;
				for (int i = 0; i < content.Length; i++)
				{
					if (char.IsDigit(content[i]))
					{
						begin = i;
						break;
					}
				}

				if (begin >= 0)
				{
					int end = 0;
					while ((end + begin < content.Length) && char.IsDigit(content[(end + begin)]))
					{
						end++;
					}
					content = content.Substring(begin, end);

					// TryParse reuses begin as its output. A digit run too long for an int fails
					// here, and the method returns false with value unchanged.
					if (int.TryParse(content, out begin))
					{
						value = begin;
						return true;
					}
				}
			}
			return false;
		}
		#endregion //Abstracts
	}
}
