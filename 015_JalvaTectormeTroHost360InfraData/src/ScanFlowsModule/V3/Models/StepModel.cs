/*
 * Holds one step of a V3 scan flow: ID, step type, title, instruction, identification, optional
 * file-naming settings and an Order number. Steps arrive as an IEnumerable, and nothing here sorts
 * them by Order.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models
{
    public class StepModel : IStep
    {
        #region IStep

        public int ID { get; set; }

        public StepTypes Type { get; set; }

        public string Title { get; set; }

        public string Instruction { get; set; }

        public string Identification { get; set; }

        public IDigitalizationFileSettings DigitalizationFileSettings { get; set; }

        public int Order { get; set; }

        #endregion
    }
}
