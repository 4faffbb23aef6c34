/*
 * Holds supply monitoring intervals per manufacturer and model, serialized to XML as a Rules
 * element of DeviceRule entries, and answers which interval applies to a device. Rules are added
 * and removed by exact manufacturer and model. GetInterval tries an exact rule first, then a
 * manufacturer-wide rule, then a default read from MonitorationSettings when the object is
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    [Serializable]
    public class CustonMonitorationRules
    {
        private List<MonitorationDeviceRule> _devicesRules;
        /// <summary>
        /// This field is private, so it is not serialized. It is captured once in the constructor,
        /// and later changes to the setting do not reach an existing instance.
        /// </summary>
        private int _suppliesIntervalDefault;

        [XmlArray("Rules")]
        [XmlArrayItem("DeviceRule", typeof (MonitorationDeviceRule))]
        public List<MonitorationDeviceRule> DeviceRules
        {
            get { return _devicesRules; }
            set { _devicesRules = value; }
        }

        public CustonMonitorationRules()
        {
            _devicesRules = new List<MonitorationDeviceRule>();
            _suppliesIntervalDefault = MonitorationSettings.MonitorationSupliesInterval;
        }

        /// <summary>
        /// Duplicates are checked with case-sensitive Equals, so "HP"/"M404" and "hp"/"m404" count
        /// as different rules. Adding a second exact match throws.
        /// </summary>
        public void AddNewRule(MonitorationDeviceRule rule)
        {
            if (!_devicesRules.Exists(m => rule.Manufacturer.Equals(m.Manufacturer) && rule.Model.Equals(m.Model)))
            {
                _devicesRules.Add(rule);
            }
            else
            {
                throw new Exception(string.Format("Já existe uma regra cadastrada para {0} {1}!",
                                                  rule.Manufacturer, rule.Model));
            }
        }

        /// <summary>
        /// Matching is case-sensitive and exact, and the method throws when nothing matches, so
        /// callers cannot remove a missing rule silently.
        /// </summary>
        public void RemoveRule(string manufacturer, string model)
        {
            MonitorationDeviceRule rule = _devicesRules.Find(m => m.Manufacturer.Equals(manufacturer) && m.Model.Equals(model));

            if (rule != null)
            {
                _devicesRules.Remove(rule);
            }
            else
            {
                throw new Exception(string.Format("Não existe uma regra cadastrada para {0} {1}!", manufacturer, model));
            }
        }

        public int GetInterval(string manufacturer, string model)
        {
            if (_devicesRules == null || _devicesRules.Count == 0) return _suppliesIntervalDefault;

            if (!string.IsNullOrEmpty(manufacturer))
            {
                manufacturer = manufacturer.ToUpper();

                if (!string.IsNullOrEmpty(model))
                {
                    model = model.ToUpper();
                    MonitorationDeviceRule rule =_devicesRules.Find(m => m.Manufacturer.Equals(manufacturer) && m.Model.Equals(model));
                    
                    if (rule != null)
                    {
                        return rule.Time;
                    }

                    MonitorationDeviceRule ruleDefaultManufacturer =
                        _devicesRules.Find(m => m.Manufacturer.Equals(manufacturer) && m.Model.Equals("TODOS"));

                    return ruleDefaultManufacturer != null ? ruleDefaultManufacturer.Time : _suppliesIntervalDefault;
                }
                else
                {
                    MonitorationDeviceRule ruleDefaultManufacturer =
                        _devicesRules.Find(m => m.Manufacturer.Equals(manufacturer) && m.Model.Equals("TODOS"));

                    return ruleDefaultManufacturer != null ? ruleDefaultManufacturer.Time : _suppliesIntervalDefault;
                }
            }
            else
            {
                return _suppliesIntervalDefault;
            }
        }

        /// <summary>
        /// Compares case-insensitively, unlike AddNewRule and RemoveRule, so it can report true for
        /// a pair that those methods treat as absent.
        /// </summary>
        public bool ContainsRule(string manufacturer, string model)
        {
            return _devicesRules != null && _devicesRules.Exists(r => r.Manufacturer.Equals(manufacturer, StringComparison.InvariantCultureIgnoreCase) && r.Model.Equals(model, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
