using tormeTro360.Common.Sync.Domain.AccountsModule.Models;
using tormeTro360.Common.Sync.Domain.ReleaserStorageQuotasModule.Models;

namespace tormeTro360.Common.Sync.Domain.UsersModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IUser
    {
        int ID { get; set; }
        string LogonName { get; set; }
        string FullName { get; set; }
        string Email { get; set; }
        string DomainName { get; set; }
        bool Removed { get; set; }
        IAccount Account { get; set; }
        ICredential Credential { get; set; }
        IReleaserStorageQuota ReleaserStorageQuota { get; set; }
    }
}
