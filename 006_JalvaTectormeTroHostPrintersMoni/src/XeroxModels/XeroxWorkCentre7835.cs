/*
 * Adjusts the base statistics for one device model: it edits the counters after the base load, and
 * it walks supplies over SNMP column by column, cleans them up and gives them capacities. Supply
 * loading runs in three passes over shared device state. The first pass is the SNMP walk, which
 * builds each supply and hands it to Statistic.AddSupply. The second pass goes over the device's
 * SuppliesList, splits part and serial numbers out of the description text, and sets capacity and
 * remaining status. The last pass rewrites toner capacity, and GetColorantValue turns colorant
 * text into a fixed colour name during the walk.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	/// <summary>
	/// Only the counter and supply loads are overridden here; every other member comes from
	/// XeroxStatistics.
	/// </summary>
	internal class XeroxWorkCentre7835 : XeroxStatistics
	{
		/// <summary>
		/// The device is kept in the inherited field that both load methods read and change.
		/// </summary>
		public XeroxWorkCentre7835(PrinterDevice printerDevice)
		{
			this._printerDevice = printerDevice;
		}
		public override void LoadCountersList()
		{
			// The base load fills the device's CountersList first, and the two loops below then
			// edit that list, so they must run after it.
			base.LoadCountersList();
			foreach (Counter current in this._printerDevice.CountersList)
			{
				// Only the first counter of this type is zeroed, because the break ends the search
				// there.
				if (current.Type == CounterType.EsfImageSize)
				{
					current.Mono = (current.Color = 0);
					break;
				}
			}
			foreach (Counter current2 in this._printerDevice.CountersList)
			{
				if (current2.Type == CounterType.Fax)
				{
					// Removes only the first fax counter; breaking right after Remove stops the
					// foreach from moving on over the changed list.
					this._printerDevice.CountersList.Remove(current2);
					break;
				}
			}
		}
		public override void LoadSuppliesList()
		{
			// Each walk step asks for the OID after descriptionOid, which comes back through ref
			// as the OID that answered. The other column prefixes end with a dot so that the
			// supply index can be appended.
			string descriptionOid = ".1.3.6.1.2.1.43.11.1.1.6.1";
			string maxCapacityOid = ".1.3.6.1.2.1.43.11.1.1.8.1.";
			string levelOid = ".1.3.6.1.2.1.43.11.1.1.9.1.";
			string typeOid = ".1.3.6.1.2.1.43.11.1.1.5.1.";
			string unitOid = ".1.3.6.1.2.1.43.11.1.1.7.1.";
			string colorantValueOid = ".1.3.6.1.2.1.43.12.1.1.4.1.";
			string colorantIndexOid = ".1.3.6.1.2.1.43.11.1.1.3.1.";
			// The loop ends when the walk leaves the description column, when any SNMP read inside
			// the outer try throws, or when a description is empty.
			while (true)
			{
				Supply supply = new Supply();
				try
				{
					supply.Description = SnmpHelper.GetNextResponse(ref descriptionOid, this._printerDevice).ToString();
					if (!descriptionOid.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
					{
						break;
					}
					if (supply.Description != null)
					{
						// Replaces certain characters in the device text with accented letters
						// before the description is used.
						supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
						// The supply index is the last OID segment, so a returned OID ending in
						// .6.1.3 gives 3, and that index selects the same row in each of the other
						// columns.
						int supplyIndex = Convert.ToInt32(descriptionOid.Substring(descriptionOid.LastIndexOf(".") + 1));
						supply.ClientControlID = supplyIndex.ToString();
						supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(typeOid + supplyIndex.ToString(), this._printerDevice);
						supply.ColorantIndex = SnmpHelper.GetResponseInt32(colorantIndexOid + supplyIndex.ToString(), this._printerDevice);
						// The colorant table is read by the supply's colorant index, not by the
						// supply index.
						supply.ColorantValue = this.GetColorantValue(SnmpHelper.GetResponse(colorantValueOid + supply.ColorantIndex.ToString(), this._printerDevice).ToString());
						supply.Level = SnmpHelper.GetResponseInt32(levelOid + supplyIndex.ToString(), this._printerDevice);
						supply.Unit = SnmpHelper.GetResponseInt32(unitOid + supplyIndex.ToString(), this._printerDevice);
						supply.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacityOid + supplyIndex.ToString(), this._printerDevice);
						try
						{
							// A negative level other than -3 is replaced by one device-wide value
							// read from another OID, and that value also becomes StatusRemain.
							if (supply.Level < 0 && supply.Level != -3)
							{
								supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", this._printerDevice);
								supply.StatusRemain = supply.Level;
							}
							// These checks run after that fallback, so a replaced level is tested
							// too; a level above 100 with no positive capacity becomes -3.
							if (supply.Level > 100 && supply.MaxCapacity <= 0)
							{
								supply.Level = -3;
								supply.StatusRemain = -3;
							}
							// Turns a raw amount into a percentage: Level 4500 and MaxCapacity
							// 9000 give StatusRemain 50. MaxCapacity then becomes -2 while Level
							// keeps the raw amount.
							if (supply.Level > 100 && supply.MaxCapacity > 100)
							{
								supply.StatusRemain = Convert.ToInt32((double)supply.Level / (double)supply.MaxCapacity * 100.0);
								supply.MaxCapacity = -2;
							}
							if (supply.Unit == 19)
							{
								supply.MaxCapacity = -2;
							}
						}
						catch
						{
							// A failure in these adjustments marks the level -999, but the supply
							// is still added below.
							supply.Level = -999;
						}
					}
				}
				catch
				{
					break;
				}
				if (supply.Description.Length == 0)
				{
					break;
				}
				Statistic.AddSupply(this._printerDevice, supply);
			}
			// The second pass checks description markers in a fixed order, and the first marker
			// found decides how the part or serial number is split out.
			foreach (Supply current in this._printerDevice.SuppliesList)
			{
				try
				{
					if (current.Description.ToLower().IndexOf("p/n") > -1)
					{
						// Example: "Toner Cartridge, P/N 106R01219" has no "(", so the text after
						// the last space becomes the part number and the description becomes
						// "Toner Cartridge (106R01219)".
						int partStart = current.Description.LastIndexOf(" ");
						int partLength = current.Description.Length;
						if (current.Description.IndexOf("(") == -1)
						{
							partLength = current.Description.Length - partStart;
							string partNumber = current.Description.Substring(partStart, partLength).Trim();
							current.PartNumber = partNumber;
							// Everything from the first comma on is dropped. A description with no
							// comma throws here, and the catch then clears PartNumber.
							current.Description = current.Description.Substring(0, current.Description.IndexOf(",")) + " (" + current.PartNumber + ")";
						}
						else
						{
							if (current.Description.ToLower().IndexOf("110 v") > -1)
							{
								// With the "110 v" marker, the part number starts 14 characters
								// before the last space and ends at the last "(".
								partStart -= 14;
								partLength = current.Description.LastIndexOf("(");
								current.PartNumber = current.Description.Substring(partStart, partLength - partStart).Trim();
								current.Description = current.Description.Substring(0, current.Description.IndexOf(",")) + " (" + current.PartNumber + ")";
								// This continue moves on to the next supply, as the matching
								// branch below does.
								continue;
							}
							partLength = current.Description.IndexOf("(") - partStart;
						}
						// The branch without "(" has already set PartNumber above, so this block
						// normally handles the "(" case, where the part lies between the last
						// space and the first "(".
						if (current.PartNumber.Length == 0)
						{
							string partNumber2 = current.Description.Substring(partStart, partLength).Trim();
							current.PartNumber = partNumber2;
							current.Description = current.Description.Substring(0, current.Description.IndexOf(",")) + " (" + current.PartNumber + ")";
							// Unless one of the listed part numbers appears, a description that
							// contains the marker phrase is cut to the text after it, skipping one
							// more character. The marker is 13 characters long, so a marker at
							// index 0 leaves the text from index 14 on.
							if (current.Description.ToLower().IndexOf("108r00723") == -1 && current.Description.ToLower().IndexOf("108r00724") == -1 && current.Description.ToLower().IndexOf("108r00725") == -1 && current.Description.ToLower().IndexOf("108r00727") == -1 && current.Description.ToLower().IndexOf("108r00676") == -1 && current.Description.ToLower().IndexOf("109r00754") == -1 && current.Description.ToLower().IndexOf("genuine xerox") > -1)
							{
								partStart = current.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
								partLength = current.Description.Length - partStart;
								current.Description = current.Description.Substring(partStart, partLength).Trim();
							}
						}
					}
					else
					{
						// A bare "sn" is tested first and matches anywhere in the text. The serial
						// number is what follows it, and semicolons in the kept description become
						// spaces.
						if (current.Description.ToLower().IndexOf("sn") > -1)
						{
							int startIndex = current.Description.ToLower().IndexOf("sn");
							current.SerialNumber = current.Description.Substring(startIndex + 2);
							current.Description = current.Description.Substring(0, startIndex);
							current.Description = current.Description.Replace(";", " ");
						}
						else
						{
							// This marker is tested before plain "s/n", which it also contains;
							// the offset of 9 skips the 8-character marker and one character after
							// it.
							if (current.Description.ToLower().IndexOf("s/n:crum") > -1)
							{
								int startIndex2 = current.Description.ToLower().IndexOf("s/n:crum");
								current.SerialNumber = current.Description.Substring(startIndex2 + 9);
								current.Description = current.Description.Substring(0, startIndex2);
							}
							else
							{
								if (current.Description.ToLower().IndexOf("s/n") > -1)
								{
									int startIndex3 = current.Description.ToLower().IndexOf("s/n");
									// Here the serial number keeps the "s/n" marker itself.
									current.SerialNumber = current.Description.Substring(startIndex3);
									current.Description = current.Description.Substring(0, startIndex3);
								}
								else
								{
									// Splits the same way as the "p/n" case, except that in the
									// "(" case the part number is set but the description is left
									// unchanged.
									if (current.Description.ToLower().IndexOf(", pn") > -1)
									{
										int pnStart = current.Description.LastIndexOf(" ");
										int pnLength = current.Description.Length;
										if (current.Description.IndexOf("(") == -1)
										{
											pnLength = current.Description.Length - pnStart;
											string partNumber3 = current.Description.Substring(pnStart, pnLength).Trim();
											current.PartNumber = partNumber3;
											current.Description = current.Description.Substring(0, current.Description.IndexOf(",")) + " (" + current.PartNumber + ")";
										}
										else
										{
											if (current.Description.ToLower().IndexOf("110 v") > -1)
											{
												pnStart -= 14;
												pnLength = current.Description.LastIndexOf("(");
												current.PartNumber = current.Description.Substring(pnStart, pnLength - pnStart).Trim();
												current.Description = current.Description.Substring(0, current.Description.IndexOf(",")) + " (" + current.PartNumber + ")";
												continue;
											}
											pnLength = current.Description.IndexOf("(") - pnStart;
											current.PartNumber = current.Description.Substring(pnStart, pnLength).Trim();
										}
									}
									else
									{
										// The singular marker is used only when the plural is
										// absent. The part number is the last word, and it is
										// appended with no space before "(".
										if (current.Description.ToLower().IndexOf("reorder number") > -1 && current.Description.ToLower().IndexOf("reorder numbers") == -1)
										{
											current.PartNumber = current.Description.Substring(current.Description.LastIndexOf(" ")).Trim();
											current.Description = current.Description.Substring(0, current.Description.IndexOf(",")) + "(" + current.PartNumber + ")";
										}
										else
										{
											if (current.Description.ToLower().IndexOf("reorder numbers") > -1)
											{
												if (current.Description.ToLower().IndexOf("(standard capacity)") > -1)
												{
													// With this tag the part number is the text between
													// the last space and the last comma; otherwise it is
													// everything after the last comma.
													current.PartNumber = current.Description.Substring(current.Description.LastIndexOf(" "), current.Description.LastIndexOf(",") - current.Description.LastIndexOf(" ")).Trim().Replace(",", "");
												}
												else
												{
													current.PartNumber = current.Description.Substring(current.Description.LastIndexOf(",") + 1).Trim();
												}
												current.Description = current.Description.Substring(0, current.Description.IndexOf(",")) + "(" + current.PartNumber + ")";
											}
										}
									}
								}
							}
						}
					}
				}
				catch
				{
					current.PartNumber = "";
				}
				// Commas and semicolons left in the part number are stripped before it is used as
				// a lookup key.
				current.PartNumber = current.PartNumber.Replace(",", "").Replace(";", "");
				if (current.PartNumber.Length > 0)
				{
					// For the model string tested here, toner supplies skip the capacity table.
					// All other supplies look up their lowercased part number, and unknown numbers
					// keep their current MaxCapacity.
					if (!(this._printerDevice.Model.ToLower() == "workcentre 6400x") || current.Type != SupplyType.Toner)
					{
						string partNumberKey = current.PartNumber.ToLower();
						switch (partNumberKey)
						{
						case "108r00668":
						case "108r00669":
						case "108r00670":
						case "108r00671":
						{
							current.MaxCapacity = 3000;
							break;
						}
						case "108r00672":
						{
							current.MaxCapacity = 6000;
							break;
						}
						case "108r00688":
						{
							current.MaxCapacity = 1000;
							break;
						}
						case "108r00723":
						case "108r00724":
						case "108r00725":
						case "108r00727":
						{
							current.MaxCapacity = 3400;
							break;
						}
						case "113r00711":
						case "108r00796":
						case "108r00675":
						{
							current.MaxCapacity = 10000;
							break;
						}
						case "113r00712":
						{
							current.MaxCapacity = 19000;
							break;
						}
						case "108r00717":
						case "108r00718":
						{
							current.MaxCapacity = 200000;
							break;
						}
						case "006r01275":
						{
							current.MaxCapacity = 20000;
							break;
						}
						case "106r01294":
						{
							current.MaxCapacity = 35000;
							break;
						}
						case "108r00746":
						case "108r00747":
						case "108r00748":
						case "108r00749":
						case "106r01317":
						case "106r01318":
						case "106r01319":
						{
							current.MaxCapacity = 14000;
							break;
						}
						case "113r00736":
						case "108r00676":
						case "108r00774":
						case "108r00775":
						case "108r00776":
						case "108r00777":
						{
							current.MaxCapacity = 30000;
							break;
						}
						case "106r01218":
						case "106r01219":
						case "106r01220":
						case "106r01316":
						{
							current.MaxCapacity = 12000;
							break;
						}
						case "106r01221":
						{
							current.MaxCapacity = 18000;
							break;
						}
						case "115r00055":
						case "115r00056":
						{
							current.MaxCapacity = 100000;
							break;
						}
						case "115r00059":
						{
							current.MaxCapacity = 150000;
							break;
						}
						case "106r01368":
						{
							current.MaxCapacity = 22000;
							break;
						}
						case "108r00815":
						case "108r00816":
						{
							current.MaxCapacity = 120000;
							break;
						}
						case "604k62200":
						case "604k62210":
						{
							current.MaxCapacity = 600000;
							break;
						}
						}
					}
				}
				else
				{
					// Without a part number, only the model string tested here gets capacities,
					// chosen from words in the description; toner wins over drum when both appear.
					if (this._printerDevice.Model.ToLower().Contains("workcentre 5020"))
					{
						if (current.Description.ToLower().Contains("toner"))
						{
							current.MaxCapacity = 12000;
						}
						else
						{
							if (current.Description.ToLower().Contains("drum"))
							{
								current.MaxCapacity = 22000;
							}
						}
					}
				}
				// CalcStatusSupply runs only with a positive capacity and a unit other than 19.
				// Otherwise, a level above 100 with zero capacity and unit 7 becomes -3, and any
				// other supply without a positive StatusRemain takes its Level.
				if (current.Unit != 19 && current.MaxCapacity > 0)
				{
					current.CalcStatusSupply();
				}
				else
				{
					if (current.MaxCapacity == 0 && current.Level > 100 && current.Unit == 7)
					{
						current.StatusRemain = -3;
						current.Level = -3;
					}
					else
					{
						if (current.StatusRemain <= 0)
						{
							current.StatusRemain = current.Level;
						}
					}
				}
			}
			// This runs once every supply has its status, and sets every toner to -2.
			foreach (Supply otherSupply in this._printerDevice.SuppliesList)
			{
				// Because status was computed in the previous pass, capacities from the table
				// still affect toner status; only the stored capacity is overwritten here.
				if (otherSupply.Type == SupplyType.Toner)
				{
					otherSupply.MaxCapacity = -2;
				}
			}
		}
		/// <summary>
		/// Matches colorant text, ignoring case, against English, Spanish and Portuguese colour
		/// words. It returns the English name of the first match in the order below, or "NoApply";
		/// for example, "Preto" gives "Black".
		/// </summary>
		private string GetColorantValue(string lexColorValue)
		{
			if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
			{
				return "Black";
			}
			if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano"))
			{
				return "Cyan";
			}
			if (lexColorValue.ToLower().IndexOf("magenta") > -1)
			{
				return "Magenta";
			}
			if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo"))
			{
				return "Yellow";
			}
			if (lexColorValue.ToLower().IndexOf("white") > -1)
			{
				return "White";
			}
			// Because this is a substring match, any text containing "red" that passed the earlier
			// tests returns "Red".
			if (lexColorValue.ToLower().IndexOf("red") > -1)
			{
				return "Red";
			}
			if (lexColorValue.ToLower().IndexOf("green") > -1)
			{
				return "Green";
			}
			if (lexColorValue.ToLower().IndexOf("blue") > -1)
			{
				return "Blue";
			}
			return "NoApply";
		}
	}
}
