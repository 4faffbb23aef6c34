/*
 * Classifies host API exceptions as unknown (0) or as host API not found.
 */
namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    public enum HostApiExceptionType
    {
        Unknown = 0,
        HostApiNotFound = 1
    }
}
