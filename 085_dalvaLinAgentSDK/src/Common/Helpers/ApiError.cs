namespace dalvaLin.Agent.SDK.Common.Helpers
{
    /// <summary>
    /// One error reported by the server, or by the client when the request could not be made.
    /// </summary>
    public class ApiError
    {
        public string ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
