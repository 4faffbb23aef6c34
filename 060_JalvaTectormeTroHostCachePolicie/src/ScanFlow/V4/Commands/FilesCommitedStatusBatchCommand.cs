/*
 * Carries a request to mark a scan-flow batch's files as committed, with the user and device
 * behind it, and validates it with FluentValidation. The batch ID must not be Guid.Empty, and User
 * and Device must be present and pass their own validators.
 */
using FluentValidation;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.Commands.V4;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands
{
    public class FilesCommitedStatusBatchCommand
    {
        public Guid ScanFlowBatchID { get; set; }
        public string Destination { get; set; }
        public DeviceCommand Device { get; set; }
        public UserBatchCommand User { get; set; }
    }

    public class FilesCommitedStatusBatchCommandValidator : AbstractValidator<FilesCommitedStatusBatchCommand>
    {
        public FilesCommitedStatusBatchCommandValidator()
        {
            RuleFor(d => d.ScanFlowBatchID).NotNull().NotEmpty();
            RuleFor(d => d.User).NotNull().SetValidator(new UserBatchCommandValidator());
            RuleFor(d => d.Device).NotNull().SetValidator(new DeviceCommandValidator());
        }
    }
}
