/*
 * Groups a quota object type with its unit and behavior models, with no logic or defaults.
 */
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.Models
{
    public class QuotaSettingsModel
    {
        public QuotaObjectTypes QuotaType { get; set; }
        public QuotaUnitTypeModel QuotaUnitType { get; set; }
        public QuotaBehaviorModel QuotaBehavior { get; set; }
    }
}
