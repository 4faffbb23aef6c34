/*
 * Requests a new batch for a scan flow on behalf of a domain user and validates it. A ScanFlowID
 * of 0 is rejected as empty, Logon and DomainName must not be null, empty or whitespace, and
 * DestinationType must be a defined enum value.
 */
using FluentValidation;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands.Enums;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands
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
            RuleFor(sf => sf.ScanFlowID).NotNull().NotEmpty();
            RuleFor(sf => sf.Logon).NotNull().NotEmpty();
            RuleFor(sf => sf.DomainName).NotNull().NotEmpty();
            RuleFor(sf => sf.DestinationType).NotNull().IsInEnum();
        }
    }
}
