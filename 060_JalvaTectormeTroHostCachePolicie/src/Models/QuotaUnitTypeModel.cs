/*
 * Quota unit kinds numbered 1 to 3, so the zero default has no name.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.Models
{
    public enum QuotaUnitTypeModel
    {
        TotalPages = 1,
        Color = 2,
        Currency = 3
    }
}
