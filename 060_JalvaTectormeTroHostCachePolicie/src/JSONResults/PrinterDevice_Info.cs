/*
 * Defines two data shapes. MobileInfo holds totals of pages, cost, jobs, printers and machines,
 * plus composite counts, per-job-type counts, environmental impact values and page totals for the
 * current and two previous months. PrinterDeviceInfo is a result envelope around a PrinterDevice,
 * with name, version and result preset.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ServiceHelper;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults
{
    public class MobileInfo
    {
        public Int32 TotalPagesMono { get; set; }
        public Int32 TotalPagesColor { get; set; }
        /// <summary>
        /// Mono cost is a double, so it can hold fractions, while color cost is an Int32.
        /// </summary>
        public double TotalCostMono { get; set; }
        public Int32 TotalCostColor { get; set; }
        public Int32 TotalJobs { get; set; }
        public Int32 TotalPrinters { get; set; }
        public Int32 TotalMachines { get; set; }
        public Int32 CompositeColor { get; set; }
        public Int32 CompositeDuplex { get; set; }
        public Int32 CompositeNotA4 { get; set; }
        public Int32 CompositeOutTime { get; set; }
        public Int32 JobTypePrint { get; set; }
        public Int32 JobTypeCopy { get; set; }
        public Int32 JobTypeFax { get; set; }
        public Int32 JobTypeDigitizing { get; set; }
        public double ImpactTree { get; set; }
        public double ImpactCarbonDioxide { get; set; }
        public double ImpactWater { get; set; }
        public double ImpactEnergy { get; set; }
        public Int32 TotalPagesCurrentMonth { get; set; }
        public Int32 TotalPagesOneMonthAgo { get; set; }
        public Int32 TotalPagesTwoMonthsAgo { get; set; }
    }

    class PrinterDeviceInfo
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        /// <summary>
        /// The constructor leaves this null, so callers must assign the device before serializing.
        /// </summary>
        public Host.Business.PrinterDevice printerDevice { get; set; }

        public PrinterDeviceInfo()
        {
            objectName = "PrinterDevice_Info";
            version = "1.0.0";
            result = "sucess";
        }
    }
}
