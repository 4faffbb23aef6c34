/*
 * Kinds of quota holder, numbered from one: Account 1, UserGroup 2, User 3.
 */
namespace JalvaTec.tormeTro.Common.Metadata.QuotasData2
{
    public enum ObjectsQuotaTypes { Account = 1, UserGroup, User }
}
