/*
 * Error codes whose numeric values match HTTP statuses 500 and 400.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.Models
{
    public enum ErrorCodes
    {
        InternalServerError = 500,
        BadRequest = 400
    }
}
