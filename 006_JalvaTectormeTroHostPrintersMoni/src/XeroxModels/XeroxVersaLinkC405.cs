/*
 * Reads a device's supply table over SNMP and fills _printerDevice.SuppliesList. It then parses
 * part and serial numbers out of each description and sets capacities from a fixed part-number
 * table. The capability getters each set a flag on the shared _printerDevice to true, and counters
 * are delegated to XeroxVersaLinkEngine. LoadSuppliesList makes three passes over the list: an
 * SNMP walk that hands each row to Statistic.AddSupply, a parsing and capacity pass, and a final
 * type remap. GetColorantValue turns a colorant-name reply into a fixed color label.
 */
using System;
using System.Linq;
using JalvaTec.Core.Net.Protocols;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Status;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.StandardSettings;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Every member reads the inherited _printerDevice, so the constructor must set it before any
    /// other call.
    /// </summary>
    class XeroxVersaLinkC405 : XeroxStatistics
    {
        #region Constructors

        public XeroxVersaLinkC405(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        #endregion

        /// <summary>
        /// Each capability getter ignores what the device reports and sets its flag to true
        /// unconditionally.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }
        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }
        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }
        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }
        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

		public override void LoadSuppliesList()
		{
			// The description base has no trailing dot because it is the walk cursor:
			// GetNextResponse takes it by ref and replaces it with the OID of the returned row.
			// The other bases end with a dot so a row index can be appended to them.
			string snmpSupplyDescriptionLog = ".1.3.6.1.2.1.43.11.1.1.6.1";
			string snmpCapacityLog = ".1.3.6.1.2.1.43.11.1.1.8.1.";
			string snmpLevelLog = ".1.3.6.1.2.1.43.11.1.1.9.1.";
			string snmpTypeLog = ".1.3.6.1.2.1.43.11.1.1.5.1.";
			string snmpUnitLog = ".1.3.6.1.2.1.43.11.1.1.7.1.";
			string snmpColorLog = ".1.3.6.1.2.1.43.12.1.1.4.1.";

			// The loop ends only through a break: when the walk leaves the description column,
			// when any SNMP read in the outer try throws, or when a description is empty.
			while (true)
			{
				Supply supply = new Supply();
				#region IDENTIFICAÇÃO DOS SUPPLIES
				try
				{
					supply.Description = SnmpHelper.GetNextResponse(ref snmpSupplyDescriptionLog, this._printerDevice).ToString();

					// Once the walk steps past the last description row, the returned OID no
					// longer contains this prefix and the walk stops; for example, the OID after
					// the last row could belong to the next column.
					if (!snmpSupplyDescriptionLog.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
						break;
					
					if (supply.Description != null)
					{
						// These fixed replacements stand in for accented letters; any literal '?'
						// in a description is also turned into 'ç'.
						supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

						// The row index is the last arc of the OID the walk returned (…6.1.3 gives
						// 3), and the same index is appended to every other column base so all
						// reads refer to one row.
						int indexOID = Convert.ToInt32(snmpSupplyDescriptionLog.Substring(snmpSupplyDescriptionLog.LastIndexOf(".") + 1));

						supply.ClientControlID = indexOID.ToString();
						supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(snmpTypeLog + indexOID.ToString(), this._printerDevice);
						// Colorant is read from the colorant table through the supply's colorant
						// index.
						supply.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1." + indexOID.ToString(), this._printerDevice);
						supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(snmpColorLog + supply.ColorantIndex.ToString(), _printerDevice).ToString());

						supply.Level = SnmpHelper.GetResponseInt32(snmpLevelLog + indexOID.ToString(), this._printerDevice);
						supply.Unit = SnmpHelper.GetResponseInt32(snmpUnitLog + indexOID.ToString(), this._printerDevice);
						supply.MaxCapacity = SnmpHelper.GetResponseInt32(snmpCapacityLog + indexOID.ToString(), this._printerDevice);
						
						#region TEMPORARIO PARA IDENTIFICAÇÃO DAS IMPRESSORAS XEROX STANDALONE
						// Any exception in these adjustments is swallowed and the level is set to
						// -999, so the supply is still added.
						try
						{
							// A negative level other than -3 is replaced by a single value read
							// from one fixed OID, the same for every row, and is mirrored into
							// StatusRemain.
							if ((supply.Level < 0 && supply.Level != -3))
							{
								supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", this._printerDevice);
								supply.StatusRemain = supply.Level;
							}
							// A level above 100 with no positive capacity cannot be a percentage,
							// so both Level and StatusRemain become -3.
							if ((supply.Level > 100 && supply.MaxCapacity <= 0))
							{
								supply.Level = -3;
								supply.StatusRemain = -3;
							}
							// A raw level over a capacity above 100 becomes a percentage: level
							// 1500 of capacity 6000 gives 0.25 × 100 = 25.
							if (supply.Level > 100 && supply.MaxCapacity > 100)
							{
								supply.StatusRemain = Convert.ToInt32((((double)supply.Level / (double)supply.MaxCapacity) * 100));
							}

						}
						catch { supply.Level = -999; }
						#endregion
					}
				}
				catch
				{ break; }

				// An empty description ends the walk before that supply is added.
				if (supply.Description.Length == 0)
					break;
				Statistic.AddSupply(this._printerDevice, supply);

				// This runs over the whole list after each addition, so every
				// ResidualTonerCollectorBox already present becomes WasteTonerContainer before the
				// next row is read.
				foreach (Supply sp in this._printerDevice.SuppliesList)
				{
					if (sp.Type == SupplyType.ResidualTonerCollectorBox)
						sp.Type = SupplyType.WasteTonerContainer;
				}
			}

			#endregion

			#region IDENTIFICA O PART NUMBER
			// Each description is matched against one format in this order: 'p/n', 'sn',
			// 's/n:crum', 's/n', ', pn', 'reorder number', 'reorder numbers'. Only the first
			// matching branch runs, and any exception clears PartNumber.
			foreach (var supply in this._printerDevice.SuppliesList)
			{
				try
				{
					// The part number is the last space-separated token; the description is cut at
					// its first comma and gets the part number in parentheses. Example: 'Toner
					// Black, P/N X1' gives 'X1' and 'Toner Black (X1)'.
					if (supply.Description.ToLower().IndexOf("p/n") > (-1))
					{
						int fim = supply.Description.LastIndexOf(" ");
						int tam = supply.Description.Length;

						if (supply.Description.IndexOf("(") == (-1))
						{
							tam = supply.Description.Length - fim;
							string PN = supply.Description.Substring(fim, tam).Trim();
							supply.PartNumber = PN;

							supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
						}
						else
						{
							// With '110 v', the part number runs from 14 characters before the
							// last space up to the last '('. The continue skips the cleanup, the
							// capacity table and the status calculation for this supply.
							if (supply.Description.ToLower().IndexOf("110 v") > -1)
							{
								fim = fim - 14;
								tam = supply.Description.LastIndexOf("(");
								supply.PartNumber = supply.Description.Substring(fim, (tam - fim)).Trim();
								supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
								continue;
							}
							else
								tam = supply.Description.IndexOf("(") - fim;
						}

						// On the no-'(' path PartNumber is already filled, so this block mainly
						// serves the '(' path, where tam spans from the last space up to the first
						// '('.
						if (supply.PartNumber.Length == 0)
						{
							string PN = supply.Description.Substring(fim, tam).Trim();
							supply.PartNumber = PN;
							supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";

							// Unless one of the listed part numbers appears, a description
							// containing 'genuine xerox' keeps only the text that starts one
							// character after that phrase.
							if (supply.Description.ToLower().IndexOf("108r00723") == -1 && supply.Description.ToLower().IndexOf("108r00724") == -1 && supply.Description.ToLower().IndexOf("108r00725") == -1 && supply.Description.ToLower().IndexOf("108r00727") == -1 && supply.Description.ToLower().IndexOf("108r00676") == -1 && supply.Description.ToLower().IndexOf("109r00754") == -1 && supply.Description.ToLower().IndexOf("genuine xerox") > -1)
							{
								fim = supply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
								tam = supply.Description.Length - fim;

								supply.Description = supply.Description.Substring(fim, tam).Trim();
							}
						}
					}
					else if (supply.Description.ToLower().IndexOf("sn") > -1)
					{
						// Matches 'sn' anywhere in the description. Text after it becomes the
						// serial and text before it the description, with semicolons turned into
						// spaces. Example: 'Drum;SN123' gives serial '123' and description 'Drum
						// '.
						int inicioSN = supply.Description.ToLower().IndexOf("sn");
						supply.SerialNumber = supply.Description.Substring(inicioSN + 2);
						supply.Description = supply.Description.Substring(0, inicioSN);
						supply.Description = supply.Description.Replace(";", " ");
					}
					//VersaLink C7020 - Características Especiais
					else if (supply.Description.ToLower().IndexOf("s/n:crum") > -1)
					{
						// The serial starts 9 characters after the marker's index, which skips the
						// 8-character 's/n:crum' plus one more character.
						int inicioSN = supply.Description.ToLower().IndexOf("s/n:crum");
						supply.SerialNumber = supply.Description.Substring(inicioSN + 9);
						supply.Description = supply.Description.Substring(0, inicioSN);
					}
					else if (supply.Description.ToLower().IndexOf("s/n") > -1)
					{
						int inicioSN = supply.Description.ToLower().IndexOf("s/n");
						// In this branch the 's/n' marker itself stays at the start of the serial
						// number.
						supply.SerialNumber = supply.Description.Substring(inicioSN);
						supply.Description = supply.Description.Substring(0, inicioSN);
					}
					else if (supply.Description.ToLower().IndexOf(", pn") > -1)
					{
						// This uses the same last-token parsing as the 'p/n' branch. In the '('
						// case without '110 v', only PartNumber is set and the description keeps
						// its full text.
						int fim = supply.Description.LastIndexOf(" ");
						int tam = supply.Description.Length;

						if (supply.Description.IndexOf("(") == (-1))
						{
							tam = supply.Description.Length - fim;
							string PN = supply.Description.Substring(fim, tam).Trim();
							supply.PartNumber = PN;

							supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
						}
						else
						{
							if (supply.Description.ToLower().IndexOf("110 v") > -1)
							{
								fim = fim - 14;
								tam = supply.Description.LastIndexOf("(");
								supply.PartNumber = supply.Description.Substring(fim, (tam - fim)).Trim();
								supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
								continue;
							}
							else
								supply.PartNumber = supply.Description.Substring(fim, supply.Description.IndexOf("(") - fim).Trim();
						}
					}
					else if (supply.Description.ToLower().IndexOf("reorder number") > -1 && supply.Description.ToLower().IndexOf("reorder numbers") == -1)
					{
						// The description becomes the text before the first comma followed by the
						// part number in parentheses, with no space before them.
						supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" ")).Trim();
						supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
					}
					else if (supply.Description.ToLower().IndexOf("reorder numbers") > -1)
					{
						// With '(standard capacity)', the part number is the text between the last
						// space and the last comma; otherwise it is everything after the last
						// comma.
						if (supply.Description.ToLower().IndexOf("(standard capacity)") > -1)
						{
							supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" "), (supply.Description.LastIndexOf(",") - supply.Description.LastIndexOf(" "))).Trim().Replace(",", "");
						}
						else
							supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(",") + 1).Trim();

						supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
					}
				}
				catch { supply.PartNumber = ""; }

				// Commas and semicolons are stripped from every part number that was not skipped
				// by continue.
				supply.PartNumber = supply.PartNumber.Replace(",", "").Replace(";", "");

				#region Captura de capacidade baseado em bd
				// A known part number overrides the SNMP capacity, matched case-insensitively
				// through ToLower; unknown part numbers keep the value read from the device.
				if (supply.PartNumber.Length > 0)
				{
					// On a device whose model is exactly 'workcentre 6400x', toner supplies skip
					// the table and keep their SNMP capacity.
					if (!(this._printerDevice.Model.ToLower() == "workcentre 6400x" && supply.Type == SupplyType.Toner))
					switch (supply.PartNumber.ToLower())
					{
						case "108r00668":
						case "108r00669":
						case "108r00670":
						case "108r00671":
							supply.MaxCapacity = 3000;
							break;
						case "108r00672":
							supply.MaxCapacity = 6000;
							break;

						//Workcentres 6015
						case "108r00688":
							supply.MaxCapacity = 1000;
							break;

						//Toners Workcentres 6655
						case "108r00723":
						case "108r00724":
						case "108r00725":
						case "108r00727":
							supply.MaxCapacity = 3400;
							break;
						case "113r00711":
						case "108r00796":
						case "108r00675":
							supply.MaxCapacity = 10000;
							break;
						case "113r00712":
							supply.MaxCapacity = 19000;
							break;
						case "108r00717":
						case "108r00718":
							supply.MaxCapacity = 200000;
							break;

						//WC 4265
						case "006r01275":
							supply.MaxCapacity = 20000;
							break;
						case "106r01294":
							supply.MaxCapacity = 35000;
							break;
						//WC 6400
						case "108r00746":
						case "108r00747":
						case "108r00748":
						case "108r00749":
						case "106r01317":
						case "106r01318":
						case "106r01319":
							supply.MaxCapacity = 14000;
							break;
						case "113r00736":
						case "108r00676":
						case "108r00774":
						case "108r00777":
						case "108r00775":
						case "108r00776":
							supply.MaxCapacity = 30000;
							break;
						case "106r01218":
						case "106r01219":
						case "106r01220":
						case "106r01316":
							supply.MaxCapacity = 12000;
							break;
						case "106r01221":
							supply.MaxCapacity = 18000;
							break;
						//WR 3655
						case "115r00055":
						case "115r00056":
							supply.MaxCapacity = 100000;
							break;
						case "115r00059":
							supply.MaxCapacity = 150000;
							break;
						//WC 3345
						case "106r01368":
							supply.MaxCapacity = 22000;
							break;

						//WC 5745
						case "108r00815":
						case "108r00816":
							supply.MaxCapacity = 120000;
							break;

						//AltaLink C8130
						case "604k62200":
						case "604k62210":
							supply.MaxCapacity = 600000;
							break;
					}
				}
				else if (this._printerDevice.Model.ToLower().Contains("workcentre 5020"))
				{
					// Without a part number, on models containing 'workcentre 5020', a description
					// with 'toner' gets 12000 and one with 'drum' gets 22000.
					if (supply.Description.ToLower().Contains("toner"))
						supply.MaxCapacity = 12000;
					else if (supply.Description.ToLower().Contains("drum"))
						supply.MaxCapacity = 22000;
				}
				#endregion

				// CalcStatusSupply runs only when the unit is not 19 and a capacity is known.
				// Otherwise, zero capacity with a level above 100 and unit 7 is marked -3, and any
				// other supply with no positive StatusRemain takes the raw level.
				if (supply.Unit != 19 && supply.MaxCapacity > 0)
					supply.CalcStatusSupply();
				else if (supply.MaxCapacity == 0 && supply.Level > 100 && supply.Unit == 7)
				{
					supply.StatusRemain = -3;
					supply.Level = -3;
				}
				else if (supply.StatusRemain <= 0)
					supply.StatusRemain = supply.Level;
			}
			#endregion
			// This remap runs after parsing, so the capacity and status steps above still saw the
			// original type.
			foreach (Supply sp in this._printerDevice.SuppliesList)
			{
				if (sp.Type == SupplyType.RemainingWasteTonerReceptacle) // Para não contar essa como TonerContainer, truque para não mudar todos os mapeamentos deste modelo sem "querer".
				{
					sp.Type = SupplyType.Other;
				}
			}
		}
		public override void LoadCountersList()
        {
            // Counters come entirely from XeroxVersaLinkEngine working on the same device object.
            XeroxVersaLinkEngine engine = new XeroxVersaLinkEngine(this._printerDevice);
            engine.LoadCountersList();
        }
        public override string GetFirmwareVersion()
        {
            // Expects at least one comma in the reply. It takes the second comma-separated field
            // and turns its spaces into colons: 'Model X, Ver 1.2' gives 'Ver:1.2'.
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", this._printerDevice).ToString().Split(',')[1].Trim().Replace(" ", ":");
        }
        /// <summary>
        /// Colors are checked in a fixed order and the first match wins, so a name with both
        /// 'black' and 'cyan' gives Black. Substring matching means 'red' also matches inside
        /// longer words, and no match gives 'NoApply'.
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
                return "Black";
            else if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano"))
                return "Cyan";
            else if (lexColorValue.ToLower().IndexOf("magenta") > -1)
                return "Magenta";
            else if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo"))
                return "Yellow";
            else if (lexColorValue.ToLower().IndexOf("white") > -1)
                return "White";
            else if (lexColorValue.ToLower().IndexOf("red") > -1)
                return "Red";
            else if (lexColorValue.ToLower().IndexOf("green") > -1)
                return "Green";
            else if (lexColorValue.ToLower().IndexOf("blue") > -1)
                return "Blue";
            else
                return "NoApply";
        }

    }
}
