/*
 * Settable data holder for a host-key creation request: the host's strong name, machine name,
 * enterprise key and server IP addresses.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands
{
    public class CreateHostKeyCommand
    {
        public string StrongName { get; set; }
        public string MachineName { get; set; }
        public string EnterpriseKey { get; set; }
        public List<PrintHostServerIpAddress> PrintHostServerIpAddresses { get; set; }
    }
}
