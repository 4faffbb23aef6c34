/*
 * Receives printer device group data from PrinterDeviceGroupJsonParser: flat costs for scan, fax
 * and three levels, plus per-paper-size mono, colour and duplex costs in PaperSizeList. The group
 * class is internal, so only this assembly can read the parser's result as typed objects;
 * PaperSizeList is public.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
    internal class WsPrinterDeviceGroup
    {
        public int PrinterDeviceGroupID { get; set; }
        public string PrinterDeviceGroupName { get; set; }
        public decimal CostScan { get; set; }
        public decimal CostSentFax { get; set; }
        public int CostColorLevelID { get; set; }
        public decimal CostLevel1 { get; set; }
        public decimal CostLevel2 { get; set; }
        public decimal CostLevel3 { get; set; }
        public bool IsDefault { get; set; }
        public List<PaperSizeList> PaperSizeList { get; set; }
    }

    public class PaperSizeList
    {
        public int PaperSizeID { get; set; }
        public decimal CostMono { get; set; }
        public decimal CostColor { get; set; }
        public decimal CostDuplexMono { get; set; }
        public decimal CostDuplexColor { get; set; }
    }
}
