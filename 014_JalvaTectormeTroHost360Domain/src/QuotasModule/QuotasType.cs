/*
 * What a quota applies to: a printer, a user or an account.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule
{
    public enum QuotasType
    {
        Printer = 1,
        User = 2,
        Account = 4
    }
}
