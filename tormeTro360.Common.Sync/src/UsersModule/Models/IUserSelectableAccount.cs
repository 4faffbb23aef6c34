namespace tormeTro360.Common.Sync.Domain.UsersModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IUserSelectableAccount
    {
        int UserID { get; set; }
        string LogonName { get; set; }
        string UserDomainName { get; set; }
    }
}
