/*
 * Device kinds; Printer is 0, so it is the default value.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule
{
    public enum DeviceType
    {
        Printer = 0,
        Android =1,
        iOS = 2,
    }
}
