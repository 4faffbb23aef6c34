using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// The agents API could not be reached or refused the request.
    /// </summary>
    public class ServiceUnavailableException : BusinessException
    {
        public ServiceUnavailableException(string message = "The API Agents was unavailable. Please, try again later.")
            : base(ErrorCodes.ServiceUnavailable, message)
        {
        }
    }
}
