using FluentValidation;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands
{
    /// <summary>
    /// Regras de validação do ScanFlowBatchCommand
    /// </summary>
    public class ScanFlowBatchCommandValidator : AbstractValidator<ScanFlowBatchCommand>
    {
        /// <summary>
        /// Inicializa a instancia de ScanFlowBatchCommandValidator
        /// </summary>
        public ScanFlowBatchCommandValidator() => this.RuleFor(sf => sf.ScanFlowBatchID).NotNull().NotEmpty();
    }
}
