/*
 * Adapts the generic Xerox statistics to one colour model by correcting what the inherited
 * collection produces. Each Load method first calls its base version, which fills the lists on the
 * shared _printerDevice, and then rewrites the entries in place. Supplies get a fixed MaxCapacity
 * of -2, a part number parsed from the description, and a type and colorant inferred from
 * description keywords. Counters get renamed types, plus three counters read by SNMP from vendor
 * OIDs. The capability flags are constants rather than queries, and the firmware string is cut out
 * of the SNMP system description.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxVersaLinkC7030 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field; every override below reads and writes through
        /// this field.
        /// </summary>
        public XeroxVersaLinkC7030(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Capabilities are not queried for this model: each GetIs override sets its flag to a
        /// fixed value.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // Reads the standard SNMP system description (sysDescr). The call sits outside the
            // try, so a failure here reaches the caller instead of yielding an empty string.
            string firmwareVersion = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice).ToString();

            try
            {
                // Drops everything up to and including the first "; ", then turns each ", " into
                // "¬"; a response "A; B, C" becomes "B¬C". With no "; " IndexOf gives -1, Remove
                // throws, and the catch returns an empty string.
                firmwareVersion = firmwareVersion.Remove(0, firmwareVersion.IndexOf("; ")).Remove(0, 2);
                return firmwareVersion.Replace(", ", "¬");
            }
            catch
            {
                return "";
            }
        }

        #region LoadSuppliesList

        /// <summary>
        /// Lets the base class build SuppliesList first, then adjusts each entry in place; the list
        /// itself gains and loses nothing, so changing entries inside the foreach is allowed.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Tests the type the base class reported, before the description-based retyping
                // below, so a supply later retyped as RollFixer or BeltCleanerMotor still gets -2
                // unless it arrived as PartCartridge.
                if (supply.Type != SupplyType.PartCartridge)
                {
                    supply.MaxCapacity = -2;
                }

                if (supply.Type.Equals(SupplyType.TonerCartridge))
                {
                    // Only toner cartridges get a part number parsed from their description; a
                    // description without "pn " yields an empty string.
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }

                // These tests run in order and each can overwrite the previous one, so a
                // description containing both "roll" and "belt" ends up as BeltCleanerMotor.
                if (supply.Description.ToLower().Contains("rolo") || supply.Description.ToLower().Contains("roll"))
                {
                    supply.Type = SupplyType.RollFixer;
                }

                if (supply.Description.ToLower().Contains("correia") || supply.Description.ToLower().Contains("belt"))
                {
                    supply.Type = SupplyType.BeltCleanerMotor;
                }

                // Colour words in several languages are matched against the lowercased
                // description. Later blocks win: a description containing both a black word and
                // "cyan" ends with "cyan". A description with no match keeps whatever
                // ColorantValue the base class set.
                if (supply.Description.ToLower().Contains("black") || supply.Description.ToLower().Contains("preto") 
                    || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("svart")
                    || supply.Description.ToLower().Contains("sort") || supply.Description.ToLower().Contains("negre")
                    || supply.Description.ToLower().Contains("czarny") || supply.Description.ToLower().Contains("nero")
                    || supply.Description.ToLower().Contains("noir"))
                {
                    supply.ColorantValue = "black";
                }

                if (supply.Description.ToLower().Contains("yellow") || supply.Description.ToLower().Contains("amarelo") 
                    || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("gul")
                    || supply.Description.ToLower().Contains("groc") || supply.Description.ToLower().Contains("żółty")
                    || supply.Description.ToLower().Contains("giallo") || supply.Description.ToLower().Contains("jaune"))
                {
                    supply.ColorantValue = "yellow";
                }

                if (supply.Description.ToLower().Contains("cyan") || supply.Description.ToLower().Contains("ciano") 
                    || supply.Description.ToLower().Contains("cian") || supply.Description.ToLower().Contains("cyjan"))
                {
                    supply.ColorantValue = "cyan";
                }

                if (supply.Description.ToLower().Contains("magenta"))
                {
                    supply.ColorantValue = "magenta";
                }
            }
        }

        #endregion

        #region LoadCountersList

        /// <summary>
        /// Runs the base counter collection, then adds two counters read by SNMP before the
        /// renaming loop and one scan counter after it.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Total, Mono and Color are three separate SNMP reads here; Total is not computed from
            // the other two.
            Counter total = new Counter(CounterType.ObmeTroTotalCounter) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.15", _printerDevice), Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.8", _printerDevice), Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.30", _printerDevice) };
            Statistic.AddCounter(_printerDevice, total);

            Counter image = new Counter(CounterType.ObmeTroCopyCounter) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.15", _printerDevice), Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.4", _printerDevice), Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.26", _printerDevice) };
            Statistic.AddCounter(_printerDevice, image);

            // Retypes counters produced by the base class. Only Type changes, so the list is not
            // modified during enumeration. The two counters just added have other types and are
            // left alone, and the scan counter is added after the loop, so it is never visited.
            foreach (Counter counters in _printerDevice.CountersList)
            {
                if (counters.Type.Equals(CounterType.PrintImageCounter))
                    counters.Type = CounterType.ObmeTroPrintPageCounter;
                if (counters.Type.Equals(CounterType.CopyPageCounter))
                    counters.Type = CounterType.ObmeTroPrintSheetCounter;
            }

            Counter scanClientsList = new Counter(CounterType.ScanTotalCounter) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.200", _printerDevice), Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.201", _printerDevice), Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.202", _printerDevice) };
            Statistic.AddCounter(_printerDevice, scanClientsList);
        }

        #endregion

        #region Auxiliary

        /// <summary>
        /// Takes the text from "pn " (case-insensitive) to the end of the description. Example:
        /// "Cyan Toner PN ABC123 " gives "PN ABC123" after TrimEnd, then "ABC123" once the first
        /// three characters are dropped.
        /// </summary>
        private static string GetPartNumberFromDescription(string description)
        {
            try
            {
                // When "pn " is absent, pnPos is -1, Substring throws, and the catch returns an
                // empty string.
                int pnPos = description.ToLower().IndexOf("pn ");
                int pnLength = description.Length - pnPos;

                string partNumber = description.Substring(pnPos, pnLength).TrimEnd();
                // A tail that mentions "genuine xerox" counts as having no part number, so the
                // method returns empty.
                if (partNumber.ToLower().Contains("genuine xerox"))
                {
                    return partNumber = string.Empty;
                }
                // The substring starts at the "pn " match, so this test holds whenever it is
                // reached; Remove strips that three-character prefix.
                if (partNumber.ToLower().Contains("pn"))
                {
                    partNumber = partNumber.Remove(0, 3);
                }

                return partNumber;
            }
            catch
            {
                return "";
            }
        }

        #endregion
    }
}
