/*
 * Reads Alaris device data over SNMP. GetAlarisInstance sets up the static tracer, fills
 * printerDevice.Model from the system description and returns an AlarisDefaultModel for the
 * device. The overrides here read three hour-based supplies, page and uptime counters, the serial
 * number and a two-part firmware string. _trace is assigned only by GetAlarisInstance, so that
 * call must come before any member that writes to it. All instances share the tracer that the
 * latest call created.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    public abstract class AlarisStatistics : Statistic
    {
        private static TraceHelper _trace;
        internal static AlarisStatistics GetAlarisInstance(PrinterDevice printerDevice, PrinterCustomFeatures customFeatures)
        {
            if (customFeatures != null)
                _trace = new TraceHelper("Monitoration", printerDevice.IpAddressResolved, customFeatures.EnableTrace);
            else
                _trace = new TraceHelper("Monitoration", printerDevice.IpAddressResolved);

            // LoadModelName makes its SNMP read outside its try, so if that read throws, the
            // exception leaves this factory and no instance is returned.
            LoadModelName(printerDevice);

            return new AlarisModels.AlarisDefaultModel(printerDevice);
        }

        public override void LoadSuppliesList()
        {
            Supply supply1 = new Supply(SupplyType.Storage);
            supply1.Description = "Front lamp hours";
            // The SNMP read is evaluated before ConvertMillisecondToHours is entered, so an
            // exception from it is not caught there and leaves LoadSuppliesList. For each of the
            // three supplies, Level mirrors StatusRemain.
            supply1.StatusRemain = ConvertMillisecondToHours(SnmpHelper.GetResponseInt32("1.3.6.1.2.1.25.6.1.0", _printerDevice));
            supply1.Level = supply1.StatusRemain;
            supply1.ColorantValue = "noApply";
            supply1.MaxCapacity = -2;
            AddSupply(_printerDevice, supply1);

            Supply supply2 = new Supply(SupplyType.Storage);
            supply2.Description = "Rear lamp hours";
            supply2.StatusRemain = ConvertMillisecondToHours(SnmpHelper.GetResponseInt32("1.3.6.1.2.1.25.6.2.0", _printerDevice));
            supply2.Level = supply2.StatusRemain;
            supply2.ColorantValue = "noApply";
            supply2.MaxCapacity = -2;
            AddSupply(_printerDevice, supply2);

            Supply supply3 = new Supply(SupplyType.Storage);
            supply3.Description = "Transport hours";
            supply3.StatusRemain = ConvertMillisecondToHours(SnmpHelper.GetResponseInt32("1.3.6.1.2.1.25.1.1.0", _printerDevice));
            supply3.Level = supply3.StatusRemain;
            supply3.ColorantValue = "noApply";
            supply3.MaxCapacity = -2;
            AddSupply(_printerDevice, supply3);
        }

        public override string GetSerialNumber()
        {
            try
            {
                return SnmpHelper.GetResponse("1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            }
            catch
            {
                _trace.Write("get serialnumber failed");
                return "";
            }
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Two reads are joined with "¬", giving for example "Firmware A¬CD Version B". If
                // either read throws, the result is an empty string.
                return "Firmware " + SnmpHelper.GetResponse("1.3.6.1.2.1.25.6.3.1.2.1", _printerDevice).ToString() + "¬" + "CD Version " + SnmpHelper.GetResponse("1.3.6.1.2.1.25.6.3.1.2.2", _printerDevice).ToString();
            }
            catch
            {
                _trace.Write("get firmware failed");
                return "";
            }
        }

       public override void LoadCountersList()
        {
            // One read feeds both Pages and Pages_Total, and it sits outside the try. Only the
            // uptime counter is optional: if it fails, a trace is written and the two page
            // counters stay added.
            int Total = SnmpHelper.GetResponseInt32("1.3.6.1.2.1.43.10.2.1.4.1", _printerDevice);
            Counter counter1 = new Counter(CounterType.Pages) { Total = Total };
            AddCounter(_printerDevice, counter1);

            Counter counter2 = new Counter(CounterType.Pages_Total) { Total = Total};
            AddCounter(_printerDevice, counter2);

            try
            {
                Counter counter3 = new Counter(CounterType.Hours_By_Life_Time) { Total = ConvertMillisecondToHours(SnmpHelper.GetResponseInt32("1.3.6.1.2.1.1.3.0", _printerDevice)) };
                AddCounter(_printerDevice, counter3);
            }
            catch
            {
                _trace.Write("get Powered_on failed");
            }
        }

        private static int ConvertMillisecondToHours(decimal milliseconds)
        {
            try
            {
                // Multiplying by 10 treats the input as hundredths of a second. For example,
                // 360000 becomes 3600000 ms, which is exactly 1 hour.
                milliseconds = decimal.Multiply(milliseconds, 10);
                double result = TimeSpan.FromMilliseconds(Convert.ToDouble(milliseconds)).TotalHours;
                _trace.Write("millisegundos obtidos: (" + milliseconds.ToString() + ") | Convertido: " + result.ToString());

                // Math.Round uses banker's rounding by default, so 2.5 hours gives 2 and 3.5 gives
                // 4. Any exception above yields 0.
                return (int)(Math.Round(result));
            }
            catch
            {
                return 0;
            }
        }

        private static void LoadModelName(PrinterDevice printerDevice)
        {
            string modelName = SnmpHelper.GetResponse("1.3.6.1.2.1.1.1.0", printerDevice).ToString();

            try
            {
                // Keeps the text after the first comma and removes the commas, so "Scanner, M1"
                // becomes " M1" with its leading space. With no comma, IndexOf returns -1,
                // Substring throws, and the catch stores the whole string.
                printerDevice.Model = modelName.Substring(modelName.IndexOf(',')).Replace(",", "");
                _trace.Write("Alaris model: " + printerDevice.Model);
            }
            catch
            {
                _trace.Write("modelName fora do padrão: " + modelName);
                printerDevice.Model = modelName;
            }
        }
    }
}
