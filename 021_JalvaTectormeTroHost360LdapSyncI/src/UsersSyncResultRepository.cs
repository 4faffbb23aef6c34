/*
 * Keeps one user sync result per domain and file name as an encrypted JSON file, under a base
 * folder fixed at construction. Save turns the result into JSON, encrypts it and writes it.
 * Retrieve does the reverse, and Remove deletes the file. GetFilePath is the single place that
 * builds the path, which adds the "100" prefix to the given file name.
 */
using System.IO;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.File
{
    public class UsersSyncResultRepository : IUsersSyncResultRepository
    {
        private const string USERS_SYNC_RESULT_FILE_PREFIX = "100";

        private readonly string _folderPath;

        public UsersSyncResultRepository(string folderPath)
        {
            // Appends a backslash when the folder lacks one. "D:\sync" and "D:\sync\" then give
            // the same base path.
            _folderPath = folderPath.EndsWith(@"\") == true ? folderPath : folderPath + @"\"; ;
        }

        public void Remove(string domainName, string fileName)
        {
            System.IO.File.Delete(GetFilePath(domainName, fileName));
        }

        public UsersSyncResult Retrieve(string domainName, string fileName)
        {
            var filePath = GetFilePath(domainName, fileName);

            // An absent file returns null. A file that exists but cannot be decrypted or
            // deserialized is not caught here.
            if (System.IO.File.Exists(filePath) == false)
            {
                return null;
            }

            var usersSyncResultJsonEncrypted = System.IO.File.ReadAllText(filePath);
			var usersSyncResultJson = Cryptography.Decrypt(usersSyncResultJsonEncrypted);

            return JsonHelper.Deserialize<UsersSyncResult>(usersSyncResultJson);
        }

        public void Save(UsersSyncResult usersSyncResult, string domainName, string fileName)
        {
            // Skips writing when no users were added, removed or updated, so an empty sync leaves
            // no new file and keeps any earlier one.
            if (usersSyncResult.AddedUsers.Count == 0 && usersSyncResult.RemovedUsers.Count == 0 && usersSyncResult.UpdatedUsers.Count == 0)
            {
                return;
            }

            var usersSyncResultJson = JsonHelper.Serialize(usersSyncResult);
			var usersSyncResultJsonEncrypted = Cryptography.Encrypt(usersSyncResultJson);

			System.IO.File.WriteAllText(GetFilePath(domainName, fileName), usersSyncResultJsonEncrypted);
        }

        private string GetFilePath(string domainName, string fileName)
        {
            // For domain "corp" and file "r.json" under "D:\sync\", the path is
            // "D:\sync\corp\100-r.json". The domain folder must already exist.
            return _folderPath + domainName + @"\" + USERS_SYNC_RESULT_FILE_PREFIX + "-" + fileName;
        }
    }
}
