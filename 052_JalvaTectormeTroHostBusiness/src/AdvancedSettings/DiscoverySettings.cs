/*
 * Keeps printer-discovery options as text entries in ParametersDB, one key per property. A getter
 * that finds its key missing inserts the default it returns, so after the first read the key
 * exists and setters take the Update branch. Numbers and flags are written with ToString and read
 * with Convert. Stored text that is not a number, or not "True"/"False", makes the getter throw
 * rather than fall back to the default. The allowed-manufacturers list is kept as a JSON array.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
	/// <summary>
	/// Unlike the other settings classes shown, this one does not derive from Settings; all its
	/// members are static.
	/// </summary>
	public class DiscoverySettings
	{
		public static int ResponseTime
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("ResponseTimeDiscoveryPrinters");

				if (p == null)
				{
					// The default is stored before it is returned, so the database value and the
					// returned value agree from the first read onward.
					pdb.Insert("ResponseTimeDiscoveryPrinters", "150");

					return 150;
				}
				else
				{
					// Convert.ToInt32 parses with the current culture. It throws FormatException
					// on non-numeric text and OverflowException past the int range.
					return Convert.ToInt32(p);
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("ResponseTimeDiscoveryPrinters") == null)
				{
					pdb.Insert("ResponseTimeDiscoveryPrinters", value.ToString());
				}
				else
				{
					pdb.Update("ResponseTimeDiscoveryPrinters", value.ToString());
				}
			}
		}

		public static bool UnicastSearchEnabled
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("UnicastSearchEnabled");

				if (p == null)
				{
					pdb.Insert("UnicastSearchEnabled", "False");

					return false;
				}
				else
				{
					// Convert.ToBoolean accepts "True" or "False" in any letter case, which
					// matches what bool.ToString writes.
					return Convert.ToBoolean(p);
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("UnicastSearchEnabled") == null)
				{
					pdb.Insert("UnicastSearchEnabled", value.ToString());
				}
				else
				{
					pdb.Update("UnicastSearchEnabled", value.ToString());
				}
			}
		}

		public static bool BroadcastSearchEnabled
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("BroadcastSearchEnabled");

				if (p == null)
				{
					pdb.Insert("BroadcastSearchEnabled", "False");

					return false;
				}
				else
				{
					return Convert.ToBoolean(p);
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("BroadcastSearchEnabled") == null)
				{
					pdb.Insert("BroadcastSearchEnabled", value.ToString());
				}
				else
				{
					pdb.Update("BroadcastSearchEnabled", value.ToString());
				}
			}
		}

		public static int PrintersDiscoveryConcurrency
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("PrintersDiscoveryConcurrency");

				if (p == null)
				{
					// The default is 150, the same number as the ResponseTime default, but kept
					// under its own key.
					pdb.Insert("PrintersDiscoveryConcurrency", "150");

					return 150;
				}
				else
				{
					return Convert.ToInt32(p);
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("PrintersDiscoveryConcurrency") == null)
				{
					pdb.Insert("PrintersDiscoveryConcurrency", value.ToString());
				}
				else
				{
					pdb.Update("PrintersDiscoveryConcurrency", value.ToString());
				}
			}
		}

		public static bool DiscoveryManufacturerRestrictionEnabled
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("DiscoveryManufacturerRestrictionEnabled");

				if (p == null)
				{
					pdb.Insert("DiscoveryManufacturerRestrictionEnabled", "False");

					return false;
				}
				else
				{
					return Convert.ToBoolean(p);
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("DiscoveryManufacturerRestrictionEnabled") == null)
				{
					pdb.Insert("DiscoveryManufacturerRestrictionEnabled", value.ToString());
				}
				else
				{
					pdb.Update("DiscoveryManufacturerRestrictionEnabled", value.ToString());
				}
			}
		}

		public static List<string> DiscoveryAllowedManufacturers
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("DiscoveryAllowedManufacturers");

				if (p == null)
				{
					// The empty default list is stored as the JSON text "[]".
					pdb.Insert("DiscoveryAllowedManufacturers", JsonConvert.SerializeObject(new List<string>()));

					return new List<string>();
				}
				else
				{
					// Deserializing the JSON text null gives null. A null list written by the
					// setter therefore reads back as null, not as an empty list.
					return JsonConvert.DeserializeObject<List<string>>(p);
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("DiscoveryAllowedManufacturers") == null)
				{
					// The whole list is serialized, replacing the earlier contents; order and
					// duplicates are kept as given.
					pdb.Insert("DiscoveryAllowedManufacturers", JsonConvert.SerializeObject(value));
				}
				else
				{
					pdb.Update("DiscoveryAllowedManufacturers", JsonConvert.SerializeObject(value));
				}
			}
		}

		public static bool AddPrintersByConsolidation
		{
			get
			{
				var pdb = new ParametersDB();
				string p = pdb.Retrieve("AddPrintersByConsolidation");

				if (p == null)
				{
					pdb.Insert("AddPrintersByConsolidation", "False");

					return false;
				}
				else
				{
					return Convert.ToBoolean(p);
				}
			}

			set
			{
				var pdb = new ParametersDB();

				if (pdb.Retrieve("AddPrintersByConsolidation") == null)
				{
					pdb.Insert("AddPrintersByConsolidation", value.ToString());
				}
				else
				{
					pdb.Update("AddPrintersByConsolidation", value.ToString());
				}
			}
		}
	}
}
