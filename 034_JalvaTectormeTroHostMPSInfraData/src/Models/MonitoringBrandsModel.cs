/*
 * A flag that limits monitoring to specific brands, plus the list of brand names.
 */
using System;
using System.Collections.Generic;
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class MonitoringBrandsModel
    {
        public Boolean EnabledMonitoringSpecificBrands { get; set; }
        public List<String> Brands { get; set; }

        /// <summary>
        /// The brand list starts out empty rather than null.
        /// </summary>
        public MonitoringBrandsModel()
        {
            Brands = new List<String>();
        }

    }
}
