/*
 * Defines whether a credential's physical access is permanent or expires.
 */
namespace JalvaTec.tormeTro.Common.Metadata.CredentialsImporter
{
    public enum PhysicalAccessType : byte
    {
        Permanent = 0,

        Expirable = 1
    }
}
