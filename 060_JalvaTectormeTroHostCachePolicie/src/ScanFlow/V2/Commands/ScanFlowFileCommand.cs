/*
 * Identifies a file within a batch by batch ID, file names and a file type, and validates it with
 * FluentValidation.
 */
using FluentValidation;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Commands
{

    public class ScanFlowFileCommand
    {
        public Guid ScanFlowBatchID { get; set; }
        public String FileName { get; set; }

        public String DestinationFileName { get; set; }

        public ScanFlowFileType ScanFlowFileType { get; set; }
    }

    public class ScanFlowFileCommandValidator : AbstractValidator<ScanFlowFileCommand>
    {
        public ScanFlowFileCommandValidator()
        {
            RuleFor(sf => sf.ScanFlowBatchID).NotEmpty().NotNull();

            // NotEmpty on its own already rejects null, empty and whitespace-only names;
            // DestinationFileName has no rule and may be null.
            RuleFor(sf => sf.FileName).NotEmpty().NotNull();

            RuleFor(sf => sf.ScanFlowFileType).NotNull().IsInEnum();
        }
    }
}
