/*
 * Printer event kinds with fixed, non-contiguous numbers (7 to 9, then 12 to 15). Any other
 * integer cast here has no name.
 */
namespace JalvaTec.tormeTro.Host.Business.Events.Enums
{
    public enum EventType
    {
        PrinterOffline      = 7,
        PrinterNoPaper      = 8,
        PrinterNoTonner     = 9,
        PrinterJammed       = 12,
        PrinterOtherProblem = 13,
        PrinterWarningProblem = 14,
        PrinterCriticalWarning  = 15
    }
}
