/*
 * Describes one scan flow as sent to the client: its ID and name, its scan properties, its
 * destination and its steps.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models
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
