/*
 * Group entity shaped like Account, with Users starting as an empty list, plus a helper that cuts
 * a name out of a distinguished name.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.DirectoryHelper.Entities
{
    public class Group
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public Domain Domain { get; set; }

        public string DistinguishedName { get; set; }

        public IEnumerable<User> Users { get; set; }

        public Group()
        {
            Users = new List<User>();
        }

        public override string ToString()
        {
            return this.DistinguishedName;
        }

        /// <summary>
        /// Takes the text between the first '=' and the first ','; for "CN=Admins,OU=Groups" that
        /// is "Admins". With no comma, or a comma before the first '=', the length is negative and
        /// Substring throws.
        /// </summary>
        internal static string GetGroupName(string groupDistinguishedName)
        {
            int rangeStart = groupDistinguishedName.IndexOf('=') + 1;
            int rangeEnd = groupDistinguishedName.IndexOf(',');
            return groupDistinguishedName.Substring(rangeStart, rangeEnd - rangeStart);
        }
    }
}
