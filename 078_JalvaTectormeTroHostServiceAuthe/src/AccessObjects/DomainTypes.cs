/*
 * Tells a local domain apart from an integrated one.
 */
namespace JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects
{
    public enum DomainTypes
    {
        Local = 1,
        Integrado = 2
    }
}
