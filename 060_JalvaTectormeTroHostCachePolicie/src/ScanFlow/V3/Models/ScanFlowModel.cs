/*
 * Holds one scan flow as sent to clients: its ID and name, scan properties, destination and
 * ordered steps.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models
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
