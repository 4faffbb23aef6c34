/*
 * Lists the directory access methods that the bind code chooses its connection path from.
 */
namespace JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects
{
    public enum DirectoryProtocols
    {
        Local = 1,
        WinNT = 2,
        LDAP = 3,
        NCS = 4,
        OpenLDAP = 5,//ADLDS
        LDAPS = 6
    }
}
