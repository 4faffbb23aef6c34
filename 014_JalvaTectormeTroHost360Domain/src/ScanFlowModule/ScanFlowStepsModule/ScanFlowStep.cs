/*
 * Abstract base for scan flow steps, linked to a flow by reference and by ScanFlowID, and compared
 * by type, PrimaryKeyDC and Order.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule
{
    public abstract class ScanFlowStep
    {
        private ScanFlow _scanFlow;

        public int StepID { get; set; }
        public int PrimaryKeyDC { get; set; }
        public int Order { get; set; }
        public int ScanFlowID { get; set; }
        /// <summary>
        /// Assigning ScanFlow sets ScanFlowID to the flow's ID, or to 0 when cleared.
        /// </summary>
        public ScanFlow ScanFlow
        {
            get { return _scanFlow; }
            set
            {
                if (value == null)
                {
                    ScanFlowID = 0;
                }
                else
                {
                    ScanFlowID = value.ScanFlowID;
                }

                _scanFlow = value;
            }
        }

        /// <summary>
        /// Exact runtime type equality lets overrides cast the argument once this returns true;
        /// StepID and ScanFlowID are not compared.
        /// </summary>
        public virtual bool IsEqual(ScanFlowStep stepToCompare)
        {
            return stepToCompare != null 
                && this.GetType() == stepToCompare.GetType() 
                && this.PrimaryKeyDC == stepToCompare.PrimaryKeyDC 
                && this.Order == stepToCompare.Order;
        }
    }
}
