/*
 * Loads supply and usage figures for one printer device over SNMP and from an XML usage document.
 * LoadSuppliesList first registers a Supply for each consecutive description row until one fails
 * or is empty. It then builds a lookup of colorant names from the first ten colorant rows. A
 * second pass over SuppliesList resolves each supply's colorant through that lookup and reads its
 * other fields from row i+1. LoadCountersList sums media usage and ink consumption from one
 * fetched usage document into two counters.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
   using Business = JalvaTec.tormeTro.Host.Business;
   using JalvaTec.tormeTro.Host.Business;
   using JalvaTec.tormeTro.Host.Business.Counters;
   using JalvaTec.tormeTro.Host.Business.Supplies;
   using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.Xml;

   /// <summary>
   /// The design jet t2300.
   /// </summary>
   public class DesignJetT2300 : HPStatistics
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DesignJetT2300"/> class.
      /// </summary>
      /// <param name="printerDevice">The printer device.</param>
      public DesignJetT2300(PrinterDevice printerDevice)
      {
         this._printerDevice = printerDevice;
      }

      /// <summary>
      /// Loads the supplies list.
      /// </summary>
      public override void LoadSuppliesList()
      {
         int index = 1;

         // A read failure or an empty description stops the scan, so the supply count is the
         // number of leading non-empty rows.
         while (true)
         {
            Supply supply = new Supply();
            try
            {
               var supplyDescription = SnmpHelper.GetResponse(oIDDescriptionInitial + index.ToString(), this._printerDevice);

               if (supplyDescription is string)
               {
                  supply.Description = supplyDescription.ToString();

                  supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
               }
               else if (supplyDescription is Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
               {
                  if (supplyDescription as Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                  {
                     supply.Description = hexToString(supplyDescription);
                  }

                  supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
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

            index++;
         }

         #region __Trocando Tipos__

         // Maps colorant row number (1-based) to its name. The supply pass uses it to turn a
         // numeric colorant index into text.
         Dictionary<int, string> dicTypes = new Dictionary<int, string>();

         string descriptionOID = ".1.3.6.1.2.1.43.12.1.1.4.1.";

         // Reads at most ten colorant rows and stops at the first empty one. These queries are not
         // inside a try, so a failing query leaves LoadSuppliesList before any supply field is
         // filled.
         for (int iRepeat = 0; iRepeat < 10; iRepeat++)
         {
            var type = SnmpHelper.GetResponse(descriptionOID + Convert.ToString(iRepeat + 1), this._printerDevice).ToString();

            if (type == "")
            {
               break;
            }

            // Keys rise by one each pass, so Add never meets a duplicate key.
            dicTypes.Add(iRepeat + 1, type);
         }

         #endregion

         string suplColorOID = ".1.3.6.1.2.1.43.11.1.1.3.1.";
         string maxCodeOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";
         string remainCodeOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";
         string typeCodeOID = ".1.3.6.1.2.1.43.11.1.1.5.1.";
         string unitCodeOID = ".1.3.6.1.2.1.43.11.1.1.7.1.";

         for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
         {
            var supply = this._printerDevice.SuppliesList[i];

            try
            {
               // The supply's colorant row holds an index into dicTypes. An index of 3 gives the
               // name read from colorant row 3. A non-numeric reply or an index with no entry
               // throws, and the supply gets "NoApply".
               Int32 iKeyDic = Convert.ToInt32(SnmpHelper.GetResponse(suplColorOID + Convert.ToString(i + 1), this._printerDevice).ToString());

               supply.ColorantValue = dicTypes[iKeyDic];
            }
            catch
            {
               supply.ColorantValue = "NoApply";
            }

            try
            {
               // Every field here reads row i+1 with no scaling. A failed query falls back to
               // -999, unit 15 or a consumed type.
               supply.MaxCapacity = SnmpHelper.GetResponseInt32(maxCodeOID + Convert.ToString(i + 1), this._printerDevice);
            }
            catch
            {
               supply.MaxCapacity = -999;
            }

            try
            {
               supply.Unit = SnmpHelper.GetResponseInt32(unitCodeOID + Convert.ToString(i + 1), this._printerDevice);
            }
            catch
            {
               supply.Unit = 15;
            }

            try
            {
               supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(typeCodeOID + Convert.ToString(i + 1), this._printerDevice);
            }
            catch
            {
               supply.Type = SupplyType.supplyThatIsConsumed;
            }

            try
            {
               supply.Level = SnmpHelper.GetResponseInt32(remainCodeOID + Convert.ToString(i + 1), this._printerDevice);
            }
            catch
            {
               supply.Level = -999;
            }

            try
            {
               // Takes the text between the first '(' and ')' as the part number and cuts the
               // bracketed part out of the description. For "Cyan (X1)" that gives "X1" and "Cyan
               // ". A missing '(' or a ')' placed before it throws, and both fields stay
               // unchanged.
               var iIndex1 = supply.Description.IndexOf("(");
               var iIndex2 = supply.Description.IndexOf(")");

               supply.PartNumber = supply.Description.Substring(iIndex1, (iIndex2 - iIndex1)).Trim();
               supply.PartNumber = supply.PartNumber.Replace("(", "").Replace(")", "").Trim();

               supply.Description = supply.Description.Remove(iIndex1, (iIndex2 - iIndex1) + 1);
            }
            catch
            {
            }

            try
            {
               // Drops the first two characters of the vendor reply. Any failure, including a
               // reply under two characters, leaves SerialNumber as it was.
               supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.5.4." +
                  Convert.ToString(i + 1) + ".18.0", this._printerDevice).ToString();

               supply.SerialNumber = supply.SerialNumber.Substring(2);
            }
            catch
            { }

            // StatusRemain is copied straight from Level and CalcStatusSupply is not called, so a
            // failed level read leaves StatusRemain at -999.
            supply.StatusRemain = supply.Level;
         }
      }

      /// <summary>
      /// Loads the counters list.
      /// </summary>
      public override void LoadCountersList()
      {
         Counter counter = new Counter(Business.Counters.CounterType.ImpressionToMap);
         HPXmlHelper hpXMLHelper = new HPXmlHelper(this._printerDevice);

         // The usage document is read outside the try blocks, so a failure here adds neither
         // counter.
         XmlDocument xmldoc = hpXMLHelper.GetOpenUsage();

         try
         {
            foreach (XmlNode xnCounter in xmldoc.SelectNodes("/Serviceability/Printer_Usage/Media_Usage/Media"))
            {
               var sUsage = Convert.ToDouble(xnCounter.SelectSingleNode("./Usage").InnerText.ToString(), CultureInfo.InvariantCulture);

               // Usage is multiplied by 100 and rounded, so 0.5 adds 50.
               counter.Total = counter.Total + Convert.ToInt32(sUsage * 100);
            }

            // Added only when every Media node parsed. A single missing Usage or bad number loses
            // the whole counter.
            Statistic.AddCounter(this._printerDevice, counter);
         }
         catch
         {

         }

         // Has its own try, so an error in the media totals does not block the ink totals.
         Counter counterInk = new Counter(Business.Counters.CounterType.InkConsumed);

         try
         {
            foreach (XmlNode xnCounter in xmldoc.SelectNodes("/Serviceability/Printer_Usage/Cartridges/Cartridge"))
            {
               foreach (XmlNode xnCounterType in xnCounter.SelectNodes("./Type"))
               {
                  var sUsage = Convert.ToDouble(xnCounterType.SelectSingleNode("./Total_Ink_Consumed").InnerText.ToString(), CultureInfo.InvariantCulture);

                  // Each Type under each Cartridge adds its Total_Ink_Consumed times 100, rounded.
                  counterInk.Total += Convert.ToInt32(sUsage * 100);
               }
            }

            Statistic.AddCounter(this._printerDevice, counterInk);
         }
         catch
         {

         }
      }
   }
}
