/*
 * Holds one printer monitoring synchronization, tagged with SynchronizationID. Its changes are
 * split into separate added and removed lists, one pair for discard rules and one for printers to
 * monitor.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.Business;
    using System.Collections.Generic;

    #endregion Using Directives

    public class PrintersMonitoringConfiguration
    {
        #region Public Properties
        public int SynchronizationID { get; set; }

        public List<DiscardRule> DiscardRulesAdded { get; set; }

        public List<DiscardRule> DiscardRulesRemoved { get; set; }

        public List<PrinterDevice> PrintersToMonitorAdded { get; set; }

        public List<PrinterDevice> PrintersToMonitorRemoved { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// All four lists start empty, so a configuration with no changes can be iterated without
        /// null checks.
        /// </summary>
        public PrintersMonitoringConfiguration()
        {
            this.DiscardRulesAdded = new List<DiscardRule>();
            this.DiscardRulesRemoved = new List<DiscardRule>();

            this.PrintersToMonitorAdded = new List<PrinterDevice>();
            this.PrintersToMonitorRemoved = new List<PrinterDevice>();
        }
        #endregion
    }
}
