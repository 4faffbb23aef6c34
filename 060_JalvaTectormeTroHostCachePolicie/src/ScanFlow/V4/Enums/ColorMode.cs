/*
 * Scan color modes 0 to 2; an unset value reads as BlackAndWhite.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Enums
{
    public enum ColorMode
    {
        BlackAndWhite = 0,
        GrayScale = 1,
        Color = 2
    }
}
