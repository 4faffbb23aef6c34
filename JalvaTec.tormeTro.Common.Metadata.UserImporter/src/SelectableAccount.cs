using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.UserImporter
{
    /// <summary>
    /// The accounts one user may choose from (allowed) or may not (denied), by AccountID.
    /// </summary>
    [Serializable]
    public class SelectableAccount
    {
        public SelectableAccount()
        {
            AllowedAccountsList = new List<int>();
            DeniedAccountsList = new List<int>();
        }

        public int UserID { get; set; }

        public List<int> AllowedAccountsList { get; set; }

        public List<int> DeniedAccountsList { get; set; }
    }
}
