/*
 * OCR languages stored as a Byte, so values must stay within 0 to 255.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public enum ScanFlowFileOCRLanguage : Byte
    {
        Portuguese = 1,
        English = 2,
        Spanish = 3,
        Italian = 4,
        French = 5,
        Catalan = 6,
        German = 7,
    }
}
