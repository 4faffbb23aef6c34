/*
 * Account entity with ID, name, code, distinguished name, domain and an optional parent Account,
 * so accounts can form a chain; Users starts as an empty list.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.DirectoryHelper.Entities
{
    public class Account
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public string DistinguishedName { get; set; }

        public Domain Domain { get; set; }

        public Account Parent { get; set; }

        public IEnumerable<User> Users { get; set; }

        public Account()
        {
            Users = new List<User>();
        }

        /// <summary>
        /// Returns DistinguishedName as stored, so null if it was never set.
        /// </summary>
        public override string ToString()
        {
            return this.DistinguishedName;
        }
    }
}
