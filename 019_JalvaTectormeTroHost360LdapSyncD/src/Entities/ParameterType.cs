/*
 * Selects one of the five parameters that ParameterFactory knows; the values are set explicitly
 * from 0 to 4.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public enum ParameterType
    {
        DataBaseVersion = 0,
        IN_SqlOperationBatchSize = 1,
        AccountsLastID = 2,
        GroupsLastID = 3,
        UsersLastID = 4
    }
}
