/*
 * One step of a scan flow, with a type, display texts, an identification, optional file settings
 * and an integer Order.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;
using System;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
{
    public class StepModel : IStep
    {
        public int ID { get; set; }
        public StepTypes Type { get; set; }
        public string Title { get; set; }
        public string Instruction { get; set; }
        public string Identification { get; set; }
        /// <summary>
        /// Typed as an interface; the API classes shown map such members to concrete models through
        /// ConcreteTypeConverter.
        /// </summary>
        public IDigitalizationFileSettings DigitalizationFileSettings { get; set; }
        public int Order { get; set; }
    }
}
