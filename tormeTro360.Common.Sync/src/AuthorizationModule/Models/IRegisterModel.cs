namespace tormeTro360.Common.Sync.Domain.AuthorizationModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IRegisterModel
    {
        string SecretKey { get; set; }
        string ClientId { get; set; }
    }
}
