/*
 * User record returned in pages by GetUsers. Account, Credential and ReleaserStorageQuota are
 * interface-typed, so GetUsers passes converters for AccountModel, CredentialModel and
 * ReleaserStorageQuotaModel to fill them; the other fields are plain values, with Removed carried
 * on the record itself.
 */
using tormeTro360.Common.Sync.Domain.AccountsModule.Models;
using tormeTro360.Common.Sync.Domain.UsersModule.Models;
using tormeTro360.Common.Sync.Domain.ReleaserStorageQuotasModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models
{
    public class UserModel : IUser
    {
        public int ID { get; set; }
        public string LogonName { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string DomainName { get; set; }
        public bool Removed { get; set; }

        public IAccount Account { get; set; }
        public ICredential Credential { get; set; }
        public IReleaserStorageQuota ReleaserStorageQuota { get; set; }
    }
}
