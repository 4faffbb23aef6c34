using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikFS1035MFP : JalrovikStatistics
    {
        public JalrovikFS1035MFP(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Counters are loaded through JalrovikKM1820 on the same device, and the base class
            // loader is skipped.
            JalrovikKM1820 km = new JalrovikKM1820(PrinterDevice);
            km.LoadCountersList();

            foreach (Counter counter in PrinterDevice.CountersList)
            {
                if (counter.Type == CounterType.TotalBlackAndWhiteCopies)
                {
                    // Only Mono is cleared. Color and Total keep the values from JalrovikKM1820.
                    counter.Mono = 0;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }


    }
}
