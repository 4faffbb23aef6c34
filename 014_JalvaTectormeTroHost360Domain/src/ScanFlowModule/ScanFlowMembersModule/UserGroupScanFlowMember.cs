/*
 * Scan flow member that points at a user group. The UserGroup setter stores the group and copies
 * its UserGroupID, or sets UserGroupID to null when cleared, so the ID stays in step only when set
 * through the property.
 */
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule
{
    public class UserGroupScanFlowMember : ScanFlowMember
    {
        private UserGroup _userGroup;

        public int? UserGroupID { get; set; }
        public UserGroup UserGroup
        {
            get { return _userGroup; }
            set
            {
                _userGroup = value;

                if (value != null)
                {
                    UserGroupID = value.UserGroupID;
                }
                else
                {
                    UserGroupID = null;
                }
            }
        }
    }
}
