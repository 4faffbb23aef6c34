/*
 * Gives each added user whose UserID is zero the ID Count plus one, then appends it.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    public class UserList<T> : List<User>
    {
        public void Add(User item)
        {
            if (item.UserID == 0)
            {
                item.UserID = this.Count + 1;
            }
            base.Add(item);
        }
    }
}
