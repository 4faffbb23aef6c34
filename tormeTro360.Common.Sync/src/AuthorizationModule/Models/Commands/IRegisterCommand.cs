namespace tormeTro360.Common.Sync.Domain.AuthorizationModule.Models.Commands
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IRegisterCommand
    {
        string MachineName { get; set; }
        string UniqueKey { get; set; }
    }
}
