/*
 * Error codes whose values equal the HTTP status codes 400 and 500.
 */
namespace JalvaTec.tormeTro.Host.Domain.Exceptions.Errors
{
    public enum ErrorCode
    {
        BadRequest = 400,
        InternalServerError = 500,
    }
}
