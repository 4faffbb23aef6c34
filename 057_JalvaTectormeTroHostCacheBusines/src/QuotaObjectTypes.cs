/*
 * Quota object kinds, each given its own bit value: 1, 2 and 4.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business
{
    public enum QuotaObjectTypes
    {
        Users = 1,         // 00001
        Shared = 2,        // 00010
        Printers = 4       // 00100
    }
}
