/*
 * One V1 scan flow step with type, title, instruction, identification and file-naming settings;
 * Order is a plain integer carried beside the ID.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1.Models
{
    public class StepModel : IStep
	{
		public int ID { get; set; }
		public StepTypes Type { get; set; }
		public string Title { get; set; }
		public string Instruction { get; set; }
		public string Identification { get; set; }
		public IDigitalizationFileSettings DigitalizationFileSettings { get; set; }
		public int Order { get; set; }
	}
}
