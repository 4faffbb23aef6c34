/*
 * Holds an enterprise that printers are contracted to: its identity, address, key and the IDs of
 * its printers. New instances get ID -1 and empty strings and list, so lookups and Contains calls
 * on them need no null checks.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.ContractManager.Business
{
    public class Enterprise
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string EnterpriseKey { get; set; }
        public List<int> PrinterIdList { get; set; }
        /// <summary>
        /// Left out of the JSON, so after the store is loaded this flag is always false; only
        /// Manager's own flag is persisted.
        /// </summary>
        [JsonIgnore]
        public bool SendDataToDefaultEnterprise { get; set; }

        public Enterprise()
        {
            this.ID = -1;
            this.Name = string.Empty;
            this.Address = string.Empty;
            this.EnterpriseKey = string.Empty;
            this.PrinterIdList = new List<int>();
            this.SendDataToDefaultEnterprise = false;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
