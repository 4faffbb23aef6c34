/*
 * Groups a user's balance entries under that user's ID, domain ID, logon name and unlimited-quota
 * flag; the BalancesList list starts null until assigned, so readers must handle a null list.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using System.Collections.Generic;


namespace JalvaTec.tormeTro.Host.Cache.Business
{
	/// <summary>
	/// This class represents BalancesValues
	/// </summary>
	public class BalancesValues
	{
        public int UserID { get; set; }
        public int DomainID { get; set; }
        public string LogonName { get; set; }
        public bool UnlimitedQuotas { get; set; }
        public List<BalancesList> BalancesList { get; set; }
	}
}
