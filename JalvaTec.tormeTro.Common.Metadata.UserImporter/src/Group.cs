using System;

namespace JalvaTec.tormeTro.Common.Metadata.UserImporter
{
    /// <summary>
    /// A user group of an import file. Serializable, since the group importer keeps the chosen
    /// organizational units as a binary list of groups.
    /// </summary>
    [Serializable]
    public class Group
    {
        public Group()
        {
            GroupName = string.Empty;
        }

        public int GroupID { get; set; }

        public string GroupName { get; set; }

        public int DomainID { get; set; }
    }
}
