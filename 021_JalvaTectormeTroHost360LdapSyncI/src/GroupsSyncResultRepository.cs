/*
 * Keeps one group sync result per domain and file name on disk, as JSON text encrypted with the
 * shared Cryptography helper. Save writes it and Retrieve reads it back by reversing each step.
 * Remove deletes the file. The file name gets the "010" prefix and sits in a subfolder named after
 * the domain, under the folder passed to the constructor.
 */
using System.IO;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.File
{
    public class GroupsSyncResultRepository : IGroupsSyncResultRepository
    {
        private const string GROUPS_SYNC_RESULT_FILE_PREFIX = "010";

        private readonly string _folderPath;

        public GroupsSyncResultRepository(string folderPath)
        {
            // Makes sure the folder ends in a backslash, so "D:\sync" becomes "D:\sync\" and later
            // concatenation yields a valid path.
            _folderPath = folderPath.EndsWith(@"\") == true ? folderPath : folderPath + @"\";
        }

        public void Remove(string domainName, string fileName)
        {
            System.IO.File.Delete(GetFilePath(domainName, fileName));
        }

        public GroupsSyncResult Retrieve(string domainName, string fileName)
        {
            var filePath = GetFilePath(domainName, fileName);

            // Returns null when nothing was saved under this name, for example because Save
            // skipped an empty result.
            if (System.IO.File.Exists(filePath) == false)
            {
                return null;
            }

            var groupsSyncResultJsonEncrypted = System.IO.File.ReadAllText(filePath);
			var groupsSyncResultJson = Cryptography.Decrypt(groupsSyncResultJsonEncrypted);

            return JsonHelper.Deserialize<GroupsSyncResult>(groupsSyncResultJson);
        }

        public void Save(GroupsSyncResult groupsSyncResult, string domainName, string fileName)
        {
            // Only added and removed groups are checked. When both are empty, nothing is written
            // and an older file with the same name remains. Both lists must be non-null.
            if (groupsSyncResult.AddedGroups.Count == 0 && groupsSyncResult.RemovedGroups.Count == 0)
            {
                return;
            }

            var groupsSyncResultJson = JsonHelper.Serialize(groupsSyncResult);
			var groupsSyncResultJsonEncrypted = Cryptography.Encrypt(groupsSyncResultJson);

			// The path is built inline but matches GetFilePath, so any change to the naming there
			// has to be repeated here, or Retrieve and Remove will miss the file.
			System.IO.File.WriteAllText(_folderPath + domainName + @"\" + GROUPS_SYNC_RESULT_FILE_PREFIX + "-" + fileName, groupsSyncResultJsonEncrypted);
        }

        private string GetFilePath(string domainName, string fileName)
        {
            return _folderPath + domainName + @"\" + GROUPS_SYNC_RESULT_FILE_PREFIX + "-" + fileName;
        }
    }
}
