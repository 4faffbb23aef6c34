/*
 * Fills in the monitored state of one multifunction colour laser device over SNMP. It sets fixed
 * capability flags, builds a firmware string, classifies and extends the supplies list, and
 * replaces several page counters with model-specific readings. LoadSuppliesList and
 * LoadCountersList each run the base implementation first and then change the lists it filled on
 * the shared device object. All reads and writes go through the device stored by the constructor.
 * GetA4UnitsCounter adds A4 counters and also decides, through its 0 or 1 result, whether
 * LoadCountersList adds its own fallback A4 counter.
 */
using System;
using System.Linq;
using System.Collections . Generic;

using System . Text . RegularExpressions;
using JalvaTec . tormeTro . Host . Business;
using JalvaTec . tormeTro . Host . Business . Counters;
using JalvaTec . tormeTro . Host . Business . Supplies;
using JalvaTec . tormeTro . Host . PrintersMonitor . Business;
using System . Globalization;

namespace JalvaTec . tormeTro . Host . PrintersMonitor . Business . DeviceStatistics . Manufacturers . HPModels
  {

  /// <summary>
  /// Model-specific statistics that override the generic base readings wherever this device reports
  /// data under its own OIDs.
  /// </summary>
  internal class HPColorLaserJetMFPE87640: HPStatistics  {
    PrinterDevice printerDevice;
    #region Methods

    /// <summary>
    /// Stores the device in the `_printerDevice` member that every other method here reads and
    /// writes, so it must be set before any of them runs.
    /// </summary>
    public HPColorLaserJetMFPE87640( PrinterDevice printerDevice ) {
      _printerDevice = printerDevice;
      }

    /// <summary>
    /// This and the other GetIs methods set their capability flag to true without asking the
    /// device, so the flags hold even when SNMP is unreachable.
    /// </summary>
    public  override  void GetIsCopier () {
        _printerDevice . IsCopier = true;
 
      }

      public  override  void GetIsFax () {
        _printerDevice . IsFax = true;
 
      }

      public  override  void GetIsColor () {
        _printerDevice . IsColor = true;
 
      }

      public  override  void GetIsDuplex () {
        _printerDevice . IsDuplex = true;
 
      }


     public  override  void GetIsScan () {
        _printerDevice . IsScan = true;
 
      }


      public  override String GetFirmwareVersion () {
			try {

				// Reads two OIDs, passes each through hexToString, drops the first two characters
				// of each result and joins them with "¬". For example, hexToString results "xxA"
				// and "xxB" give "A¬B".
				return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
			}
			catch {
				// Any exception from either read or from Remove, such as a decoded string shorter
				// than two characters, gives an empty version instead of failing the poll.
				return String.Empty;
			}
		}

		public override void  LoadSuppliesList () {
			// The base call fills SuppliesList first, and the loop below only relabels the entries
			// it left there.
			base . LoadSuppliesList();

			Supply supply;
		
			// The checks are separate ifs, not else-ifs, so one description can match several
			// blocks and a later block overwrites what an earlier one set. Each check lower-cases
			// the description, so the keywords are matched without regard to case.
			foreach (Supply item in _printerDevice.SuppliesList) 
			{
				// Keywords cover several languages. A description such as "black drum" matches
				// here and sets the colorant, and it also matches the drum block further down.
				if (item.Description.ToLower().Contains("noir" ) ||  item.Description.ToLower().Contains("black" ) ||  item.Description.ToLower().Contains("negro" ) ||  item.Description.ToLower().Contains("zwarte" ) || 
					item.Description.ToLower().Contains("czarny" ) ||  item.Description.ToLower().Contains("negre" ) ||  item.Description.ToLower().Contains("nero" ) ||  item.Description.ToLower().Contains("dubh" ) ||  item.Description.ToLower().Contains("preto" ) ) 
				{
					item.ColorantValue = "Black";
				}
				if (item.Description.ToLower().Contains("cyan" ) ||  item.Description.ToLower().Contains("cyaan" ) ||  item.Description.ToLower().Contains("cian" ) ||  item.Description.ToLower().Contains("cyjan" ) ) 
				{
					item.ColorantValue = "Cyan";
				}
				if (item.Description.ToLower().Contains("magenta" ) ) 
				{
					item.ColorantValue = "Magenta";
				}
				if (item.Description.ToLower().Contains("jaune" ) ||  item.Description.ToLower().Contains("amarillo" ) ||  item.Description.ToLower().Contains("gele" ) ||  item.Description.ToLower().Contains("groc" ) || 
					item.Description.ToLower().Contains("giallo" ) ||  item.Description.ToLower().Contains("buí" ) ||  item.Description.ToLower().Contains("yellow" ) ) 
				{
					item.ColorantValue = "Yellow";
				}
				// "cinta de transferencia" is in both this list and the transfer-roll list, so
				// such a supply ends as TransferRoller, because that block runs later.
				if (item.Description.ToLower().Contains("courroie de transfert" ) ||  item.Description.ToLower().Contains("transfer belt" ) ||  item.Description.ToLower().Contains("correia transf" ) ||  item.Description.ToLower().Contains("cinta de transferencia" ) || 
					item.Description.ToLower().Contains("overdrachtband" ) ||  item.Description.ToLower().Contains("pasek transferu" ) ||  item.Description.ToLower().Contains("cinturó de transferència" ) ||  item.Description.ToLower().Contains("cinghia di trasferimento" ) ||  item.Description.ToLower().Contains("crios aistrithe" ) ) 
				{
					item.Type = SupplyType.TransferUnit;
					item.PartNumber = GetPartNumberOnSupply( item.Description );
				}
				if (item.Description.ToLower().Contains("rouleau d'entra" ) ||  item.Description.ToLower().Contains("pickup roller" ) ||  item.Description.ToLower().Contains("rolo de entrada" ) ||  item.Description.ToLower().Contains("invoerrol" ) || 
					item.Description.ToLower().Contains("corró d’entrada" ) ||  item.Description.ToLower().Contains("rullo di ingresso" ) ||  item.Description.ToLower().Contains("sorcóir ionchuir" ) ) 
				{
					item.Type = SupplyType.pickupRoller;
					item.PartNumber = GetPartNumberOnSupply( item.Description );
				}
				// Fuser kits only get their type, and their part number stays whatever the base
				// left.
				if (item.Description.ToLower().Contains("kit de fusion" ) ||  item.Description.ToLower().Contains("fusion kit" ) ||  item.Description.ToLower().Contains("kit do fusor" ) ||  item.Description.ToLower().Contains("fusiekit" ) || 
					item.Description.ToLower().Contains("kit de fusio" ) ||  item.Description.ToLower().Contains("kit de fusio" ) ||  item.Description.ToLower().Contains("kit di fusione" ) ||  item.Description.ToLower().Contains("trealamh comhleá" ) ) 
				{
					item.Type = SupplyType.FuserUnit;
				}
				// Separation rollers are filed under the same pickupRoller type as pickup rollers.
				if (item.Description.ToLower().Contains("paration baa" ) ||  item.Description.ToLower().Contains("rolo separador" ) ||  item.Description.ToLower().Contains("rodillo separador" ) ||  item.Description.ToLower().Contains("scheidingsrol" ) || 
					item.Description.ToLower().Contains("rotlle separador" ) ||  item.Description.ToLower().Contains("rullo separatore" ) ||  item.Description.ToLower().Contains("rolla deighilteora" ) ) 
				{
					item.Type = SupplyType.pickupRoller;
					item.PartNumber = GetPartNumberOnSupply( item.Description );
				}
				if (item.Description.ToLower().Contains("kit du rouleau du bac" ) ||  item.Description.ToLower().Contains("tray roll kit" ) ||  item.Description.ToLower().Contains("kit de rolos de bandeja" ) ||  item.Description.ToLower().Contains("kit de rodillo de bandeja" ) || 
					item.Description.ToLower().Contains("dienblad rolkit" ) ||  item.Description.ToLower().Contains("kit de rotllos de safata" ) ||  item.Description.ToLower().Contains("kit rotolo vassoio" ) ||  item.Description.ToLower().Contains("trealamh rolla tráidire" ) ) 
				{
					// Tray roll kits get the pickupRoller type but no part number taken from the
					// description.
					item.Type = SupplyType.pickupRoller;
				}
				if (item.Description.ToLower().Contains("ration de toner" ) ||  item.Description.ToLower().Contains("toner collection unit" ) ||  item.Description.ToLower().Contains("unidade de coleta de toner" ) ||  item.Description.ToLower().Contains("unidad de recogida de tóner" ) || 
					item.Description.ToLower().Contains("tonerafvaleenheid" ) ||  item.Description.ToLower().Contains("unitat de recollida de tòner" ) ||  item.Description.ToLower().Contains("unità di raccolta del toner" ) ||  item.Description.ToLower().Contains("aonad bailiúcháin tonóra" ) ) 
				{
					item.Type = SupplyType.WasteContainer;
					item.PartNumber = GetPartNumberOnSupply( item.Description );
				}
				if (item.Description.ToLower().Contains("rouleaux de transfert" ) ||  item.Description.ToLower().Contains("transfer roll" ) ||  item.Description.ToLower().Contains("rolo de transferência" ) ||  item.Description.ToLower().Contains("cinta de transferencia" ) || 
					item.Description.ToLower().Contains("overdrachtbroodje" ) ||  item.Description.ToLower().Contains("rotllo de transferència" ) ||  item.Description.ToLower().Contains("rullo di trasferimento" ) ||  item.Description.ToLower().Contains("rolla aistrithe" ) ) 
				{
					item.Type = SupplyType.TransferRoller;
					item.PartNumber = GetPartNumberOnSupply( item.Description );
				}
				if (item.Description.ToLower().Contains("agrafeuse" ) ||  item.Description.ToLower().Contains("stapler" ) ||  item.Description.ToLower().Contains("agrafador" ) ||  item.Description.ToLower().Contains("engrapadora" ) || 
					item.Description.ToLower().Contains("nietmachine" ) ||  item.Description.ToLower().Contains("grapadora" ) ||  item.Description.ToLower().Contains("cucitrice" ) ||  item.Description.ToLower().Contains("stáplóir" ) ) 
				{
					// Staplers keep their type, and their MaxCapacity is set to -2, the same value
					// given to the extra supplies added below.
					item.MaxCapacity =  - 2;
					item.PartNumber = GetPartNumberOnSupply( item.Description );
				}
				if (item.Description.ToLower().Contains("nettoyage transfert" ) ||  item.Description.ToLower().Contains("limpeza de transferência" ) ||  item.Description.ToLower().Contains("transfer cleaning" ) ||  item.Description.ToLower().Contains("transferencia de limpieza" ) || 
					item.Description.ToLower().Contains("transfer schoonmaken" ) ||  item.Description.ToLower().Contains("neteja de transferència" ) ||  item.Description.ToLower().Contains("trasferimento di pulizia" ) ||  item.Description.ToLower().Contains("glanadh aistrithe" ) ) 
				{
					item.PartNumber = GetPartNumberOnSupply( item.Description );
					item.Type = SupplyType.cleaningMedia;
				}
				// Drum matches only take the part number and leave the type as it was.
				if (item.Description.ToLower().Contains("tambour noir" ) ||  item.Description.ToLower().Contains("tambor preto" ) ||  item.Description.ToLower().Contains("tambor negro" ) ||  item.Description.ToLower().Contains("black drum" ) || 
					item.Description.ToLower().Contains("zwarte trommel" ) ||  item.Description.ToLower().Contains("tambor negre" ) ||  item.Description.ToLower().Contains("tamburo nero" ) ||  item.Description.ToLower().Contains("druma dubh" ) ) 
				{
					item.PartNumber = GetPartNumberOnSupply( item.Description );
				}
				// This reads a type set by the base or by an earlier block in this pass, so it
				// must stay after all the keyword blocks.
				if (item.Type == SupplyType.ImageUnit || item.Type == SupplyType.PhotoConductor) {
						item.PartNumber = GetPartNumberOnSupply( item.Description );
				}
 
			}

			#region Other Supplies
			//Other Supplies
			supply = new Supply();
			// In the standard Printer MIB, column .6 of the marker supplies table is the
			// description and column .9 is the level. Indexes 23 to 27 are read as five extra
			// entries that the keyword loop never saw.
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23",_printerDevice).ToString();
			// No try block guards these reads, so an exception here ends LoadSuppliesList with
			// only some of the extra entries added.
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.23", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = -3;
			// Only this first extra entry gets a part number parsed from its description. The
			// other four keep the default.
			supply.PartNumber = GetPartNumberOnSupply( supply.Description );
			supply.Type = SupplyType.pickupRoller;
			_printerDevice.SuppliesList . Add(supply);

			supply = new Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24",_printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.24", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = -3;
			supply.Type = SupplyType.pickupRoller;
			_printerDevice.SuppliesList . Add(supply);

			supply = new Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25",_printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.25", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = -3;
			supply.Type = SupplyType.pickupRoller;
			_printerDevice.SuppliesList . Add(supply);

			supply = new Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.26",_printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.26", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = -3;
			supply.Type = SupplyType.pickupRoller;
			_printerDevice.SuppliesList . Add(supply);

			supply = new Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.27",_printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.27", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = -3;
			supply.Type = SupplyType.pickupRoller;
			_printerDevice.SuppliesList . Add(supply);
			#endregion Other Supplies
		}
		
		public override void LoadCountersList () {
				// The base call builds the generic counters, and the types removed below are then
				// rebuilt from this model's own OIDs.
				base . LoadCountersList();

				Host.Business.Counters.Counter counter;
			
				#region Remove Counters
				//Remove unused counters 
				List<Host.Business.Counters.Counter> countersList = _printerDevice.CountersList.ToList();
				// The loop runs over a copy from ToList, so removing from CountersList does not
				// disturb the enumeration.
				foreach (Host.Business.Counters.Counter counter_ in countersList) 
				{
					if (counter_.Type.Equals(Host.Business.Counters.CounterType.General) )
						_printerDevice.CountersList.Remove(counter_);
					if (counter_.Type.Equals(Host.Business.Counters.CounterType.a42) )
						_printerDevice.CountersList.Remove(counter_);

					if (counter_.Type.Equals(Host.Business.Counters.CounterType.duplexUnits) )
						_printerDevice.CountersList.Remove(counter_);

					if (counter_.Type.Equals(Host.Business.Counters.CounterType.Print) )
						_printerDevice.CountersList.Remove(counter_);

					if (counter_.Type.Equals(Host.Business.Counters.CounterType.sendFax) )
						_printerDevice.CountersList.Remove(counter_);

					if (counter_.Type.Equals(Host.Business.Counters.CounterType.sejalvaTec) )
						_printerDevice.CountersList.Remove(counter_);

					if (counter_.Type.Equals(Host.Business.Counters.CounterType.Duplex) )
					{
						_printerDevice.CountersList.Remove(counter_);
						// The break stops the scan at the first Duplex counter, so a counter of
						// the types above that comes later in the list stays.
						break;
					}

				}
				#endregion Remove Counters

				// These helpers work on the same device, so they run after the removals and before
				// the rebuilt counters are added.
				HPDuplexEngine hpDuplexEngine = new HPDuplexEngine( _printerDevice );
				hpDuplexEngine. LoadCountersList();

				HPScan hpScan = new HPScan( _printerDevice );
				hpScan. LoadCountersList();

				#region Copy
				counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.Copy );
				counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
				counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
				// Copy total is mono plus colour, for example 300 + 120 = 420.
				counter . Total = counter . Mono +  counter . Color;
				Statistic.AddCounter( _printerDevice , counter );
				#endregion Copy

				#region General
				counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.General );
				// OIDGeneral is not declared in this class, so its value comes from the base.
				counter . Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
				Statistic.AddCounter( _printerDevice , counter );
				#endregion General

				#region Print
				counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.Print );
				counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.2.0", _printerDevice);
				// Print sums two OIDs per colour. For example, mono 100 + 20 = 120 and colour 50 +
				// 5 = 55 give a total of 175.
				counter . Mono = counter.Mono + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.258.0", _printerDevice);
				counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.2.0", _printerDevice);
				counter . Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.258.0", _printerDevice);
				counter . Total = counter . Mono +  counter . Color ;
				Statistic.AddCounter( _printerDevice , counter );

				#endregion Print
				
				#region PrintPrivate
				counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.printPrivate );	
				counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", _printerDevice);	
				counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.3.0", _printerDevice);	
				counter . Total = counter . Mono + counter . Color;
			
				Statistic.AddCounter( _printerDevice , counter );
				#endregion PrintPrivate

				#region ScanHome
				counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.scanHome );	
				counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.10.0", _printerDevice);	
				counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.10.0", _printerDevice);	
				counter . Total = counter . Mono + counter . Color;
				Statistic.AddCounter( _printerDevice , counter );
				#endregion Scan

				#region Duplex
				//Duplex sides counter
				counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.Duplex );
				counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.27.0", _printerDevice);
				counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.27.0", _printerDevice);
				counter.Total = counter.Mono + counter.Color;
				Statistic.AddCounter( _printerDevice , counter );
				#endregion Duplex

				#region Sejalvatec
				counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.sejalvaTec );
				counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.26.0", _printerDevice);
				// The same two-OID sum as Print, here using sub-indexes 26 and 282.
				counter . Mono = counter.Mono + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.282.0", _printerDevice);
				counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.26.0", _printerDevice);
				counter . Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.282.0", _printerDevice);
				counter.Total = counter.Mono + counter.Color;
				Statistic.AddCounter( _printerDevice , counter );
				#endregion Sejalvatec

				#region Sendfax
				counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.sendFax );
				counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.25.0", _printerDevice);
				// The same pattern for send fax, with sub-indexes 25 and 281.
				counter . Mono = counter.Mono + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.281.0", _printerDevice);
				counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.25.0", _printerDevice);
				counter . Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.281.0", _printerDevice);
				counter.Total = counter.Mono + counter.Color;
				Statistic.AddCounter( _printerDevice , counter );
				#endregion Sendfax

				#region Uez
				counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.uez );
				// Uez reads one OID per colour, with no second term.
				counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.101.0", _printerDevice);
				counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.101.0", _printerDevice);
				counter.Total = counter.Mono + counter.Color;
				Statistic.AddCounter( _printerDevice , counter );
				#endregion Uez

				#region Print A4
				// GetA4UnitsCounter adds A4 counters itself and returns 0 on a zero reading or an
				// exception. Only then does the fallback below run.
				if (GetA4UnitsCounter() == 0) 
				{
					List<Host.Business.Counters.Counter> countersListA4 = _printerDevice.CountersList.ToList();
					foreach (Host.Business.Counters.Counter counter_A4 in countersListA4) 
					{
						if (counter_A4.Type.Equals(Host.Business.Counters.CounterType.a4Print) )
						{
							_printerDevice.CountersList.Remove(counter_A4);
							// Each branch breaks after one removal, so only the first A4-type
							// counter met is removed. GetA4UnitsCounter may have added more than
							// one before it returned 0.
							break;
						}
						if (counter_A4.Type.Equals(Host.Business.Counters.CounterType.a4PrintDuplex) )
						{
							_printerDevice.CountersList.Remove(counter_A4);
							break;
						}
						if (counter_A4.Type.Equals(Host.Business.Counters.CounterType.a4PrintPrivate) )
						{
							_printerDevice.CountersList.Remove(counter_A4);
							break;
						}
						if (counter_A4.Type.Equals(Host.Business.Counters.CounterType.a4Copy) )
						{
							_printerDevice.CountersList.Remove(counter_A4);
							break;
						}
					}
					counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.a4Print );
					// The fallback reads the same 47 OIDs that GetA4UnitsCounter reads as
					// integers, but here as raw bytes that hold a float.
					counter . Mono = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.47.1.0");
					counter . Color = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.47.2.0");
					counter.Total = counter.Mono + counter.Color;
					Statistic.AddCounter( _printerDevice , counter );
				}
				#endregion

			}

		/// <summary>
		/// Function to return the PartNumber value on Supply.Description
		/// </summary>
		private  string GetPartNumberOnSupply (String description) {
			// The test is case-insensitive, but IndexOf("HP") is case-sensitive. With only a
			// lowercase "hp", IndexOf gives -1 and Substring(1) returns the description minus its
			// first character.
			if (description . ToLower() . Contains("hp")) {
				// The part number is everything after the first "HP", trimmed. For example, "Kit
				// HP ABC123" gives "ABC123".
				return description.Substring(description.IndexOf("HP") + 2) . Trim();
			}
			// Descriptions without "hp" give an empty part number, not null.
			return String . Empty;
		}	

		private int GetValueFromByteArray (string oid) {
			int result = 0;
			// A null response leaves the result at 0.
			byte[] hex = (byte[])SnmpHelper.GetResponseArray(oid, _printerDevice);
			if (hex != null) {
				// The device sends the bytes most significant first, and reversing puts them in
				// the order BitConverter reads on a little-endian machine. For example, 42 C8 00
				// 00 becomes 00 00 C8 42, which is 100.0f.
				Array.Reverse(hex, 0, hex.Length);
				// Only the first four bytes after the reversal are read. The float is converted to
				// an int by rounding to the nearest value, with halves going to the even value. A
				// float holds whole numbers exactly only up to 16,777,216.
				result = Convert.ToInt32(BitConverter.ToSingle(hex, 0), CultureInfo.InvariantCulture);
			}
			return result;
			}

			/// <summary>
			/// Reads four A4 counter types in order, each in its own try block. It returns 0 at the
			/// first exception or zero reading and 1 only when all four blocks finish. Counters
			/// added before an early return stay in the list.
			/// </summary>
			public int GetA4UnitsCounter () {

				int mono = 0;
				int color = 0;
				try 
				{
					Host.Business.Counters.Counter counter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.a4Copy);
					counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.1.0", _printerDevice);
					mono = mono + counter.Mono;
					counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.2.1.0", _printerDevice);
					color = color + counter.Color;
					// The A4 copy counter is added only when both mono and colour are non-zero. A
					// zero in either returns 0 before it is added.
					if (counter . Mono == 0) 
					{
						return 0;
					} 	
					if (counter .Color == 0) 
					{
						return 0;
					} 	
					counter . Total = counter . Mono +  counter . Color;
					Statistic.AddCounter( _printerDevice , counter );
				}
				catch(Exception) 
				{
					return 0;
				}

				try 
				{
					Host.Business.Counters.Counter counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.a4PrintDuplex);
					counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.2.0", _printerDevice);	
					mono = mono + counter.Mono;
					counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.2.2.0", _printerDevice);	
					color = color + counter.Color;	
					counter . Total = counter . Mono +  counter . Color;	
					// Unlike A4 copy, this counter is added before the zero checks, so it stays in
					// the list even when 0 is returned.
					Statistic.AddCounter( _printerDevice , counter );
					if (counter . Mono == 0) 
					{
						return 0;
					} 	
					if (counter . Color == 0) 
					{
						return 0;
					}	
					counter . Total = counter . Mono +  counter . Color;
					// Added above already, before the checks: a second add would list it twice.
					// Statistic.AddCounter( _printerDevice , counter );
				}
				catch(Exception) 
				{
					return 0;
				}

				try 
				{
					Host.Business.Counters.Counter counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.a4PrintPrivate );
					counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.3.0", _printerDevice);	
					// Only the mono OID is read for this type, and Total is set to Mono before the
					// first add.
					counter.Total = counter.Mono;
					mono = mono + counter.Mono;
					Statistic.AddCounter( _printerDevice , counter );
					if (counter . Mono == 0) 
					{
						return 0;
					} 	
					if (counter . Color == 0) 
					{
						return 0;
					}		
					counter . Total = counter . Mono +  counter . Color;	
					Statistic.AddCounter( _printerDevice , counter );
				}
				catch(Exception) 
				{
					return 0;
				}

				try 
				{
					Host.Business.Counters.Counter counter = new Host.Business.Counters.Counter( Host.Business.Counters.CounterType.a4Print);
					// Reads the 47 OIDs as plain integers. LoadCountersList reads the same OIDs
					// through GetValueFromByteArray only when this method returns 0.
					counter . Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.47.1.0", _printerDevice);	
					counter . Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.47.2.0", _printerDevice);	
					counter . Total = counter . Mono +  counter . Color;	
					Statistic.AddCounter( _printerDevice , counter );
				}
				catch(Exception) 
				{
					return 0;
				}
				// Reaching this point means all four blocks finished without an early return, so
				// LoadCountersList skips its fallback.
				return 1;
			}		
		#endregion Methods
		}
}
