/*
 * Gets and sets a stored last ID value of type T.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface ICodeGeneratedIDEntity<T>
    {
        T GetLastID();
        void SetLastID(T lastIDValue);
    }
}
