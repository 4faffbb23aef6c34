/*
 * Accepts a files-committed batch command only when its batch ID is not Guid.Empty and its user
 * and device are present and pass their own validators.
 */
using FluentValidation;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.Commands.V3;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands
{
    /// <summary>
    /// Regras de validação do FilesCommitedStatusBatchCommand
    /// </summary>
    public class FilesCommitedStatusBatchCommandValidator : AbstractValidator<FilesCommitedStatusBatchCommand>
    {
        /// <summary>
        /// Inicializa a instancia de FilesCommitedStatusBatchCommandValidator
        /// </summary>
        public FilesCommitedStatusBatchCommandValidator()
        {
            // ScanFlowBatchID is a Guid, so the check that can fail is NotEmpty, which rejects
            // Guid.Empty.
            this.RuleFor(d => d.ScanFlowBatchID).NotNull().NotEmpty();
            // The nested user validator requires Domain and Logon to be 1 to 255 characters each;
            // Email has no rule.
            this.RuleFor(d => d.User).NotNull().SetValidator(new UserBatchCommandValidator()); ;
            // NotNull reports a missing device, and DeviceCommandValidator checks the contents of
            // a device that is present.
            this.RuleFor(d => d.Device).NotNull().SetValidator(new DeviceCommandValidator());
        }
    }
}
