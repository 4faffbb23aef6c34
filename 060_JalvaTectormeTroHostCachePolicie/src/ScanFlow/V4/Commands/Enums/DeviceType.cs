/*
 * Device kinds; Printer is 0, so an unset value reads as Printer.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands.Enums
{
    public enum DeviceType
    {
        Printer = 0,
        Android = 1,
        iOS = 2
    }
}
