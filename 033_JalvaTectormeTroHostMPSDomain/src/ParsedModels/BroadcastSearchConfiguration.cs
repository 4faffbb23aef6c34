/*
 * Holds the broadcast search setting: an enabled flag and the broadcast addresses to query.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.Business;
    using System.Collections.Generic;

    #endregion Using Directives

    public class BroadcastSearchConfiguration
    {
        #region Public Properties
        public bool BroadcastSearchEnabled { get; set; }

        public List<IPBroadcast> BroadcastAddresses { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// The address list starts empty rather than null, so callers can add to it or iterate it
        /// without checks until the property is reassigned.
        /// </summary>
        public BroadcastSearchConfiguration()
        {
            this.BroadcastAddresses = new List<IPBroadcast>();
        }
        #endregion
    }
}
