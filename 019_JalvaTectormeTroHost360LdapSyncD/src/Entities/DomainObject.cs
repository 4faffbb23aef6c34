/*
 * Plain domain record with an ID and a name, referenced by accounts, groups and users.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class DomainObject
    {
        public int DomainObjectID { get; set; }
        public string Name { get; set; }
    }
}
