using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Business.Events
{
    /// <summary>
    /// The event discard rules kept in MonitorationSettings.EventDiscartRules (JSON, or XML in
    /// older rows), so it keeps a public parameterless constructor and settable list.
    /// </summary>
    public class EventsRulesManager
    {
        public EventsRulesManager()
        {
            EventsRules = new List<EventRule>();
        }

        public List<EventRule> EventsRules { get; set; }

        /// <summary>
        /// True when a rule matches, meaning the event is dropped: a rule with text matches a
        /// description containing it (case ignored); a rule without text matches the alert code.
        /// </summary>
        public bool DiscardEventRulesTest(string description, int descriptionCode)
        {
            foreach (EventRule rule in EventsRules)
            {
                if (!string.IsNullOrEmpty(rule.RuleText))
                {
                    if (description != null && description.IndexOf(rule.RuleText, StringComparison.OrdinalIgnoreCase) >= 0)
                        return true;
                }
                else if (rule.RFCType == descriptionCode)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
