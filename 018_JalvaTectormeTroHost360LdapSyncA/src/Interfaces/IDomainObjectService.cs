/*
 * Declares removing one domain by its name, or every domain at once.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
    public interface IDomainObjectService
    {
        void RemoveDomain(string domainName);
        void RemoveAllDomains();
    }
}
