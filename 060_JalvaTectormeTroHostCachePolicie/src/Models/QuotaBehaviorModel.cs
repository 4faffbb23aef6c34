/*
 * Quota behaviors with explicit values 0, 1 and 4; 2 and 3 have no name.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.Models
{
    public enum QuotaBehaviorModel
    {
        Disabled = 0,
        Block = 1,
        Info = 4
    }
}
