/*
 * Holds a file's identifier and name together with the file's content in a MemoryStream.
 */
using System.IO;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK
{
    public class ScanFlowFileStreamSdkModel
    {
        public int ScanFlowFileID { get; set; }       
        public string FileName { get; set; }
        public MemoryStream MemoryStream { get; set; }
    }
}
