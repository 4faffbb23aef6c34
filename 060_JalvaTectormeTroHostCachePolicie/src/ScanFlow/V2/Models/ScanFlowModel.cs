/*
 * Transport form of one scan flow: ID, name, scan properties, destination, and steps already
 * sorted by their order.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models
{
    public class ScanFlowModel
    {
        public int ScanFlowID { get; set; }
        public string Name { get; set; }
        public ScanPropertiesModel ScanProperties { get; set; }
        public ScanFlowDestinationModel Destination { get; set; }
        public List<ScanFlowStepModel> Steps { get; set; }
    }
}
