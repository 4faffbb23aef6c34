namespace JalvaTec.tormeTro.Host.Business.Events
{
    /// <summary>
    /// One paper input (tray) of the device's Printer-MIB input table (prtInputTable). The current
    /// level is read again through CurrentStatusOID when the paper is checked.
    /// </summary>
    public class PrinterInput
    {
        public int Type { get; set; }

        public int DimUnit { get; set; }

        public int MediaDimFeedDirDeclared { get; set; }

        public int MediaDimXFeedDirDeclared { get; set; }

        public int MediaDimFeedDirChosen { get; set; }

        public int MediaDimXFeedDirChosen { get; set; }

        public int CapacityUnit { get; set; }

        public int MaxCapacity { get; set; }

        /// <summary>
        /// Sheets left; -1 other, -2 unknown, -3 at least one sheet.
        /// </summary>
        public int CurrentLevel { get; set; }

        public string CurrentStatusOID { get; set; }

        public int Status { get; set; }

        public string MediaName { get; set; }

        public string Name { get; set; }

        public string VendorName { get; set; }

        public string Model { get; set; }

        public string Version { get; set; }

        public string SerialNumber { get; set; }

        public string Description { get; set; }

        public int Security { get; set; }

        public int MediaWeight { get; set; }

        public string MediaType { get; set; }

        public string MediaColor { get; set; }

        public int MediaFormParts { get; set; }
    }
}
