using System.Collections.Generic;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    /// <summary>
    /// Outcome of an API call as the services see it: successful when the call reported no error.
    /// </summary>
    internal class ApiResponse
    {
        public List<ApiError> Errors { get; set; }

        public bool Success => Errors == null || Errors.Count == 0;
    }

    /// <summary>
    /// An API outcome that carries the body of a successful call.
    /// </summary>
    internal class ApiResponse<T> : ApiResponse
    {
        public T Data { get; set; }
    }
}
