using FluentValidation;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands
{
    /// <summary>
    /// Comando de entrada de usuário do ScanFlow v3
    /// </summary>
    public class UserBatchCommand
    {
        /// <summary>
        /// Domínio de onde o usuário pertence
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// Login do usuário que realizou a digitalização
        /// </summary>
        public string Logon { get; set; }

        /// <summary>
        /// Email do usuário que realizou a digitalização
        /// </summary>
        public string Email { get; set; }
    }

    /// <summary>
    /// Regras de validação do UserBatchCommand
    /// </summary>
    public class UserBatchCommandValidator : AbstractValidator<UserBatchCommand>
    {
        /// <summary>
        /// Inicializa a instancia de UserBatchCommandValidator
        /// </summary>
        public UserBatchCommandValidator()
        {
            // NotEmpty rejects null, empty and whitespace-only values, so only the upper bound of
            // Length(1, 255) adds a limit. For example, a 256-character domain fails.
            this.RuleFor(d => d.Domain).NotEmpty().Length(1, 255);
            // Email has no rule, so it may be null or malformed and still pass. Logon follows the
            // same 255-character cap as Domain.
            this.RuleFor(d => d.Logon).NotEmpty().Length(1, 255);
        }
    }
}
