/*
 * The shape of the endpoints JSON read by EndpointManager: the servers and printers it lists, both
 * starting as empty lists.
 */
using System.Collections.Generic;
using tormeTro.Host.ContractManager.Business;

namespace JalvaTec.tormeTro.Host.ContractManager.Business.nBilling
{
    public class Endpoint
    {
        public List<Server> Servers { get; set; }
        public List<Printer> Printers { get; set; }

        public Endpoint()
        {
            this.Servers = new List<Server>();
            this.Printers = new List<Printer>();
        }
    }
}
