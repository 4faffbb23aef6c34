/*
 * Runs Tesseract OCR on an image file in a given language and returns the result as a FileInfo.
 */
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using System;
using System.IO;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowOcrManager
    {
        FileInfo ApplyTesseractOcrInFile(FileInfo imageFile, String language, ScanFlowSettings scanFlowSettings);
    }
}
