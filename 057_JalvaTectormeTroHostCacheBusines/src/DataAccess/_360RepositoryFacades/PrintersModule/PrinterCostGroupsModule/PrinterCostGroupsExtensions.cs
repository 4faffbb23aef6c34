/*
 * Converts 360 printer cost groups into legacy PrinterDeviceGroup objects. Key, name, default
 * flag, and scan and sent-fax costs are copied across, while the color level id is fixed. The list
 * form maps each group in input order, and an empty input gives an empty list.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.PrinterCostGroupsModule
{
    public static class PrinterCostGroupsExtensions
    {
        #region Private Const

        /// <summary>
        /// Every converted group receives -1 here, a value that is not taken from the source group.
        /// </summary>
        private const int DEFAULT_COSTCOLORLEVELID_VALUE = -1;

        #endregion

        #region Public Static Methods
        public static PrinterDeviceGroup AsLegacyPrinterDeviceGroup( this PrinterCostGroup printerCostGroup )
        {
            return new PrinterDeviceGroup
                {
                    PrinterDeviceGroupID = printerCostGroup.PrimaryKeyDC,
                    PrinterDeviceGroupName = printerCostGroup.Name,
                    IsDefault = printerCostGroup.IsDefault,
                    CostScan = printerCostGroup.DefaultCost.ScanCost,
                    CostSentFax = printerCostGroup.DefaultCost.SentFaxCost,
                    CostColorLevelID =  DEFAULT_COSTCOLORLEVELID_VALUE
                };
        }

        public static List<PrinterDeviceGroup> AsLegacyPrinterDeviceGroups(this IEnumerable<PrinterCostGroup> printerCostGroups)
        {
            var printerDeviceGroups = new List<PrinterDeviceGroup>();

            foreach (PrinterCostGroup printerCostGroup in printerCostGroups)
            {
                printerDeviceGroups.Add(printerCostGroup.AsLegacyPrinterDeviceGroup());
            }

            return printerDeviceGroups;
        }

        #endregion
    }

}
