/*
 * Reads supply levels and page counters over SNMP for four printer models, each class overriding
 * the load methods of OkidataStatistics and pushing results through Statistic.AddSupply and
 * Statistic.AddCounter. Every class keeps the device given to its constructor in the inherited
 * _printerDevice field, and every SNMP read goes through SnmpHelper against that device. Two
 * supply loaders first call the base loader and then adjust or trim the supplies it left in
 * _printerDevice.SuppliesList. The other two build the list themselves, either by walking the
 * supply description column or by probing indices upward until a read fails. Counters come from
 * fixed vendor OIDs, from the base class or from ToshibaDefaultEngine2.
 */
using System;
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels;
using JalvaTec.tormeTro.Host.Business.DeviceStatistics;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Combines the base supply list with drum, belt, fuser and waste-box entries read from fixed
    /// vendor OIDs, and reads per-paper-size counters whose totals come straight from the device.
    /// </summary>
    public class MC780 : OkidataStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field that every SNMP call and AddSupply/AddCounter
        /// call in this class uses.
        /// </summary>
        public MC780(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

        }

        #region "Loading Counters and Vectors"

        /// <summary>
        /// Order matters here: the base list is rewritten first, so the adjustments in the loop
        /// never touch the supplies appended afterwards.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Every supply from the base loader gets MaxCapacity -2, and a StatusRemain of -100 is
            // rewritten to -3 in both StatusRemain and Level.
            foreach (Supply sup in this._printerDevice.SuppliesList)
			{
                sup.MaxCapacity = -2;
				if (sup.StatusRemain == -100)
				{
					sup.StatusRemain = -3;
					sup.Level = -3;
				}
			}

			// Each unit below follows one pattern: the capacity comes from column 4 and the level
			// from column 3 of a vendor table, both with the same row index. A level of -3 is
			// turned into -100 before the status is calculated, which is the reverse of the
			// mapping applied to the base supplies above.
			Supply s;
			
			//Tambor de imagêm
			s = new Supply(SupplyType.ImageUnit);
            s.Description = "Image Drum Unit OKI DATA CORP";
			s.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.5";
			s.ColorantValue = "black";
			// The four drums use rows 1 to 4 of the same table, in the order black, cyan, magenta,
			// yellow, and their ClientControlID ends in 5 to 8.
			s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.1", _printerDevice);
			s.Unit = 7;
            s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.1", _printerDevice);
            if (s.Level == -3)
                s.Level = -100;

			s.CalcStatusSupply(s.MaxCapacity, s.Level, false);
			Statistic.AddSupply(this._printerDevice, s);

			s = new Supply(SupplyType.ImageUnit);
			s.Description = "Image Drum Unit OKI DATA CORP";
			s.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.6";
			s.ColorantValue = "cyan";
			s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.2", _printerDevice);
			s.Unit = 7;
            s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.2", _printerDevice);
            if (s.Level == -3)
                s.Level = -100;

			s.CalcStatusSupply(s.MaxCapacity, s.Level, false);
			Statistic.AddSupply(this._printerDevice, s);

			s = new Supply(SupplyType.ImageUnit);
			s.Description = "Image Drum Unit OKI DATA CORP";
			s.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.7";
			s.ColorantValue = "magenta";
			s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.3", _printerDevice);
			s.Unit = 7;
            s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.3", _printerDevice);
            if (s.Level == -3)
                s.Level = -100;
			s.CalcStatusSupply(s.MaxCapacity, s.Level, false);
			Statistic.AddSupply(this._printerDevice, s);

			s = new Supply(SupplyType.ImageUnit);
			s.Description = "Image Drum Unit OKI DATA CORP";
			s.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.8";
			s.ColorantValue = "yellow";
			s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.4", _printerDevice);
			s.Unit = 7;
            s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.4", _printerDevice);
            if (s.Level == -3)
                s.Level = -100;
			s.CalcStatusSupply(s.MaxCapacity, s.Level, false);
			Statistic.AddSupply(this._printerDevice, s);

			// The belt reads row 1 of the next vendor table (100.5) instead of the drum table
			// (100.4).
			s = new Supply(SupplyType.TransferUnit);
			s.Description = "Belt Unit OKI DATA CORP";
			s.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.9";
			s.ColorantValue = "NoApply";
            s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.5.1.1.4.1", _printerDevice);
			s.Unit = 7;
            s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.5.1.1.3.1", _printerDevice);
            if (s.Level == -3)
                s.Level = -100;

			s.CalcStatusSupply(s.MaxCapacity, s.Level, false);
			Statistic.AddSupply(this._printerDevice, s);


            // The fuser reads table 100.6 and uses the same ClientControlID as the belt entry
            // above.
            s = new Supply(SupplyType.FuserUnit);
            s.Description = "Fuser Unit OKI DATA CORP";
            s.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.9";
            s.ColorantValue = "NoApply";
            s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.4.1", _printerDevice);
            s.Unit = 7;
            s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.3.1", _printerDevice);
            if (s.Level == -3)
                s.Level = -100;

            s.CalcStatusSupply(s.MaxCapacity, s.Level, false);
            Statistic.AddSupply(this._printerDevice, s);

            // No SNMP read is made for the waste box: capacity, level and status are all fixed at
            // -2, and CalcStatusSupply is not called, so the status set here is the one added.
            s = new Supply(SupplyType.WasteTonerCollectionUnit);
            s.Description = "Waste Toner box OKI DATA CORP";
            s.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.10";
            s.ColorantValue = "NoApply";
            s.MaxCapacity = -2;
            s.Unit = 7;
            s.Level = -2;
            s.StatusRemain = -2;
            Statistic.AddSupply(this._printerDevice, s);
        }


        /// <summary>
        /// Every size counter reads four cells of one table row: suffix 3 goes into Mono, suffixes
        /// 1 and 2 are summed into Color, and suffix 4 becomes Total. Total is the device's own
        /// value and is not recomputed from Mono plus Color.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter c;

            //Contador de Junto da Impressora................    
            c = new Counter(CounterType.IndividualAll);
            // OIDGeneral is the inherited OID for the overall page count, and it fills only Total.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            //CONTADORES MONOCROMATICO
            c = new Counter(CounterType.MonoLegal);
            // Row 3 of this table feeds MonoLegal. The letter, A3 and tabloid counters below use
            // rows 4, 7 and 11.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.3.1.3", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.3.1.1", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.3.1.2", _printerDevice);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.3.1.4", _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.MonoLetter);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.4.1.3", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.4.1.1", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.4.1.2", _printerDevice);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.4.1.4", _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.MonoA3);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.7.1.3 ", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.7.1.1", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.7.1.2", _printerDevice);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.7.1.4", _printerDevice);

			Statistic.AddCounter(this._printerDevice, c);

			c = new Counter(CounterType.MonoTabloid);
			c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.11.1.3", _printerDevice);
			c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.11.1.1", _printerDevice);
			c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.11.1.2", _printerDevice);
			c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.11.1.4", _printerDevice);

			Statistic.AddCounter(this._printerDevice, c);


			
            // The colour counters use rows 9, 8 and 10 for letter, A3 and tabloid. Only the order
            // of the reads differs from the mono block, and the cell mapping is the same.
            c = new Counter(CounterType.ColorLetter);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.9.1.1", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.9.1.3", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.9.1.2", _printerDevice);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.9.1.4", _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorA3);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.8.1.1", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.8.1.2", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.8.1.3", _printerDevice);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.8.1.4", _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorTabloid);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.10.1.1", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.10.1.2", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.10.1.3", _printerDevice);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.10.1.4", _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
        }

        #endregion
    }

    /// <summary>
    /// Reads counters from a vendor table where each paper size has a colour and a mono cell that
    /// are summed locally, and trims one developer unit from the base supply list.
    /// </summary>
    class MPS5501b : OkidataStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field used by every load method of this class.
        /// </summary>
        public MPS5501b(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

        }

        #region "Loading Counters and Vectors"

        /// <summary>
        /// Size counters read column 3 into Color and column 4 into Mono at the same row suffix,
        /// then set Total to their sum. For example, Color 120 and Mono 880 give Total 1000.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter c;

            //Contador de Junto da Impressora................    
            c = new Counter(CounterType.IndividualAll);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ManualBlackWhite);
            // The chained assignment puts the single reading into both Total and Mono, and Color
            // is left untouched.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.8.3", _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ScannerBlackWhite);
            // The scanner count is a scalar OID ending in .0, not a table cell, and is stored the
            // same way as the manual count.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.137.0", _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);


            //CONTADORES MONOCROMATICO
            c = new Counter(CounterType.TotalLegal);
            // Suffix 4 feeds TotalLegal. The blocks below use 3 for letter, 2 for A4, 5 for A3, 9
            // for executive and 14 for tabloid.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.4", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.4", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.TotalLetter);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.3", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.3", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.MonoA4);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.2", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.2", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.TotalA3);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.5", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.5", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.MonoExecutive);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.9", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.9", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.TotalTabloid);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.14", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.14", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);


            // ColorAll adds column 8 and column 10 over the same six size suffixes used above (2,
            // 3, 4, 5, 9, 14), so a size left out of that list is also left out of this total.
            c = new Counter(CounterType.ColorAll);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.2", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.3", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.4", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.5", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.9", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.14", _printerDevice);

            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.2", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.3", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.4", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.5", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.9", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.14", _printerDevice);

            // Total is the sum of the two accumulated columns, so a size with column 8 at 10 and
            // column 10 at 40 adds 50.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);
        }

        #endregion

        /// <summary>
        /// After the base loader runs, the first developer unit whose capacity is not 90 * 1000 =
        /// 90000 is dropped.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply sup in this._printerDevice.SuppliesList)
            {
                // A developer unit reporting exactly 90000 is kept, and supplies of any other type
                // are never removed here.
                if (sup.Type == SupplyType.DeveloperUnit && sup.MaxCapacity != (90 * 1000))
                {
                    _printerDevice.SuppliesList.Remove(sup);
                    // Returning right after Remove means at most one supply is removed per call,
                    // and the foreach never advances over the changed list.
                    return;
                }
            }
            
        }
    }

	/// <summary>
	/// Builds supplies by walking the standard supply description column, then adds a drum and a
	/// maintenance kit from vendor OIDs, and takes its counters from another engine.
	/// </summary>
	public class MPS5502mb : OkidataStatistics
	{
		/// <summary>
		/// Stores the device in the inherited field read by the SNMP helpers below.
		/// </summary>
		public MPS5502mb(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}

		/// <summary>
		/// Joins the three ROM readings with "¬" as separator, each after its label, in the order
		/// main, scanner, copier.
		/// </summary>
		public override string GetFirmwareVersion()
		{
			return "ROM principal " + SnmpHelper.GetResponse(".1.3.6.1.4.1.1129.2.3.50.1.2.4.1.5.1.1", this._printerDevice).ToString() + 
				"¬" + "ROM scanner " + SnmpHelper.GetResponse(".1.3.6.1.4.1.1129.2.3.50.1.2.4.1.14.1.1", this._printerDevice).ToString() +  
				"¬" + "Copiadora " + SnmpHelper.GetResponse(".1.3.6.1.4.1.1129.2.3.50.1.2.4.1.62.1.1", this._printerDevice).ToString();
		}

		#region "Loading Counters and Vectors"

		/// <summary>
		/// The loop walks the supply table with GET-NEXT, using the returned row index k to read
		/// every other column of the same row. After the loop, two fixed vendor entries are
		/// appended.
		/// </summary>
		public override void LoadSuppliesList()
		{
			// This OID has no trailing dot, so the first GET-NEXT returns the first row of the
			// description column.
			string oidDescription = ".1.3.6.1.2.1.43.11.1.1.6.1";
			string oidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
			string oidColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
			string oidMaxCapacity = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.";
			string oidLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
			string oidType = ".1.3.6.1.2.1.43.11.1.1.5.1.";

			while (true)
			{
				Supply s = new Supply();
				// GetNextResponse rewrites oidDescription to the OID it returned, which moves the
				// walk forward by one row on each pass.
				s.Description = SnmpHelper.GetNextResponse(ref oidDescription, this._printerDevice).ToString();
				// The walk ends once the returned OID leaves the description column, i.e. after
				// its last row.
				if (!oidDescription.Contains("1.3.6.1.2.1.43.11.1.1.6.1."))
					break;//sai daqui graças a Deus... 

				// k is the last OID component. For example, ".1.3.6.1.2.1.43.11.1.1.6.1.3" gives k
				// = 3.
				int k = Convert.ToInt32(oidDescription.Substring(oidDescription.LastIndexOf(".") + 1));

				s.ClientControlID = k.ToString();

				// A colorant index of 0 means no colorant row. A non-zero index is looked up in
				// the colorant table, and any exception during that lookup falls back to
				// "NoApply".
				s.ColorantIndex = SnmpHelper.GetResponseInt32(oidColorantIndex + k.ToString(), _printerDevice);
				try
				{
					if (s.ColorantIndex == 0)
						s.ColorantValue = "NoApply";
					else
						s.ColorantValue = SnmpHelper.GetResponse(oidColorantValue + s.ColorantIndex, _printerDevice).ToString();
				}
				catch
				{
					s.ColorantValue = "NoApply";
				}

				// The vendor capacity column is tried first. When it gives zero or less, the
				// standard max-capacity column is used instead.
				s.MaxCapacity = SnmpHelper.GetResponseInt32(oidMaxCapacity + k, _printerDevice);
				s.Unit = 7;
				if (s.MaxCapacity <= 0)
				{
					s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1." + k, _printerDevice);
					s.Unit = 19;
				}

				s.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidType + k, _printerDevice);

				s.Level = SnmpHelper.GetResponseInt32(oidLevel + k, _printerDevice);
				// Readings below -3 become -2 unless they are -100. A -3 on an ink cartridge
				// becomes -100, and any other value is kept.
				if (s.Level < -3 && s.Level != -100)
					s.Level = -2;
				else if (s.Level == -3 && s.Type == SupplyType.InkCartridgeUnit)
					s.Level = -100;

				// The unit is reset to 19 here regardless of which capacity source was used above,
				// so only the next branch can switch it to 7.
				s.Unit = 19;
				if (s.Level <= 0)
				{
					// This reads the same level OID again, so the normalised value above is
					// replaced by the raw reading before the ink -3 rule is applied again. Only a
					// re-read of zero or more switches the unit to 7.
					s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + k.ToString(), _printerDevice);
					if (s.Level == -3 && s.Type == SupplyType.InkCartridgeUnit)
						s.Level = -100;
					if (s.Level >= 0)
						s.Unit = 7; //significa que o SNMP não esta suportando a porcentagem, logo oq ele retorna em paginas eh a porcentagem
				}

				// With unit 7 the status is calculated. With unit 19 the level itself is taken as
				// the remaining status.
				if (s.Unit != 19)
				    s.CalcStatusSupply();
				else 
					s.StatusRemain = s.Level;

				// Every ink cartridge whose colorant contains "black" (any case) takes its level
				// and status from supply row 1, whatever its own row is.
				if (s.Type.Equals(SupplyType.InkCartridgeUnit) && s.ColorantValue.ToLower().Contains("black"))
					s.Level = s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);

                // The capacity is set to -2 only after the status has been worked out, so the
                // status uses the read capacity while the added supply carries -2.
                s.MaxCapacity = -2;

				Statistic.AddSupply(this._printerDevice, s);
			}

			Supply s2;
			int value;

			#region "ImageDrum"
			s2 = new Supply(SupplyType.ImageUnit);
			s2.Description = "Image Drum Unit";
			s2.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.5";
			s2.ColorantValue = "black";
			s2.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.1", _printerDevice);

			// The drum reading is subtracted from the capacity, so the drum Level is the
			// remainder.
			value = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.1", _printerDevice);

			s2.Level = s2.MaxCapacity - value;
			// StatusRemain is the remaining share in whole percent, with integer division.
			// Example: MaxCapacity 20000 and a reading of 5000 give Level 15000 and StatusRemain
			// 15000 * 100 / 20000 = 75. A MaxCapacity of 0 gives a status of -2.
			s2.StatusRemain = s2.MaxCapacity != 0 ? s2.Level * 100 / s2.MaxCapacity : -2;
			s2.Unit = 7;
			Statistic.AddSupply(this._printerDevice, s2);
			#endregion
			#region "MaintenanceKit"
			s2 = new Supply(SupplyType.MaintenanceKit);
			s2.Description = "Maintenance Kit";
			s2.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.9";
			s2.ColorantValue = "NoApply";
			s2.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.4.1", _printerDevice);
			s2.Unit = 7;

			value = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.3.1", _printerDevice);

			// Level holds capacity minus reading, but the status is calculated from the raw
			// reading. For example, capacity 100000 and reading 30000 give Level 70000 while
			// CalcStatusSupply receives 30000.
			s2.Level = s2.MaxCapacity - value;
			s2.CalcStatusSupply(s2.MaxCapacity, value, false);
			Statistic.AddSupply(this._printerDevice, s2);
			#endregion
		}

		/// <summary>
		/// Counters for this model come from ToshibaDefaultEngine2, which is given the same device,
		/// so whatever it adds lands on this device.
		/// </summary>
		public override void LoadCountersList()
		{
            new ToshibaDefaultEngine2(_printerDevice).LoadCountersList();
        }

		#endregion
	}

    /// <summary>
    /// Builds its supply list by probing description indices upward, then fills colorant, capacity,
    /// type and level column by column by list position.
    /// </summary>
    public class OkidataB930 : OkidataStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field that the loops below index into.
        /// </summary>
        public OkidataB930(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

        }

        #region "Loading Counters and Vectors"
        public override void LoadSuppliesList()
        {
            // i is the SNMP row index, starting at 1 and rising by one for each supply added.
            int i = 1;

            //Descrição dos Suprimentos(SNMP1)
            #region "Description"

			while (true)
			{
				Supply s = new Supply();
				try
				{
					// A string response is used as is. An OctetString is converted with
					// hexToString. Both then get "?" and "‡" replaced by "ç" and "Æ" by "ã".
					var oidResponse = SnmpHelper.GetResponse((oIDDescriptionInitial + i.ToString()), _printerDevice);
					if (oidResponse is string)
					{
						s.Description = oidResponse.ToString();
						s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
					}
					else if (oidResponse is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
					{
						if ((oidResponse as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString) != null)
						{
							s.Description = hexToString(oidResponse);
						}
						s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
					}

				}
				catch
				{
					// Any exception while reading or converting a description ends the probing,
					// and so does an empty description below.
					break;
				}
				if (s.Description.Length == 0)
					break;
				Statistic.AddSupply(this._printerDevice, s);
				i++;
			}
            #endregion

            #region "RED_OCH"
            string finalOID;

            //Cores....
            string oidRED_cor = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // Each later pass pairs list position i1 with SNMP row i1 + 1, so the list order has
            // to match the order in which the probing loop added the rows.
            for (int i1 = 0; i1 < _printerDevice.SuppliesList.Count; i1++)
            {
                Supply supp = _printerDevice.SuppliesList[i1];
                try
                {
                    finalOID = oidRED_cor + System.Convert.ToString(i1 + 1);
                    supp.ColorantIndex = SnmpHelper.GetResponseInt32(finalOID, _printerDevice);
                }
                catch
                {
                    // A failed colorant read sets the index to 0, which the next loop turns into
                    // "NoApply".
                    supp.ColorantIndex = 0;
                }
            }

            //SNMP3 - carregando as cores dos OIDs selecionados no SNMP2
            string oidRED_OCH = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i1 = 0; i1 < _printerDevice.SuppliesList.Count; i1++)
            {
                Supply supp = _printerDevice.SuppliesList[i1];
                try
                {
                    if (supp.ColorantIndex == 0)
                        supp.ColorantValue = "NoApply";
                    else
                        supp.ColorantValue = SnmpHelper.GetResponse(oidRED_OCH + supp.ColorantIndex.ToString(), _printerDevice).ToString();
                }
                catch
                {
                    supp.ColorantValue = "NoApply";
                }
            }


            #endregion

            string oidMaxCapRED;
            string oidRED_LEV3;
            string oidRED_LEV;

            //Max REd(SNMP4)
            #region "MAX_RED"

            oidMaxCapRED = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.";

            for (int i1 = 0; i1 < _printerDevice.SuppliesList.Count; i1++)
            {

                Supply supp = _printerDevice.SuppliesList[i1];

                try
                {
                    // A capacity of 0 is stored as -2, and a failed read as -999.
                    supp.MaxCapacity = SnmpHelper.GetResponseInt32(oidMaxCapRED + System.Convert.ToString(i1 + 1), _printerDevice);
                    if (supp.MaxCapacity == 0)
                        supp.MaxCapacity = -2;
                }
                catch
                {
                    supp.MaxCapacity = -999;
                }
            }

            #endregion

            #region "RED_LEV"

            oidRED_LEV3 = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            oidRED_LEV = ".1.3.6.1.2.1.43.11.1.1.5.1.";

            #region "RED_LEV1"

            for (int i1 = 0; i1 < _printerDevice.SuppliesList.Count; i1++)
            {

                Supply supp = _printerDevice.SuppliesList[i1];

                try
                {
                    // The type column lives in oidRED_LEV, and the level column lives in
                    // oidRED_LEV3. A failed type read sets Unknown, and a failed level read sets
                    // -999.
                    supp.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidRED_LEV + System.Convert.ToString(i1 + 1), _printerDevice);
                }
                catch
                {
                    supp.Type = SupplyType.Unknown;
                }
                try
                {
                    supp.Level = SnmpHelper.GetResponseInt32(oidRED_LEV3 + System.Convert.ToString(i1 + 1), _printerDevice);
                }
                catch
                {
                    supp.Level = -999;
                }

                // When the capacity was stored as -2 and the level is 100 or less, the level is
                // used directly as the status. For example, level 40 gives status 40. Every other
                // supply goes through CalcStatusSupply.
                if (supp.MaxCapacity == -2 && supp.Level <= 100)
                {
                    supp.StatusRemain = supp.Level;
                }
                else
                {
                    supp.CalcStatusSupply();
                }
            }

            #endregion
            #endregion


        
        }

        /// <summary>
        /// Counters are entirely the base class's. This override only forwards to it.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
        #endregion
    }
}
