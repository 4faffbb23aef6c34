/*
 * Selects the directory back end; GetConection parses these names from strings.
 */
namespace JalvaTec.tormeTro.Host.Cache.ActiveDirectoryManager.ActiveDirectory;

public enum DomainProviders
{
    WinNT = 1,
    LDAP = 2,
    OpenLDAP = 3
}
