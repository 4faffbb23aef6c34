/*
 * Flat record of one directory account, filled by the user search methods; fields never assigned
 * stay null.
 */
namespace JalvaTec.tormeTro.Host.Cache.ActiveDirectoryManager.ActiveDirectory;

public struct UserProperties
{
    public string organizationUnit;
    public string name;
    public string login;
    public string mail;
    public string domainName;
    public string fullDN;
    public string ScanDirectory;
}
