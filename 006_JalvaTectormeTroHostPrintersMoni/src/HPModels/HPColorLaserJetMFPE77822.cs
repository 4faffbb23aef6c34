/*
 * Fills in the device record for one colour multifunction model: it sets fixed capability flags,
 * reads a firmware string over SNMP, adjusts the supply list left by the base class and builds the
 * counter list. Every method writes into the PrinterDevice given to the constructor.
 * LoadCountersList layers three sources in order: HPDefaultModel, then five model-specific
 * counters, then HPDuplexEngine. One CopyBW counter is dropped between the second and third.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetMFPE77822 : HPStatistics
    {
        public HPColorLaserJetMFPE77822(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each of the five Get overrides reports a fixed capability by setting its flag to true
        /// without querying the device.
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

        public override string GetFirmwareVersion()
        {
            try
            {
                // Converts the raw response with the inherited hexToString, then drops the first
                // two characters. Any exception, including a result shorter than two characters in
                // Remove, yields an empty string.
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
            }
            catch
            {
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            // The base load runs first; the loop below only adjusts entries already in
            // SuppliesList and adds none.
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {

                // Part numbers are taken before the type reassignments further down, so an entry
                // that starts as Unknown gets none here, even if a later check gives it a known
                // type.
                if (!supply.Type.Equals(SupplyType.Unknown))
                {
                    supply.PartNumber = GetPartNumber(supply);
                }

                // Colour tests apply only to Toner and run in this order, so the last matching
                // keyword wins; a description containing both "black" and "yellow" ends as Yellow.
                if (supply.Type.Equals(SupplyType.Toner))
                {
                    if ((supply.Description.ToLower().Contains("preto") ||
                        supply.Description.ToLower().Contains("black")))
                    {
                        supply.ColorantValue = "Black";
                    }
                }

                if (supply.Type.Equals(SupplyType.Toner))
                {
                    if ((supply.Description.ToLower().Contains("ciano") ||
                        supply.Description.ToLower().Contains("cyan")))
                    {
                        supply.ColorantValue = "Cyan";
                    }
                }

                if (supply.Type.Equals(SupplyType.Toner) &&
                    supply.Description.ToLower().Contains("magenta"))
                {
                    supply.ColorantValue = "Magenta";
                }

                if (supply.Type.Equals(SupplyType.Toner))
                {
                    if ((supply.Description.ToLower().Contains("amarelo")) ||
                        supply.Description.ToLower().Contains("yellow"))
                    {
                        supply.ColorantValue = "Yellow";
                    }
                }

                // These keyword checks ignore the current type and run in sequence, so a
                // description matching several of them keeps the type set by the last one.
                if (supply.Description.ToLower().Contains("correia transf"))
                {
                    supply.Type = SupplyType.TransferKit;
                }

                if (supply.Description.ToLower().Contains("transferir roletes"))
                {
                    supply.Type = SupplyType.TransferKitRoller;
                }

                if (supply.Description.ToLower().Contains("unidade de coleta de toner"))
                {
                    supply.Type = SupplyType.WasteContainer;
                }

                if (supply.Description.ToLower().Contains("rolete coletor") ||
                    supply.Description.ToLower().Contains("rolete separador"))
                {
                    supply.Type = SupplyType.CleaningKitRoller;
                }
            }

        }

        public override void LoadCountersList()
        {
            // HPDefaultModel fills the list first, and the five counters below are added on top of
            // it through Statistic.AddCounter.
            new HPDefaultModel(_printerDevice).LoadCountersList();

            Counter mono = new Counter(CounterType.PrintsTotalBW)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, mono);

            Counter duplex = new Counter(CounterType.DuplexBW)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.258.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, duplex);

            Counter color = new Counter(CounterType.PrintsTotalColor)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.11.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, color);

            Counter colorFat = new Counter(CounterType.DuplexColor)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, colorFat);

            Counter digitalizado = new Counter(CounterType.ImagesDigitalized)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, digitalizado);

            // Iterates over a copy so Remove does not break the enumeration. The break removes
            // only the first CopyBW found, and a CopyBW added afterwards by HPDuplexEngine is left
            // alone.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type.Equals(CounterType.CopyBW))
                {
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }
            }

            new HPDuplexEngine(_printerDevice).LoadCountersList();

        }

        private string GetPartNumber(Supply supply)
        {
            try
            {
                string partNumber = supply.Description;
                // Example: "Toner preto HP X12A" gives IndexOf 12, then "HP X12A", then "X12A"
                // after Substring(3). Without "HP", IndexOf returns -1, Substring throws and the
                // catch returns an empty string.
                int indexOfHP = partNumber.IndexOf("HP");
                partNumber = partNumber.Substring(indexOfHP, partNumber.Length - indexOfHP);

                // Because the substring starts at "HP", this test always holds. Substring(3)
                // removes "HP" and the character after it.
                if (partNumber.ToLower().Contains("hp"))
                {
                    partNumber = partNumber.Substring(3);
                }

                // A remainder containing "none" in any letter case is treated as having no part
                // number.
                if (partNumber.ToLower().Contains("none"))
                {
                    return "";
                }

                return partNumber;

            }
            catch
            {
                return "";
            }
        }

    }
}
