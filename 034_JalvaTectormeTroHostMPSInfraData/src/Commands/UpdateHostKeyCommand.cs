/*
 * Request data for updating a host key. It carries the same identity fields as creation, plus the
 * existing print-host key, the operating system and the print-host version string.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands
{
    public class UpdateHostKeyCommand
    {
        public string PrintHostKey { get; set; }
        public string EnterpriseKey { get; set; }
        public string StrongName { get; set; }
        public string MachineName { get; set; }
        /// <summary>
        /// The same PrintHostServerIpAddress list type that the create command uses.
        /// </summary>
        public List<PrintHostServerIpAddress> PrintHostServerIpAddresses { get; set; }
        public string OperationalSystem { get; set; }
        public string PrintHostVersion { get; set; }
    }
}
