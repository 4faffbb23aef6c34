/*
 * Describes one file in a scan batch, tied to it by ScanFlowBatchID, with source and destination
 * names, type, destination folder and OCR settings that stay null when no value was given.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public class ScanFlowFile
    {
        public int ScanFlowFileID { get; set; }
        public ScanFlowBatch ScanFlowBatch { get; set; }
        public Guid ScanFlowBatchID { get; set; }
        public string FileName { get; set; }
        public string DestinationFileName { get; set; }
        public ScanFlowFileType Type { get; set; }
        public ScanFlowFileDestinationFolder DestinationFolder { get; set; }
        public bool? OCRIsRequired { get; set; }
        public ScanFlowFileOCRLanguage? OCRLanguage { get; set; }
    }
}
