/*
 * Kind of batch file: a scan or an XML file.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public enum ScanFlowFileType
    {
        Scan = 1,
        Xml = 2,
    }
}
