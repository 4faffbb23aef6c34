/*
 * Describes a colour multifunction model with fixed capability flags; its counters come wholly
 * from HPFutureSmartDefault, and its supply list is extended and relabelled. LoadSuppliesList runs
 * the base load and appends three roller entries read from the device. It then makes one pass over
 * the whole list, those three included, that sets toner colours, fetches part numbers from fixed
 * SNMP OIDs chosen by type and colour, and reassigns types by description keywords. Checks in that
 * pass run in order on the same object, so a type changed by one check decides which later checks
 * match.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetMFPE77825 : HPStatistics
    {
        public HPColorLaserJetMFPE77825(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each Get override sets its capability flag to true without asking the device.
        /// </summary>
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
            _printerDevice.IsColor = true;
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
            // Counter loading is delegated entirely to HPFutureSmartDefault working on the same
            // device.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The three appended entries follow one pattern. Description is read from the OID
            // ending .23, .24 or .25, and StatusRemain from the OID with the same last index.
            // MaxCapacity -2, Level -3 and type CleaningKitRoller are fixed.
            Supply supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.23", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = -3;
            supply.Type = SupplyType.CleaningKitRoller;
            _printerDevice.SuppliesList.Add(supply);

            // The variable gets a new Supply before each Add, so every appended entry is a
            // separate object.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.24", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = -3;
            supply.Type = SupplyType.CleaningKitRoller;
            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.25", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = -3;
            supply.Type = SupplyType.CleaningKitRoller;
            _printerDevice.SuppliesList.Add(supply);


            // The loop also visits the three entries just added, so their descriptions pass
            // through the same keyword checks.
            foreach (var s in _printerDevice.SuppliesList)
            {
                // Colour is set before the part-number lookups, so the Toner block further down
                // already uses it. When several keywords match, the last one wins; "cyan" plus
                // "yellow" ends as Yellow.
                if (s.Type == SupplyType.Toner)
                {

                    if (s.Description.ToLower().Contains("preto") ||
                        s.Description.ToLower().Contains("black"))
                    {
                        s.ColorantValue = "Black";
                    }

                    if (s.Description.ToLower().Contains("ciano") ||
                        s.Description.ToLower().Contains("cyan"))
                    {
                        s.ColorantValue = "Cyan";
                    }

                    if (s.Description.ToLower().Contains("magenta"))
                    {
                        s.ColorantValue = "Magenta";
                    }

                    if (s.Description.ToLower().Contains("amarelo") ||
                        s.Description.ToLower().Contains("yellow"))
                    {
                        s.ColorantValue = "Yellow";
                    }
                }

                // Drum and TonerCartridge entries depend on ColorantValue from the base load,
                // since this loop sets it only for Toner. A null ColorantValue makes ToLower throw
                // and ends the whole method.
                if (s.Type == SupplyType.DrumUnit)
                {

                    // The colours map to consecutive indexes: black .1, cyan .2, magenta .3 and
                    // yellow .4. Any other colour leaves PartNumber unchanged.
                    if (s.ColorantValue.ToLower() == "black")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }

                    if (s.ColorantValue.ToLower() == "cyan")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }

                    if (s.ColorantValue.ToLower() == "magenta")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }

                    if (s.ColorantValue.ToLower() == "yellow")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }

                }


                // Toner uses indexes .5 to .8, in the same black, cyan, magenta, yellow order.
                if (s.Type == SupplyType.Toner)
                {
                    if (s.ColorantValue.ToLower() == "black")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }

                    if (s.ColorantValue.ToLower() == "cyan")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }

                    if (s.ColorantValue.ToLower() == "magenta")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.7", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }

                    if (s.ColorantValue.ToLower() == "yellow")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.8", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }
                }

                // TonerCartridge uses indexes .9 to .12, in the same colour order.
                if (s.Type == SupplyType.TonerCartridge)
                {

                    if (s.ColorantValue.ToLower() == "black")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.9", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }

                    if (s.ColorantValue.ToLower() == "cyan")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }

                    if (s.ColorantValue.ToLower() == "magenta")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.11", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }

                    if (s.ColorantValue.ToLower() == "yellow")
                    {
                        string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.12", _printerDevice)).ToString();
                        s.PartNumber = CleanPartNumber(data);
                    }
                }

                // The type changes after the lookup, and none of the type-based checks below look
                // for TransferKit.
                if (s.Type == SupplyType.TransferUnit)
                {
                    string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.13", _printerDevice)).ToString();
                    s.PartNumber = CleanPartNumber(data);
                    
                    s.Type = SupplyType.TransferKit;
                }


                if (s.Type == SupplyType.CleanerUnit && s.Description.ToLower().Contains("transfer"))
                {
                    string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.14", _printerDevice)).ToString();
                    s.PartNumber = CleanPartNumber(data);
                }

                // Becoming TransferKitRoller here keeps this entry out of the later Other checks
                // for "coletor", "separa" and "adf".
                if (s.Type == SupplyType.Other && s.Description.ToLower().Contains("transfer"))
                {
                    string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.15", _printerDevice)).ToString();
                    s.PartNumber = CleanPartNumber(data);

                    s.Type = SupplyType.TransferKitRoller;
                }

                // A CleanerUnit whose description has both "transfer" and "toner" is looked up
                // twice and keeps the part number from .17 before becoming TonerCollector.
                if (s.Type == SupplyType.CleanerUnit && s.Description.ToLower().Contains("toner"))
                {
                    string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.17", _printerDevice)).ToString();
                    s.PartNumber = CleanPartNumber(data);

                    s.Type = SupplyType.TonerCollector;

                }

                // Both of these Other checks can match one description; text with both "coletor"
                // and "separa" ends with the part number from .19.
                if (s.Type == SupplyType.Other && s.Description.ToLower().Contains("coletor"))
                {
                    string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.18", _printerDevice)).ToString();
                    s.PartNumber = CleanPartNumber(data);
                }

                if (s.Type == SupplyType.Other && s.Description.ToLower().Contains("separa"))
                {
                    string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.19", _printerDevice)).ToString();
                    s.PartNumber = CleanPartNumber(data);
                }

                // The tray checks ignore the current type and force CleaningKitRoller. They
                // re-read the same .23 to .25 descriptions used for the appended entries.
                if (s.Description.ToLower().Contains("bandeja 1") || s.Description.ToLower().Contains("tray 1"))
                {
                    string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", _printerDevice)).ToString();
                    s.PartNumber = CleanPartNumber(data);
                    
                    s.Type = SupplyType.CleaningKitRoller;
                }

                if (s.Description.ToLower().Contains("bandeja 2") || s.Description.ToLower().Contains("tray 2"))
                {
                    string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24", _printerDevice)).ToString();
                    s.PartNumber = CleanPartNumber(data);
                    
                    s.Type = SupplyType.CleaningKitRoller;
                }

                if (s.Description.ToLower().Contains("bandeja 3") || s.Description.ToLower().Contains("tray 3"))
                {
                    string data = (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", _printerDevice)).ToString();
                    s.PartNumber = CleanPartNumber(data);
                    s.Type = SupplyType.CleaningKitRoller;
                }

                // This runs after every part-number lookup, so an entry turned from Unknown into
                // FuserUnit gets a part number only if a tray check matched it.
                if (s.Type == SupplyType.Unknown)
                {
                    s.Type = SupplyType.FuserUnit;
                }

                // An Other entry mentioning "adf" becomes CleaningKitRoller with no part-number
                // lookup.
                if (s.Type == SupplyType.Other && s.Description.ToLower().Contains("adf"))
                {
                    s.Type = SupplyType.CleaningKitRoller;
                }
            }
        }

        /// <summary>
        /// Returns the last space-separated token; "Black Toner X12A" gives "X12A". Text without
        /// spaces comes back whole, and a trailing space yields an empty string.
        /// </summary>
        private string CleanPartNumber(string oidValue)
        {
            string[] ptnb = oidValue.Split(' ');
            return ptnb[ptnb.Length - 1];
        }
    }
}
