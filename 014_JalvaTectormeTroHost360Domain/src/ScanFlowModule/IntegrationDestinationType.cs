/*
 * How a flow integrates; NotApply is 0, the default value.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public enum IntegrationDestinationType
    {
        NotApply = 0, 
        Folder = 1,
        Ftp = 2,
        Api = 3
    }
}
