/*
 * Carries a batch ID, user identity and device details, validated with FluentValidation; the
 * nested DeviceCommandValidator checks the device only after NotNull confirms it is present.
 */
using FluentValidation;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.Commands.V2;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Commands
{
    public class FilesCommitedStatusBatchCommand
    {
        public Guid ScanFlowBatchID { get; set; }
        /// <summary>
        /// Destination has no validation rule, so a null or empty value passes.
        /// </summary>
        public String Destination { get; set; }
        public string UserDomain { get; set; }
        public string UserLogon { get; set; }
        
        public DeviceCommand Device { get; set; }
    }

    public class FilesCommitedStatusBatchCommandValidator : AbstractValidator<FilesCommitedStatusBatchCommand>
    {
        public FilesCommitedStatusBatchCommandValidator()
        {
            // NotEmpty rejects the default Guid, so a batch ID that was never set fails.
            RuleFor(d => d.ScanFlowBatchID).NotEmpty().NotNull();

            RuleFor(d => d.UserDomain).NotEmpty().Length(1,255);

            RuleFor(d => d.UserLogon).NotEmpty().Length(1,255);

            RuleFor(d => d.Device).NotNull().SetValidator(new DeviceCommandValidator());
        }
    }
}
