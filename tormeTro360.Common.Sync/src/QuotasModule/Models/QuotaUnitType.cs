namespace tormeTro360.Common.Sync.Domain.QuotasModule.Models
{
    /// <summary>
    /// Unit of quota balances: total pages, colour and mono pages, or money.
    /// </summary>
    public enum QuotaUnitType
    {
        Pages = 1,
        ColorAndMonochrome = 2,
        Currency = 4
    }
}
