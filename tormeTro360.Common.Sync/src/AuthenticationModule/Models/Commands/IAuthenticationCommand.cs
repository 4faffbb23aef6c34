namespace tormeTro360.Common.Sync.Domain.AuthenticationModule.Models.Commands
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IAuthenticationCommand
    {
        string SecretKey { get; set; }
        string ClientId { get; set; }
    }
}
