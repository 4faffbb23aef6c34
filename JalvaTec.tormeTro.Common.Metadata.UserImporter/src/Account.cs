using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.UserImporter
{
    /// <summary>
    /// An account (cost center) of an import file. AccountIdParent is the AccountID of the parent
    /// account, -1 at the top; ManagerList holds the IDs of the users that manage it.
    /// </summary>
    [Serializable]
    public class Account
    {
        public Account()
        {
            AccountID = -1;
            AccountIdParent = -1;
            Name = string.Empty;
            Code = string.Empty;
            ManagerList = new List<int>();
        }

        public int AccountID { get; set; }

        public int DomainID { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public int AccountIdParent { get; set; }

        public List<int> ManagerList { get; set; }
    }
}
