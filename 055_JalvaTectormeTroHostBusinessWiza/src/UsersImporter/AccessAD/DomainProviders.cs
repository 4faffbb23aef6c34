/*
 * Three provider kinds numbered from one, so the default value zero matches no named member.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD
{
    public enum DomainProviders
    {
        WinNT = 1,
        LDAP = 2,
        OpenLDAP = 3
    }
}
