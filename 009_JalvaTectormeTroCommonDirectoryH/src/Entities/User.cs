/*
 * User entity holding logon, full name, email, distinguished name, PIN fields, physical
 * identifier, scan directory, one Account, one Domain and a list of Groups.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.DirectoryHelper.Entities
{
    public class User
    {
        public string Logon { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public string DistinguishedName { get; set; }

        public string Pin { get; set; }

        public string SecurePin { get; set; }

        public Account Account { get; set; }

        public Domain Domain { get; set; }

        public List<Group> Groups { get; set; }

        public string PhysicalIdentifier { get; set; }

        public string ScanDirectory { get; set; }

        /// <summary>
        /// Groups starts empty rather than null, so memberships can be added without a null check.
        /// </summary>
        public User()
        {
            Groups = new List<Group>();
        }

        public override string ToString()
        {
            return this.DistinguishedName;
        }
    }
}
