/*
 * Holds the unicast search setting: an enabled flag and the IP ranges to search.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.Business;
    using System.Collections.Generic;

    #endregion Using Directives

    public class UnicastSearchConfiguration
    {
        #region Public Properties
        public bool UnicastSearchEnabled { get; set; }

        public List<IPRange> UnicastAddresses { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// The range list starts empty rather than null, so callers can add to it or loop over it
        /// right away.
        /// </summary>
        public UnicastSearchConfiguration()
        {
            this.UnicastAddresses = new List<IPRange>();
        }
        #endregion
    }
}
