/*
 * Identifies one scan-flow batch by its ID; the validator rejects Guid.Empty, which is also what
 * an unset ScanFlowBatchID holds.
 */
using FluentValidation;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands
{
    public class ScanFlowBatchCommand
    {
        public Guid ScanFlowBatchID { get; set; }
    }

    public class ScanFlowBatchCommandValidator : AbstractValidator<ScanFlowBatchCommand>
    {
        public ScanFlowBatchCommandValidator()
        {
            RuleFor(sf => sf.ScanFlowBatchID).NotNull().NotEmpty();
        }
    }
}
