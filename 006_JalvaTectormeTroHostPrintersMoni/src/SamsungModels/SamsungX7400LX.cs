/*
 * Adjusts the default Samsung counters for this colour copier model and adds a duplex counter,
 * reading every value from one SNMP table column with the row index appended to _oidCounter.
 * LoadCountersList first lets SamsungDefaultEngine fill the device's CountersList. It then
 * rewrites the SCAN counter from the print, copy and fax duplex rows and the Copy counter from the
 * A3 rows, and finally appends an ELECTRONIC_CABINET_DUPLEX counter. The Get* overrides set
 * capability flags to true without querying the device, and LoadSuppliesList retypes unknown
 * supplies as rollers.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    public class SamsungX7400LX : SamsungStatistics
    {
        /// <summary>
        /// Row numbers from the lists below are appended to this prefix, so row 25 is read from the
        /// OID ending in .7.1.25.
        /// </summary>
        private string _oidCounter = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.";
        /// <summary>
        /// Each of the six duplex lists holds six rows spaced 16 apart. getMonoValues and
        /// getColorValues read the print, copy and fax lists, and some of their rows count twice,
        /// as described on those methods.
        /// </summary>
        private List<int> _printMonoDuplex = new List<int>() { 9, 25, 41, 57, 73, 89 };
        private List<int> _printColorDuplex = new List<int>() { 10, 26, 42, 58, 74, 90 };
        private List<int> _copyMonoDuplex = new List<int>() { 11, 27, 43, 59, 75, 91 };
        private List<int> _copyColorDuplex = new List<int>() { 12, 28, 44, 60, 76, 92 };
        private List<int> _faxMonoDuplex = new List<int>() { 13, 29, 45, 61, 77, 93 };
        private List<int> _faxColorDuplex = new List<int>() { 14, 30, 46, 62, 78, 94 };
        /// <summary>
        /// Rows summed by GetA3Values into the Copy counter. Several rows are also in other lists;
        /// for example, row 25 feeds the SCAN mono sum (doubled), the Copy mono sum and the duplex
        /// counter's mono sum.
        /// </summary>
        private List<int> _a3Mono = new List<int>() { 17, 19, 21, 25, 27, 29, 81, 83, 85, 89, 91, 93 };
        private List<int> _a3Color = new List<int>() { 18, 20, 22, 26, 28, 30, 82, 84, 86, 90, 92, 94 };
        /// <summary>
        /// Summed by LoadCountersList into the ELECTRONIC_CABINET_DUPLEX counter. Rows 31, 32, 95
        /// and 96 are read only through these two lists.
        /// </summary>
        private List<int> _a3MonoDuplex = new List<int>() { 25, 27, 29, 31, 89, 91, 93, 95 };
        private List<int> _a3ColorDuplex = new List<int>() { 26, 28, 30, 32, 90, 92, 94, 96 };
 
        public SamsungX7400LX(Host.Business.PrinterDevice pd)
        {
            // _printerDevice is inherited, and every SNMP read and counter update in this class
            // goes through it, so it has to be set before any Load or Get call.
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            // The default engine has to run first, because the loop below only modifies counters
            // already in CountersList. If it adds no SCAN or Copy counter, none is created here.
            new SamsungDefaultEngine(_printerDevice).LoadCountersList();
            Counter totalDuplex = null;
            foreach (Counter item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.SCAN)
                {
                    // Both helpers reset their field to 0 before summing, so the default engine's
                    // Mono and Color for SCAN are discarded.
                    getMonoValues(item);
                    getColorValues(item);
                    item.Total = item.Mono + item.Color;
                }
                if (item.Type == CounterType.Copy)
                {
                    // The Copy counter's Mono and Color are replaced by the A3 row sums. For
                    // example, if each of the 12 mono rows reads 5, Mono becomes 60.
                    GetA3Values(item);
                    item.Total = item.Mono + item.Color;
                }
            }

            // This counter is built fresh rather than taken from CountersList, and it is added
            // after the loop, so the SCAN and Copy rewrites never touch it.
            totalDuplex = new Counter(CounterType.ELECTRONIC_CABINET_DUPLEX);
            //Colors
            foreach (int item in _a3ColorDuplex)
            {
                totalDuplex.Color += SnmpHelper.GetResponseInt32(_oidCounter + item.ToString(), _printerDevice);
            }
            //Monos
            foreach (int mono in _a3MonoDuplex)
            {
                totalDuplex.Mono += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice);
            }

            // For example, colour rows summing to 40 and mono rows summing to 100 give a Total of
            // 140.
            totalDuplex.Total = totalDuplex.Mono + totalDuplex.Color;
            Statistic.AddCounter(_printerDevice, totalDuplex);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // This runs after the base load, so only entries the base left as Unknown are retyped
            // and every other type is kept.
            foreach (Host.Business.Supplies.Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == Host.Business.Supplies.SupplyType.Unknown)
                {
                    supply.Type = Host.Business.Supplies.SupplyType.ROLLER;
                }
            }
        }

        public override void GetIsColor()
        {
            // This flag is fixed for the model and is set without an SNMP query, as are the other
            // four capability flags below.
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

        /// <summary>
        /// Both fields are reset before summing, so calling this twice does not add to the earlier
        /// values.
        /// </summary>
        private void GetA3Values(Counter c)
        {
            c.Mono = 0;
            foreach (var item in _a3Mono)
            {
                c.Mono += SnmpHelper.GetResponseInt32(_oidCounter + item.ToString(), _printerDevice);
            }
            c.Color = 0;
            foreach (var item in _a3Color)
            {
                c.Color += SnmpHelper.GetResponseInt32(_oidCounter + item.ToString(), _printerDevice);
            }
        }

        /// <summary>
        /// Sums the mono two-sided rows into Mono. Rows 25, 27, 29, 89, 91 and 93 are added
        /// doubled. For example, 4 pages on row 25 add 8.
        /// </summary>
        private void getMonoValues(Counter item)
        {
            item.Mono = 0;

            foreach (int mono in _printMonoDuplex)
            {
                if (mono == 25 || mono == 89)
                {
                    item.Mono += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice) * 2;
                }
                else
                    item.Mono += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice);
            }

            foreach (int mono in _copyMonoDuplex)
            {
                if (mono == 27 || mono == 91)
                {
                    item.Mono += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice) * 2;
                }
                else
                    item.Mono += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice);
            }

            foreach (int mono in _faxMonoDuplex)
            {
                if (mono == 29 || mono == 93)
                {
                    item.Mono += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice) * 2;
                }
                else
                    item.Mono += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice);
            }
        }

        /// <summary>
        /// Same rule as getMonoValues for the colour rows: rows 26, 28, 30, 90, 92 and 94 count
        /// twice.
        /// </summary>
        private void getColorValues(Counter item)
        {
            item.Color = 0;

            foreach (int mono in _printColorDuplex)
            {
                if (mono == 26 || mono == 90)
                {
                    item.Color += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice) * 2;
                }
                else
                    item.Color += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice);
            }

            foreach (int mono in _copyColorDuplex)
            {
                if (mono == 28 || mono == 92)
                {
                    item.Color += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice) * 2;
                }
                else
                    item.Color += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice);
            }

            foreach (int mono in _faxColorDuplex)
            {
                if (mono == 30 || mono == 94)
                {
                    item.Color += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice) * 2;
                }
                else
                    item.Color += SnmpHelper.GetResponseInt32(_oidCounter + mono.ToString(), _printerDevice);
            }
        }
    }
}
