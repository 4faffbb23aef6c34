/*
 * Holds the user and scan-flow selection used to start a batch, with a FluentValidation rule on
 * each field.
 */
using FluentValidation;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Commands.Enums;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Commands
{
    public class StartBatchCommand
    {
        public string Logon { get; set; }
        public string DomainName { get; set; }
        public int ScanFlowID { get; set; }
        public DestinationType DestinationType { get; set; }
    }

    public class StartBatchCommandValidator : AbstractValidator<StartBatchCommand>
    {
        public StartBatchCommandValidator()
        {
            // For an int, NotEmpty rejects only 0: a ScanFlowID of 0 fails, while 7 or -1 pass.
            RuleFor(sf => sf.ScanFlowID).NotEmpty().NotNull();

            RuleFor(sf => sf.Logon).NotEmpty().NotNull();

            RuleFor(sf => sf.DomainName).NotEmpty().NotNull();

            // IsInEnum fails for numbers that have no DestinationType member.
            RuleFor(sf => sf.DestinationType).NotNull().IsInEnum();
        }
    }
}
