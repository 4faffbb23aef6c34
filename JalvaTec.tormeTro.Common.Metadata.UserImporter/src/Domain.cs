using System;

namespace JalvaTec.tormeTro.Common.Metadata.UserImporter
{
    /// <summary>
    /// A domain of an import file. DomainID is local to the file and links users, accounts and
    /// groups to it.
    /// </summary>
    [Serializable]
    public class Domain
    {
        public Domain()
        {
            DomainName = string.Empty;
        }

        public int DomainID { get; set; }

        public string DomainName { get; set; }
    }
}
