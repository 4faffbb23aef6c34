/*
 * Holds the manufacturer filter: whether filtering is on and which manufacturer names to monitor.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.Business;
    using System.Collections.Generic;

    #endregion Using Directives

    public class ManufacturerFilterConfiguration
    {
        #region Public Properties
        public bool ManufacturersFilterEnabled { get; set; }

        public List<string> ManufacturersToMonitor { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// The list starts empty, not null, so it can be read or filled right after construction.
        /// </summary>
        public ManufacturerFilterConfiguration()
        {
            this.ManufacturersToMonitor = new List<string>();
        }
        #endregion
    }
}
