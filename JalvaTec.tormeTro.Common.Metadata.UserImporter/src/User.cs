using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.UserImporter
{
    /// <summary>
    /// A user of an import file. AccountID is -1 when the user has no account; GroupsList and
    /// ManagedAccounts hold GroupIDs and AccountIDs of the same file.
    /// </summary>
    [Serializable]
    public class User
    {
        public User()
        {
            AccountID = -1;
            Logon = string.Empty;
            FullName = string.Empty;
            Email = string.Empty;
            GroupsList = new List<int>();
            ManagedAccounts = new List<int>();
        }

        public int ID { get; set; }

        public string Logon { get; set; }

        public int DomainID { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public int AccountID { get; set; }

        public List<int> GroupsList { get; set; }

        public List<int> ManagedAccounts { get; set; }
    }
}
