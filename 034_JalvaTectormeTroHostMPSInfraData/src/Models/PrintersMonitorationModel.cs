/*
 * Printer monitoring selection tied to a synchronization ID: addresses to monitor, addresses to
 * ignore and serial numbers to ignore. Each entry carries a Removed flag.
 */
using System.Collections.Generic;
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class PrintersMonitorationModel
    {
        public int SynchronizationID { get; set; }
        public List<AddressModel> AddressesToMonitor { get; set; }
        public List<AddressModel> AddressesToIgnore { get; set; }
        public List<SerialNumberModel> SerialNumbersToIgnore { get; set; }

        /// <summary>
        /// All three lists start out empty, so code can add to them or loop over them without null
        /// checks when nothing has been set.
        /// </summary>
        public PrintersMonitorationModel()
        {
            AddressesToMonitor = new List<AddressModel>();
            AddressesToIgnore = new List<AddressModel>();
            SerialNumbersToIgnore = new List<SerialNumberModel>();
        }
    }
}
