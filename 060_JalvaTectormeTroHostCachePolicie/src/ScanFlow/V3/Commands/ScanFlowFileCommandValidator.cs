using FluentValidation;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands
{
    /// <summary>
    /// Regras de validação do ScanFlowFileCommand
    /// </summary>
    public class ScanFlowFileCommandValidator : AbstractValidator<ScanFlowFileCommand>
    {
        /// <summary>
        /// Inicializa a instancia de ScanFlowFileCommandValidator
        /// </summary>
        public ScanFlowFileCommandValidator()
        {
            // NotEmpty rejects Guid.Empty. FileName must be non-blank, while DestinationFileName
            // has no rule and may be null.
            this.RuleFor(sf => sf.ScanFlowBatchID).NotNull().NotEmpty();
            this.RuleFor(sf => sf.FileName).NotNull().NotEmpty();
            // IsInEnum rejects numeric values that match no defined ScanFlowFileType member.
            this.RuleFor(sf => sf.ScanFlowFileType).NotNull().IsInEnum();
        }
    }
}
