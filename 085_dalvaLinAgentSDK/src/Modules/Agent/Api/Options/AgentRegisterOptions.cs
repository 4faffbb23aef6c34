/*
 * Fluent builder for the agent registration body. Each Set method stores one value and returns the
 * same instance so calls chain, as in ApiAuth.BuildAgentRegisterOptions. Properties have private
 * setters, so values arrive only through these methods, except Ipv6Address, which is publicly
 * settable. Network address lists are flattened into single comma-separated strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Agent.Models;

namespace dalvaLin.Agent.SDK.Modules.Agent.Api.Options
{
    internal class AgentRegisterOptions
    {
        public string AgentDisplayName { get; private set; }
        public string ServiceName { get; private set; }
        /// <summary>
        /// Filled by SetAgentType; the property and method names differ.
        /// </summary>
        public string Type { get; private set; }
        public string Version { get; private set; }
        public string SDKVersion { get; private set; }
        /// <summary>
        /// Filled by SetModule.
        /// </summary>
        public string ModuleName { get; private set; }
        public Guid MachineId { get; private set; }
        public string OrganizationId { get; private set; }
        public string TenantName { get; private set; }
        public AgentDotNetVersionEnum DotNetVersion { get; private set; }
        public string HostName { get; private set; }
        public string IpAddress { get; private set; }
        /// <summary>
        /// Normally filled by SetIpAddress together with IpAddress, but it can also be assigned
        /// directly.
        /// </summary>
        public string Ipv6Address { get; set; }
        public string MacAddress { get; private set; }
        public string OS { get; private set; }
        public string HostType { get; private set; }
        /// <summary>
        /// RAM, processor and disk arrive as strings already formatted by the caller; nothing here
        /// parses them.
        /// </summary>
        public string RamMemorySize { get; private set; }
        public string Processor { get; private set; }
        public string DiskSize { get; private set; }
        public List<DynamicData> HardwareDynamicData { get; private set; }
        public List<DynamicData> HostDynamicData { get; private set; }

        public AgentRegisterOptions SetDisplayName(string agentDisplayName)
        {
            AgentDisplayName = agentDisplayName;
            return this;
        }
        public AgentRegisterOptions SetServiceName(string serviceName)
        {
            ServiceName = serviceName;
            return this;
        }

        public AgentRegisterOptions SetAgentType(string agentType)
        {
            Type = agentType;
            return this;
        }

        public AgentRegisterOptions SetVersion(string version)
        {
            Version = version;
            return this;
        }

        public AgentRegisterOptions SetSDKVersion(string sdkVersion)
        {
            SDKVersion = sdkVersion;
            return this;
        }

        public AgentRegisterOptions SetModule(string module)
        {
            ModuleName = module;
            return this;
        }

        public AgentRegisterOptions SetOrganizationId(string organizationId)
        {
            OrganizationId = organizationId;
            return this;
        }

        public AgentRegisterOptions SetTenantName(string tenantName)
        {
            TenantName = tenantName;
            return this;
        }

        public AgentRegisterOptions SetDotNetVersion(AgentDotNetVersionEnum dotNetVersion)
        {
            DotNetVersion = dotNetVersion;
            return this;
        }
        public AgentRegisterOptions SetMachineId(Guid machineId)
        {
            MachineId = machineId;
            return this;
        }
        public AgentRegisterOptions SetHostName(string hostName)
        {
            HostName = hostName;
            return this;
        }
        public AgentRegisterOptions SetIpAddress(List<IPAddress> ipAddresses)
        {
            var ipv4 = ipAddresses.Where(x => IpAddressHelper.IsIPV4(x)).Select(x => x.ToString()).ToList();
            IpAddress = StringHelper.ConcatenateStrings(ipv4, ", ");

            var ipv6 = ipAddresses.Where(x => IpAddressHelper.IsIPV6(x)).Select(x => x.ToString()).ToList();
            Ipv6Address = StringHelper.ConcatenateStrings(ipv6, ", ");
            
            return this;
        }

        /// <summary>
        /// Joins the MAC strings with ", " in the order given.
        /// </summary>
        public AgentRegisterOptions SetMacAddress(List<string> macAddresses)
        {
            MacAddress = StringHelper.ConcatenateStrings(macAddresses, ", ");
            return this;
        }
        public AgentRegisterOptions SetOS(string os)
        {
            OS = os;
            return this;
        }
        public AgentRegisterOptions SetHostType(string hostType)
        {
            HostType = hostType;
            return this;
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy, so later changes to that list show in this
        /// object.
        /// </summary>
        public AgentRegisterOptions SetHostDynamicData(List<DynamicData> dynamicDataList)
        {
            HostDynamicData = dynamicDataList;
            return this;
        }

        public AgentRegisterOptions SetRamMemory(string ramMemory)
        {
            RamMemorySize = ramMemory;
            return this;
        }

        public AgentRegisterOptions SetProcessor(string processor)
        {
            Processor = processor;
            return this;
        }

        public AgentRegisterOptions SetDisk(string disk)
        {
            DiskSize = disk;
            return this;
        }

        public AgentRegisterOptions SetHardwareDynamicData(List<DynamicData> dynamicDataList)
        {
            HardwareDynamicData = dynamicDataList;
            return this;
        }
    }

}
