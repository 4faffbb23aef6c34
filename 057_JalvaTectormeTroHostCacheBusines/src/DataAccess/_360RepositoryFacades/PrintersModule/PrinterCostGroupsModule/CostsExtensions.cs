/*
 * Flattens a 360 printer cost group into legacy Costs rows, one row per paper size plus one for
 * the group's default cost. The default row is marked by paper size id -1. AsLegacyCosts builds
 * every row. AsLegacyCost builds only the row for one paper size id: the default row for -1, the
 * first matching paper size cost for any other id, or null when no entry matches. Every row
 * carries the group's primary key as PrinterDeviceGroupID.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.PrinterCostGroupsModule
{
    public static class CostsExtensions
    {
        /// <summary>
        /// Marks the row built from DefaultCost. Because AsLegacyCost checks this value first, a
        /// paper size cost stored with id -1 could not be returned by it.
        /// </summary>
        private const int DEFAULT_PAPERSIZEID_VALUE = -1;
        public static List<Costs> AsLegacyCosts( this PrinterCostGroup printerCostGroup )
        {
            var costs = new List<Costs>();

            // The group and its DefaultCost must be non-null here. Simplex costs go into CostMono
            // and CostColor, and duplex costs go into the Duplex fields.
            var defaultCost = new Costs
                {
                    CostMono = printerCostGroup.DefaultCost.SimplexMonoCost,
                    CostColor = printerCostGroup.DefaultCost.SimplexColorCost,
                    CostDuplexColor = printerCostGroup.DefaultCost.DuplexColorCost,
                    CostDuplexMono = printerCostGroup.DefaultCost.DuplexMonoCost,
                    PaperSizeID = DEFAULT_PAPERSIZEID_VALUE,
                    PrinterDeviceGroupID = printerCostGroup.PrimaryKeyDC
                };

            // The default row is added before the loop, so it is always at index 0. A group with
            // no paper size costs yields a one-element list.
            costs.Add( defaultCost );

            // Rows follow the enumeration order of PaperSizeCosts, and two entries with the same
            // paper size id produce two rows.
            foreach (PaperSizeCost paperSizeCost in printerCostGroup.PaperSizeCosts)
            {
                Costs costByPaperSize = new Costs
                    {
                        CostMono = paperSizeCost.Cost.SimplexMonoCost,
                        CostColor = paperSizeCost.Cost.SimplexColorCost,
                        CostDuplexColor = paperSizeCost.Cost.DuplexColorCost,
                        CostDuplexMono = paperSizeCost.Cost.DuplexMonoCost,
                        PaperSizeID = paperSizeCost.PaperSizeTypeID,
                        PrinterDeviceGroupID = printerCostGroup.PrimaryKeyDC
                    };
                costs.Add( costByPaperSize );
            }

            return costs;
        }

        public static Costs AsLegacyCost( this PrinterCostGroup printerCostGroup, int paperSizeID )
        {
            Costs costs = null;

            // For example, paperSizeID -1 returns the default row at once, and the per-paper-size
            // lookup is never consulted.
            if (paperSizeID == DEFAULT_PAPERSIZEID_VALUE)
            {
                costs = new Costs();
                costs.CostMono = printerCostGroup.DefaultCost.SimplexMonoCost;
                costs.CostColor = printerCostGroup.DefaultCost.SimplexColorCost;
                costs.CostDuplexColor = printerCostGroup.DefaultCost.DuplexColorCost;
                costs.CostDuplexMono = printerCostGroup.DefaultCost.DuplexMonoCost;
                costs.PaperSizeID = DEFAULT_PAPERSIZEID_VALUE;
                costs.PrinterDeviceGroupID = printerCostGroup.PrimaryKeyDC;
                return costs;
            }

            // If several entries share the requested id, only the first one in enumeration order
            // is used.
            PaperSizeCost paperSizeCost =
                printerCostGroup.PaperSizeCosts.FirstOrDefault( ( pc ) => pc.PaperSizeTypeID == paperSizeID );

            if (paperSizeCost != null)
            {
                costs = new Costs();
                costs.CostMono = paperSizeCost.Cost.SimplexMonoCost;
                costs.CostColor = paperSizeCost.Cost.SimplexColorCost;
                costs.CostDuplexColor = paperSizeCost.Cost.DuplexColorCost;
                costs.CostDuplexMono = paperSizeCost.Cost.DuplexMonoCost;
                costs.PaperSizeID = paperSizeCost.PaperSizeTypeID;
                costs.PrinterDeviceGroupID = printerCostGroup.PrimaryKeyDC;
            }
            
            // Null when no paper size cost has the requested id.
            return costs;
        }
    }
}
