/*
 * Model profile for a colour printer without copy, duplex, fax or scan. Its serial and firmware
 * come from SNMP, with failures reported as empty strings. After the base loaders run, it relabels
 * supplies by matching localized description text and derives one extra counter from the print
 * total.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.Core.Net.Protocols.SNMP;
    using System;
    using System.Linq;

    internal class CanonTM300 : CanonStatistics
    {
        public CanonTM300(PrinterDevice printerdevice)
        {
            _printerDevice = printerdevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor= true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }  
        
        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override string GetSerialNumber()
        {
            try
            {
                // A failing SNMP read yields an empty serial instead of an exception.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
            }
            catch 
            {
                return string.Empty;
            }
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The loop iterates a copy of the list, so changes to the list while looping cannot
            // invalidate the enumeration.
            foreach (var supply in PrinterDevice.SuppliesList.ToList())
            {
                // The lowercased description is searched for the waste-tank phrase in several
                // languages, and a match sets ColorantValue to NoApply. Supporting another
                // language means adding its lowercase phrase here.
                if (supply.Description.ToLower().Contains("waste ink tank") || // English
                    supply.Description.ToLower().Contains("tanque de tinta residual")||   // Portugues
                    supply.Description.ToLower().Contains("tanque de tinta residual")||  // Spanish
                    supply.Description.ToLower().Contains("zbiornik na zużyty atrament")|| // Poland
                    supply.Description.ToLower().Contains("spildt blækbeholder")|| // Denmark
                    supply.Description.ToLower().Contains("avfallstank")|| // Norway
                    supply.Description.ToLower().Contains("serbatoio dell'inchiostro di scarto")|| // Italy 
                    supply.Description.ToLower().Contains("réservoir d'encre usagée")|| // France 
                    supply.Description.ToLower().Contains("dipòsit de residus de tinta")) //Catalan
                {
                    supply.ColorantValue = "NoApply";
                }

                // This check is independent of the waste test and runs after it, so a description
                // matching both ends up as MatteBlack. A supply matching neither keeps the
                // colorant from the base loader.
                if (supply.Description.ToLower().Contains("matte black ink tank") || // English 
                    supply.Description.ToLower().Contains("tanque de tinta preta fosca") || // Portugues
                    supply.Description.ToLower().Contains("tanque de tinta negro mate") || // Spanish
                    supply.Description.ToLower().Contains("czarny matowy zbiornik z atramentem") || //Poland
                    supply.Description.ToLower().Contains("mat sort blækbeholder") || // Denmark
                    supply.Description.ToLower().Contains("matt svart blekkbeholder") || // Norway
                    supply.Description.ToLower().Contains("serbatoio di inchiostro nero opaco") || // Italy 
                    supply.Description.ToLower().Contains("réservoir d'encre noir mat") || //France 
                    supply.Description.ToLower().Contains("dipòsit de tinta negra mat"))  //Catalan
                {
                    supply.ColorantValue = "MatteBlack";
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Only the first PrintsTotal counter is copied, because the method returns right after
            // adding one. Example: a PrintsTotal of 5400 adds a MonoAndColorPrintsConforme2012
            // counter with Total 5400 and Mono and Color left at their defaults. Looping over a
            // copy keeps the enumeration valid even if AddCounter changes the list.
            foreach (var counter in PrinterDevice.CountersList.ToList())
            {
                if (counter.Type == CounterType.PrintsTotal)
                {
                    Counter counter1 = new Counter(CounterType.MonoAndColorPrintsConforme2012) { Total = counter.Total };
                    Statistic.AddCounter(_printerDevice, counter1);
                    return;
                }
            }

        }
    }
}
