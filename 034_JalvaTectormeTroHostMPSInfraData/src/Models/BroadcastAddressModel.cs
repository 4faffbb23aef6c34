/*
 * Broadcast search settings: a flag that enables broadcast search and the list of broadcast
 * addresses. Each item carries its print-host ID along with the address name and mask.
 */
using System;
using System.Collections.Generic;
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class BroadcastAddressModel
    {
        public Boolean EnabledBroadcastSearch { get; set; }

        /// <summary>
        /// No initializer, so the list is null unless it is set after construction.
        /// </summary>
        public List<BroadcastAddressItemModel> ListBroadcastAddresses { get; set; }
    }

    public class BroadcastAddressItemModel
    {
        public int PrintHostID { get; set; }
        public string AddressName { get; set; }
        public string AddressMask { get; set; }
    }
}
