/*
 * Enumerates the test file kinds, including three SNMP walk layouts and HTTP, NPAP and spreadsheet
 * kinds.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.Harmonies.Utils
{
    public enum TestFileType
    {
        SNMP_Walk_Probe,
        SNMP_Walk_Utilg,
        SNMP_Walk_Reasoning,
        HTTP_JSON,
        NPAP,
        HTTP_XML,
        ExcellSemFormataçao
    }
}
