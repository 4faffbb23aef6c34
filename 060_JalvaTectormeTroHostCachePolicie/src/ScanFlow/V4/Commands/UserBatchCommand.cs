/*
 * Identifies the user in a batch request; Domain and Logon must be 1 to 255 characters and not
 * blank, while Email has no rule and may be null.
 */
using FluentValidation;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands
{
    public class UserBatchCommand
    {
        public string Domain { get; set; }
        public string Logon { get; set; }
        public string Email { get; set; }
    }

    public class UserBatchCommandValidator : AbstractValidator<UserBatchCommand>
    {
        public UserBatchCommandValidator()
        {
            RuleFor(d => d.Domain).NotEmpty().Length(1, 255);
            RuleFor(d => d.Logon).NotEmpty().Length(1, 255);
        }
    }
}
