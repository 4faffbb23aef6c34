/*
 * Holds one supply of a stored reading; SupplyReading.AreThereDifs compares these field by field
 * except Id and ReadingID.
 */
namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// One supply of a stored reading (a row of SuppliesHistorics).
    /// </summary>
    public class SupplyHistoric
    {
        public SupplyHistoric()
        {
            // Starting strings empty rather than null lets an unset field equal an empty read
            // value in that comparison.
            Description = string.Empty;
            PartNumber = string.Empty;
            SerialNumber = string.Empty;
            ColorValue = string.Empty;
            ClientControlID = string.Empty;
        }

        public int Id { get; set; }

        /// <summary>
        /// SupplyReading.Update sets this to the owning reading's Id.
        /// </summary>
        public int ReadingID { get; set; }

        public int SupplyTypeID { get; set; }

        public string Description { get; set; }

        public string PartNumber { get; set; }

        public string SerialNumber { get; set; }

        public int Capacity { get; set; }

        public string ColorValue { get; set; }

        public int StatusRemain { get; set; }

        public string ClientControlID { get; set; }
    }
}
