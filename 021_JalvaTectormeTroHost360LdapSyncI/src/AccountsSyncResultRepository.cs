/*
 * Keeps one account sync result per domain and file name as encrypted JSON text on disk, below a
 * folder given at construction. Save serializes, encrypts and writes the result. Retrieve reads,
 * decrypts and deserializes it. Remove deletes it. All three build the path through GetFilePath,
 * so the same domain and file name reach the same file.
 */
using System.IO;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.File
{
    public class AccountsSyncResultRepository : IAccountsSyncResultRepository
    {
        private const string ACCOUNTS_SYNC_RESULT_FILE_PREFIX = "001";

        private readonly string _folderPath;

        public AccountsSyncResultRepository(string folderPath)
        {
            // Adds a trailing backslash only when it is missing, so "D:\sync" and "D:\sync\" both
            // become "D:\sync\" and GetFilePath never doubles the separator.
            _folderPath = folderPath.EndsWith(@"\") == true ? folderPath : folderPath + @"\";
        }

        public void Remove(string domainName, string fileName)
        {
            System.IO.File.Delete(GetFilePath(domainName, fileName));
        }

        public AccountsSyncResult Retrieve(string domainName, string fileName)
        {
            var filePath = GetFilePath(domainName, fileName);

            // A missing file gives null instead of an exception, so callers must check the result
            // for null.
            if (System.IO.File.Exists(filePath) == false)
            {
                return null;
            }

            var accountsSyncResultJsonEncrypted = System.IO.File.ReadAllText(filePath);
			var accountsSyncResultJson = Cryptography.Decrypt(accountsSyncResultJsonEncrypted);

            return JsonHelper.Deserialize<AccountsSyncResult>(accountsSyncResultJson);
        }

        public void Save(AccountsSyncResult accountsSyncResult, string domainName, string fileName)
        {
            // A result with no added, removed or updated accounts is not written, and any file
            // already at that path is left as it was. All three lists must be non-null here.
            if (accountsSyncResult.AddedAccounts.Count == 0 && accountsSyncResult.RemovedAccounts.Count == 0 && accountsSyncResult.UpdatedAccounts.Count == 0)
            {
                return;
            }

            var accountsSyncResultJson = JsonHelper.Serialize(accountsSyncResult);
			var accountsSyncResultJsonEncrypted = Cryptography.Encrypt(accountsSyncResultJson);

			System.IO.File.WriteAllText(GetFilePath(domainName, fileName), accountsSyncResultJsonEncrypted);
        }

        private string GetFilePath(string domainName, string fileName)
        {
            // With folder "D:\sync\", domain "corp" and file name "r.json", this gives
            // "D:\sync\corp\001-r.json". The domain folder is not created here, so it must exist
            // before Save writes.
            return _folderPath + domainName + @"\" + ACCOUNTS_SYNC_RESULT_FILE_PREFIX + "-" + fileName;
        }
    }
}
