/*
 * Scan color modes; BlackAndWhite is 0, so it is the default value.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public enum ColorMode
    {
        BlackAndWhite = 0,
        GrayScale = 1,
        Color = 2,
    }
}
