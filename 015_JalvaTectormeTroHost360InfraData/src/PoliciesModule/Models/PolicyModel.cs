/*
 * One policy as returned by the policies endpoint: ID, name, enabled state, message, target job
 * type, purpose, and flags for applying to all jobs or all users. Its behaviors and filters are
 * typed by interface, and PoliciesApi deserializes them through converters for PolicyBehaviorModel
 * and PolicyFilterModel.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.PoliciesModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PoliciesModule.Models
{
    public class PolicyModel : IPolicy
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public string Message { get; set; }

        public PolicyJobType TargetJobType { get; set; }

        public PolicyPurposeTypes PurposeType { get; set; }

        public IEnumerable<IPolicyBehavior> Behaviors { get; set; }

        public bool ApplicableToAllJobs { get; set; }

        public IEnumerable<IPolicyFilter> Filters { get; set; }

        public bool ApplicableToAllUsers { get; set; }
        
    }
}
