/*
 * Abstract base for a scan flow member that refers to its flow by reference and by ScanFlowID.
 * Setting ScanFlow writes ScanFlowID, or 0 when cleared. ScanFlowPrimarykeyDC is a separate value
 * that the setter never touches.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule
{
    public abstract class ScanFlowMember
    {
        private ScanFlow _scanFlow;

        public int ScanFlowMemberID { get; set; }
        public int ScanFlowPrimarykeyDC { get; set; }
        public int ScanFlowID { get; set; }
        public int PrimaryKeyDC { get; set; }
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
        
    }
}
