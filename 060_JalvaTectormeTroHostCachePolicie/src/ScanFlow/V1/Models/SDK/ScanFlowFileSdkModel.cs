/*
 * Describes one batch file by its numeric identifier, its file-type enum value and its file name.
 */
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK.Enums;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK
{
    public class ScanFlowFileSdkModel
    {
        public int ScanFlowFileID { get; set; }
        public ScanFlowSdkFileType Type { get; set; }
        public string FileName { get; set; }
    }
}
