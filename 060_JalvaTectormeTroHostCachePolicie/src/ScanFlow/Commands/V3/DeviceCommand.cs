/*
 * Holds a device's details and the FluentValidation rules it must pass: AddressName and
 * Manufacturer are required, while SerialNumber and Model are checked only when supplied.
 */
using FluentValidation;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands.Enums;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.Commands.V3
{
    public class DeviceCommand
    {
        public string SerialNumber { get; set; }
        public string AddressName { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public DeviceType DeviceType { get; set; }
    }

    public class DeviceCommandValidator : AbstractValidator<DeviceCommand>
    {
        public DeviceCommandValidator()
        {
            // When applies to both rules before it, so null or "" skips them, while "  " fails
            // NotEmpty and a 51-character serial fails Length.
            RuleFor(d => d.SerialNumber).NotEmpty().Length(1, 50).When(d => !string.IsNullOrEmpty(d.SerialNumber));

            RuleFor(d => d.AddressName).NotEmpty().Length(1, 50);

            RuleFor(d => d.Model).NotEmpty().Length(1, 100).When(d => !string.IsNullOrEmpty(d.Model));
            RuleFor(d => d.Manufacturer).NotEmpty().Length(1, 100);

            // IsInEnum rejects any number cast to DeviceType that is not a declared member.
            RuleFor(d => d.DeviceType).NotNull().IsInEnum();
        }
    }
}
