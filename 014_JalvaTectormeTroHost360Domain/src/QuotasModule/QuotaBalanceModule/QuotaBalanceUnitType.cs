/*
 * Units a quota balance is kept in; the values are distinct powers of two.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule
{
    public enum QuotaBalanceUnitType
    {
        TotalPages = 1,
        Color = 2,
        Currency = 4,
    }
}
