/*
 * Simplex or duplex scanning; an unset value reads as Simplex.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Enums
{
    public enum ScanMode
    {
        Simplex = 0,
        Duplex = 1
    }
}
