namespace tormeTro360.Common.Sync.Domain.AuthenticationModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IAuthenticationModel
    {
        string AccessToken { get; set; }
        long ExpiresIn { get; set; }
        string TokenType { get; set; }
    }
}
