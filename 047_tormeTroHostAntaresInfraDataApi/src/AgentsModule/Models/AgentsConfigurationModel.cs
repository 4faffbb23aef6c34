/*
 * Holds the organization identifier and tenant name read from the organizations JSON reply.
 */
using System;

namespace tormeTro.Host.Antares.Infra.Data.Api.AgentsModule.Models
{
    public class AgentsConfigurationModel
    {
        public Guid Id { get; set; }
        
        public string TenantName { get; set; }
    }
}
