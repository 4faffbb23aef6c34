/*
 * Cost tables held as Json.NET data. AccessCosts lists printer devices and device groups, and each
 * device points to its group through the shared printerDeviceGroupID. Each group holds scan and
 * sent-fax costs plus a list of page costs per paper size, split into mono, color and their duplex
 * variants. Constructors start the lists empty and the device strings as "", so serialized output
 * has no nulls there.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class AccessCosts
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public int    lastCostsSyncId { get; set; }
        public int    lastPrinterUpdateId { get; set; }
        [JsonProperty("printerDevices")]
        public List<PrinterDevicesCost> printerDevices { get; set; }
        [JsonProperty("printerDeviceGroups")]
        public List<PrinterDeviceGroupsCost> printerDeviceGroups { get; set; }

        public AccessCosts()
        {
            this.objectName = "Access_Costs";
            this.version = "1.0.0";
            this.printerDevices = new List<PrinterDevicesCost>();
            this.printerDeviceGroups = new List<PrinterDeviceGroupsCost>();
        }

    }

    public class PrinterDevicesCost
    {
        public string serialNumber { get; set; }
        public string macAddress { get; set; }
        public string address { get; set; }
        public int printerDeviceGroupID { get; set; }

        public PrinterDevicesCost()
        {
            this.serialNumber = "";
            this.macAddress = "";
            this.address = "";
        }
    }

    /// <summary>
    /// isDefault marks a group; nothing here enforces that only one group has it, or that
    /// paperSizeID values within paperSizeList are unique.
    /// </summary>
    public class PrinterDeviceGroupsCost
    {
        public int printerDeviceGroupID { get; set; }
        public decimal costScan { get; set; }
        public decimal costSentFax { get; set; }
        public bool isDefault { get; set; }
        [JsonProperty("paperSizeList")]
        public List<PaperSizeCost> paperSizeList { get; set; }

        public PrinterDeviceGroupsCost()
        {
            this.paperSizeList = new List<PaperSizeCost>();
        }
    }

    public class PaperSizeCost
    {
        public int paperSizeID { get; set; }
        public decimal costMono { get; set; }
        public decimal costColor { get; set; }
        public decimal costDuplexMono { get; set; }
        public decimal costDuplexColor { get; set; }
    }
}
