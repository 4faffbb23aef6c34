/*
 * Links one user to one account, and each navigation setter keeps the matching foreign-key ID in
 * step with the reference: the referenced object's ID, or 0 for null.
 */
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Entities
{
   public class UserSelectableAccount
   {
      private User _user;
      private Account _account;

      public int UserSelectableAccountID { get; set; }

      public int AccountID { get; set; }
      public Account Account
      {
         get { return _account; }
         set
         {
            _account = value;
            if (_account == null)
               AccountID = 0;
            else
               AccountID = _account.AccountID;
         }
      }

      public int UserID { get; set; }
      public User User
      {
         get { return _user; }
         set
         {
            // Only this setter keeps the pair in step, because assigning UserID directly does not
            // change User.
            _user = value;
            if (_user == null)
               UserID = 0;
            else
               UserID = _user.UserID;
         }
      }
   }
}
