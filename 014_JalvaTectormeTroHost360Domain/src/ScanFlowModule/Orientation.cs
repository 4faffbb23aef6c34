/*
 * Page orientation; Portrait is 0 and so is the default value.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public enum Orientation
    {
        Portrait = 0,
        Landscape = 1
    }
}
