/*
 * Links one user to one user group, and each navigation setter copies the referenced object's ID
 * into the matching foreign-key property, or 0 when it is set to null.
 */
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Entities
{
   public class UserGroupMembership
   {
      private UserGroup _userGroup;
      private User _user;

      public int UserGroupMembershipID { get; set; }

      public int UserGroupID { get; set; }
      public UserGroup Group
      {
         get { return _userGroup; }
         set
         {
            _userGroup = value;
            // A null group resets UserGroupID to 0; otherwise the group's ID is copied once, at
            // the moment of assignment. Setting UserGroupID directly leaves Group unchanged.
            if (_userGroup == null)
               UserGroupID = 0;
            else
               UserGroupID = _userGroup.UserGroupID;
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
               UserID = 0;
            else
               UserID = _user.UserID;
         }
      }
   }
}
