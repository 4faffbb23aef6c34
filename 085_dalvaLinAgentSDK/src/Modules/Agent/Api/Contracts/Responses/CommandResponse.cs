namespace dalvaLin.Agent.SDK.Modules.Agent.Api.Contracts.Responses
{
    /// <summary>
    /// The agent's answer to a command from the server: the error code and message of the
    /// failure, both empty on success.
    /// </summary>
    internal class CommandResponse
    {
        public bool Success { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
