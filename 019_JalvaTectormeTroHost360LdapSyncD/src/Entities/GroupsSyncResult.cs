/*
 * Holds the outcome of a group sync: the last issued ID plus the added, removed and current
 * groups, with no list for updated groups. The constructor starts each list empty.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class GroupsSyncResult
    {
        public int GroupsLastID { get; set; }
        public List<Group> AddedGroups { get; set; }
        public List<Group> RemovedGroups { get; set; }
        public List<Group> CurrentGroups { get; set; }

        public GroupsSyncResult()
        {
            AddedGroups = new List<Group>();
            RemovedGroups = new List<Group>();
            CurrentGroups = new List<Group>();
        }
    }
}
