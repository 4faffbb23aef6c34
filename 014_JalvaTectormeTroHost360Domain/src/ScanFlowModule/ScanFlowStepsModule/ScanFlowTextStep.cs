/*
 * Step with the same fields and comparison as the numeric step, but a distinct type, so a text
 * step and a numeric step never compare equal.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule
{
    public class ScanFlowTextStep : ScanFlowStep
    {
        public string Title { get; set; }
        public string Identification { get; set; }
        public bool HasDigitalization { get; set; }
        public bool? AutomaticFileName { get; set; }
        public string CustomFileName { get; set; }
        public ScanFlowDigitalizationStepOcrType? DigitalizationStepOcrType { get; set; }

        /// <summary>
        /// The base checks run first, so the casts succeed. Nullable AutomaticFileName treats null
        /// and false as different, and DigitalizationStepOcrType is not compared.
        /// </summary>
        public override bool IsEqual(ScanFlowStep stepToCompare)
        {
            return base.IsEqual(stepToCompare)
                   && string.Equals(Title, ((ScanFlowTextStep)stepToCompare).Title)
                   && string.Equals(Identification, ((ScanFlowTextStep)stepToCompare).Identification)
                   && HasDigitalization == ((ScanFlowTextStep)stepToCompare).HasDigitalization
                   && AutomaticFileName == ((ScanFlowTextStep)stepToCompare).AutomaticFileName
                   && string.Equals(CustomFileName, ((ScanFlowTextStep)stepToCompare).CustomFileName);
        }
    }
}
