/*
 * Holds the outcome of a user sync: the last issued user ID, the added, updated and removed users,
 * and the added and removed group memberships. The constructor starts all five lists empty, so
 * callers can add to them without null checks.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class UsersSyncResult
    {
        public int UserLastID { get; set; }
        public List<User> AddedUsers { get; set; }
        public List<User> UpdatedUsers { get; set; }
        public List<User> RemovedUsers { get; set; }

        public List<GroupUserMembership> AddedGroupUserMemberships { get; set; }
        public List<GroupUserMembership> RemovedGroupUserMemberships { get; set; }

        public UsersSyncResult()
        {
            AddedUsers = new List<User>();
            UpdatedUsers = new List<User>();
            RemovedUsers = new List<User>();
            AddedGroupUserMemberships = new List<GroupUserMembership>();
            RemovedGroupUserMemberships= new List<GroupUserMembership>();
        }
    }
}
