/*
 * Gathers a user's sign-in data: user and domain IDs, logon name, PIN, secure PIN code, password,
 * ID card list, full name and email.
 */
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Business;


namespace JalvaTec.tormeTro.Host.Cache.Business
{
	/// <summary>
	/// This class represents UsersCredentials
	/// </summary>
	public class UsersCredentials
	{
        /// <summary>
        /// Userid property.
        /// </summary>
		public int UserID { get; set; }        

        /// <summary>
        /// Logonname property.
        /// </summary>
        public string LogonName { get; set; }

        /// <summary>
        /// Domainid property.
        /// </summary>
        public int DomainID { get; set; }


        public string Pin { get; set; }

        public string SecurePinCode { get; set; }

        public string PassWord { get; set; }



        /// <summary>
        /// A list of card IDs, so one user can hold several cards; it starts null.
        /// </summary>
        public List<string> IDCardList { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public UsersCredentials()
            : base()
        {
            // Only Pin is set to an empty string; the other strings and IDCardList stay null until
            // assigned.
            Pin = "";
        }
	}
}
