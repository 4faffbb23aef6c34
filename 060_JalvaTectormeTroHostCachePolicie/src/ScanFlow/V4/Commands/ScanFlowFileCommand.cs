/*
 * Describes one file added to a scan-flow batch and validates it, tying the OCR settings to the
 * file type and the file name.
 */
using FluentValidation;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands
{
    public class ScanFlowFileCommand
    {
        public Guid ScanFlowBatchID { get; set; }
        public string FileName { get; set; }
        public string DestinationFileName { get; set; }
        public ScanFlowFileType ScanFlowFileType { get; set; }
        public bool OCRIsRequired { get; set; }
        public ScanFlowFileOCRLanguage? OCRLanguage { get; set; }
    }

    public class ScanFlowFileCommandValidator : AbstractValidator<ScanFlowFileCommand>
    {
        public ScanFlowFileCommandValidator()
        {
            RuleFor(sf => sf.ScanFlowBatchID).NotNull().NotEmpty();
            RuleFor(sf => sf.FileName).NotNull().NotEmpty();
            RuleFor(sf => sf.ScanFlowFileType).NotNull().IsInEnum();

            When(sf => sf.ScanFlowFileType == Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.ScanFlowFileType.Scan, () =>
            {
                RuleFor(sf => sf.OCRIsRequired).NotNull();
                // Only Scan files that need OCR must name a defined language; a Scan file with
                // OCRIsRequired false may leave OCRLanguage null.
                RuleFor(sf => sf.OCRLanguage).NotNull().IsInEnum().When(sf => sf.OCRIsRequired);
            });

            When(sf => sf.OCRIsRequired, () =>
            {
                RuleFor(sf => sf.ScanFlowFileType).Equal(Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.ScanFlowFileType.Scan);
                // The check ignores case, so report.PDF passes while report.tif fails; the null
                // guard keeps EndsWith from throwing, since the separate NotNull rule on FileName
                // does not stop this rule from running.
                RuleFor(sf => sf.FileName).Must(fn => fn != null && fn.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase));
            });
        }
    }
}
