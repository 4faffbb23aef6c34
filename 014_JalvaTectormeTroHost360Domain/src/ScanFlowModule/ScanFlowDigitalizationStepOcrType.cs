/*
 * Whether a step's OCR is optional or required, stored as a Byte.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public enum ScanFlowDigitalizationStepOcrType : Byte
    {
        Optional = 0,
        Required = 1,
    }
}
