/*
 * Collects the agent-update facts through chained setters, each of which returns the same
 * instance. Any property that is never set stays null, and calling a setter again overwrites the
 * earlier value. Address lists are turned into comma-separated text, one field per family.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using dalvaLin.Agent.SDK.Common.Helpers;

namespace dalvaLin.Agent.SDK.Modules.Agent.Api.Options
{
    /// <summary>
    /// Fluent builder of the update sent for an agent that already exists; the same names as the
    /// registration carries for the same facts.
    /// </summary>
    internal class AgentUpdateInformationsOptions
    {
        public string Version { get; private set; }
        public string SDKVersion { get; private set; }
        public string IpAddress { get; private set; }
        public string Ipv6Address { get; private set; }
        public string RamMemorySize { get; private set; }
        public string Processor { get; private set; }
        public string DiskSize { get; private set; }
        public List<DynamicData> HardwareDynamicData { get; private set; }
        public List<DynamicData> HostDynamicData { get; private set; }

        public AgentUpdateInformationsOptions SetAgentVersion(string version)
        {
            Version = version;
            return this;
        }

        public AgentUpdateInformationsOptions SetSDKVersion(string sdkVersion)
        {
            SDKVersion = sdkVersion;
            return this;
        }

        public AgentUpdateInformationsOptions SetIpAddress(List<IPAddress> ipAddresses)
        {
            IpAddress = StringHelper.ConcatenateStrings(ipAddresses.Where(IpAddressHelper.IsIPV4).Select(x => x.ToString()), ", ");
            Ipv6Address = StringHelper.ConcatenateStrings(ipAddresses.Where(IpAddressHelper.IsIPV6).Select(x => x.ToString()), ", ");
            return this;
        }

        public AgentUpdateInformationsOptions SetRamMemory(string ramMemory)
        {
            RamMemorySize = ramMemory;
            return this;
        }

        public AgentUpdateInformationsOptions SetProcessor(string processor)
        {
            Processor = processor;
            return this;
        }

        public AgentUpdateInformationsOptions SetDisk(string disk)
        {
            DiskSize = disk;
            return this;
        }

        /// <summary>
        /// The list is stored as given, not copied, so later changes to it show through here.
        /// </summary>
        public AgentUpdateInformationsOptions SetHostDynamicData(List<DynamicData> dynamicDataList)
        {
            HostDynamicData = dynamicDataList;
            return this;
        }

        public AgentUpdateInformationsOptions SetHardwareDynamicData(List<DynamicData> dynamicDataList)
        {
            HardwareDynamicData = dynamicDataList;
            return this;
        }
    }
}
