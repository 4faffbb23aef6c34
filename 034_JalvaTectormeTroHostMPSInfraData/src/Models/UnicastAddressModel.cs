/*
 * Unicast search settings: a flag that enables unicast search and the list of address ranges, each
 * a first address, a last address and a mask.
 */
using System;
using System.Collections.Generic;
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class UnicastAddressModel
    {
        public Boolean EnabledUnicastSearch { get; set; }

        /// <summary>
        /// No initializer, so the list is null unless it is set.
        /// </summary>
        public List<UnicastAddressItemModel> ListUnicastAddress { get; set; }
    }

    public class UnicastAddressItemModel
    {
        public string InitialAddress { get; set; }
        public string FinalAddress { get; set; }
        public string AddressMask { get; set; }
    }
}
