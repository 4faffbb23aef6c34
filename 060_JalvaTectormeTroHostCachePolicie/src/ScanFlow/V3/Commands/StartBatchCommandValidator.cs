using FluentValidation;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands
{
    /// <summary>
    /// Regras de validação do StartBatchCommand
    /// </summary>
    public class StartBatchCommandValidator : AbstractValidator<StartBatchCommand>
    {
        /// <summary>
        /// Inicializa a instancia de StartBatchCommandValidator
        /// </summary>
        public StartBatchCommandValidator()
        {
            // For an int, NotNull always passes; NotEmpty rejects zero, so a ScanFlowID of 0 fails
            // validation.
            this.RuleFor(sf => sf.ScanFlowID).NotNull().NotEmpty();
            this.RuleFor(sf => sf.Logon).NotNull().NotEmpty();
            this.RuleFor(sf => sf.DomainName).NotNull().NotEmpty();
            // IsInEnum rejects any cast integer that is not a defined DestinationType member.
            this.RuleFor(sf => sf.DestinationType).NotNull().IsInEnum();
        }
    }
}
