/*
 * SDK file kinds numbered from 1, so a zero value has no name.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK.Enums
{
    public enum ScanFlowSdkFileType
    {
        Scan = 1,
        Xml = 2
    }
}
