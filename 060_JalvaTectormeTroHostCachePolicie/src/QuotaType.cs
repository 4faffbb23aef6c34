/*
 * Quota kinds: None is 0, and the rest count up implicitly to 3.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public enum QuotaType
    {
        None = 0,
        Printer,
        User,
        Shared,
    }
}
