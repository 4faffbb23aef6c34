/*
 * Single- or double-sided scanning; Simplex is 0, the default.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public enum ScanMode
    {
        Simplex=0,
        Duplex=1,
    }
}
