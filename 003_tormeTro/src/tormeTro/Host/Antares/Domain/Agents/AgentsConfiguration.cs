/*
 * A plain settable holder pairing an organization identifier with a tenant name.
 */
using System;

namespace tormeTro.Host.Antares.Domain.Agents
{
    public class AgentsConfiguration
    {
        public Guid OrganizationId { get; set; }

        public string TenantName { get; set; }
    }
}
