/*
 * Wraps a batch ID for a command. Its validator fails when the ID is left at the default Guid,
 * because NotEmpty rejects default values.
 */
using FluentValidation;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Commands
{
    public class ScanFlowBatchCommand
    {
        public Guid ScanFlowBatchID { get; set; }
    }

    public class ScanFlowBatchCommandValidator : AbstractValidator<ScanFlowBatchCommand>
    {
        public ScanFlowBatchCommandValidator()
        {
            RuleFor(sf => sf.ScanFlowBatchID).NotEmpty().NotNull();
        }
    }
}
