/*
 * Step that carries a title, identification and file naming options for digitizing, compared field
 * by field on top of the base step checks.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule
{
    public class ScanFlowDigitalizationStep : ScanFlowStep
    {
        public string Title { get; set; }
        public string Identification { get; set; }
        public bool AutomaticFileName { get; set; }
        public string CustomFileName { get; set; }
        public ScanFlowDigitalizationStepOcrType? DigitalizationStepOcrType { get; set; }

        /// <summary>
        /// base.IsEqual runs first and checks the runtime type, so the casts below cannot fail.
        /// Strings compare case-sensitively, and DigitalizationStepOcrType is not compared.
        /// </summary>
        public override bool IsEqual(ScanFlowStep stepToCompare)
        {
            return base.IsEqual(stepToCompare)
                   && string.Equals(Title, ((ScanFlowDigitalizationStep) stepToCompare).Title)
                   && string.Equals(Identification, ((ScanFlowDigitalizationStep) stepToCompare).Identification)
                   && AutomaticFileName == ((ScanFlowDigitalizationStep) stepToCompare).AutomaticFileName
                   && string.Equals(CustomFileName, ((ScanFlowDigitalizationStep) stepToCompare).CustomFileName);
        }
    }
}
