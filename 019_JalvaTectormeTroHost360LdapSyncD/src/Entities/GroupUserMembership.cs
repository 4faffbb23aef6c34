/*
 * Links one user to one group and keeps both the object references and their integer IDs. Setting
 * Group or User copies that object's ID at the time of assignment. Because the ID properties are
 * non-nullable ints, assigning a null object sets the matching ID to 0 rather than null.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class GroupUserMembership
    {
        private Group _group;
        private User _user;
        public int GroupUserMembershipID { get; set; }
        public int GroupID { get; set; }
        public Group Group
        {
            get { return _group; }
            set
            {
                _group = value;
                if (_group == null)
                {
                    GroupID = 0;
                    return;
                }
                GroupID = _group.GroupID;
            }
        }

        public int UserID { get; set; }
        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                if (_user == null)
                {
                    UserID = 0;
                    return;
                }
                UserID = _user.UserID;
            }
        }
    }
}
