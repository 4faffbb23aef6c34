/*
 * Mirrors the values under the host's HKLM registry key into an in-memory dictionary and adds or
 * deletes such values, keeping a list of reserved names out of both the view and new additions.
 * The reserved-name list is read once in the constructor from ParametersDB, seeded with a default
 * JSON list on first use, and Load rebuilds the dictionary from the registry. Add and Remove
 * change the registry and then call Load, so SequenceValues matches the registry after each
 * change.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using Newtonsoft.Json;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    public class WindowsRegistry
    {
        private Dictionary<string, string> _sequenceValues;
        private List<string> _ignoratedSequenceValues;

        public WindowsRegistry()
        {
            _sequenceValues = new Dictionary<string, string>();
            // Read once per instance, so later changes to the stored list are not seen until a new
            // WindowsRegistry is created.
            _ignoratedSequenceValues = IgnoratedSequenceValues;
        }

        /// <summary>
        /// Returns the dictionary filled by Load, which is empty until Load runs; a reference taken
        /// before a Load is cleared by it and not refilled, so re-read the property afterwards.
        /// </summary>
        public Dictionary<string, string> SequenceValues
        {
            get
            {
                return _sequenceValues;
            }
        }

        public void Load()
        {
            _sequenceValues.Clear();
            _sequenceValues = new Dictionary<string, string>();

            RegistryKey baseKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\JalvaTec\tormeTro\Host");
            foreach (string sequenceName in baseKey.GetValueNames())
            {
                // Reserved names are matched ignoring case and never enter the dictionary.
                if (!SequenceExistsInIgnorateList(sequenceName))
                {
                    // Each value is read through the JalvaTec.Core.Win32 helper with "" as the
                    // default and turned into text with ToString.
                    string value = JalvaTec.Core.Win32.Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", sequenceName, "").ToString();
                    _sequenceValues.Add(sequenceName, value);
                }
            }

            if (baseKey != null)
            {
                baseKey.Flush();
                baseKey.Close();
            }
        }

        public void Add(string sequenceName, string sequenceValue)
        {
            // The duplicate check ignores case and only looks at names cached by the last Load, so
            // Load must run before Add for it to see the registry; reserved names are not in that
            // cache, hence the separate check below.
            if (SequenceAlreadyExists(sequenceName))
                throw new System.Exception(string.Format(ResourceHelper.GetString("SequenceValueAlreadyExistsInDB"), sequenceName));

            if (SequenceExistsInIgnorateList(sequenceName))
                throw new System.Exception(string.Format(ResourceHelper.GetString("SequenceValueIsReservedToHost"), sequenceName));

            JalvaTec.Core.Win32.Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", sequenceName, sequenceValue);

            Load();
        }

        public void Remove(string sequenceName)
        {
            RegistryKey baseKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\JalvaTec\tormeTro\Host", true);
            // throwOnMissingValue is false, so deleting a name that is not there does nothing
            // instead of throwing.
            baseKey.DeleteValue(sequenceName, false);

            if (baseKey != null)
            {
                baseKey.Flush();
                baseKey.Close();
            }

            Load();
        }
        
        private bool SequenceAlreadyExists(string sequenceName)
        {
            foreach(string s in _sequenceValues.Keys)
            {
                if(s.ToLower() == sequenceName.ToLower())
                    return true;
            }

            return false;
        }

        private bool SequenceExistsInIgnorateList(string sequenceName)
        {
            if (_ignoratedSequenceValues.Find(s => s.ToLower() == sequenceName.ToLower()) != null)
                return true;

            return false;
        }

        #region IgnoratedSequenceValues

        private List<string> IgnoratedSequenceValues
        {
            get
            {
                ParametersDB parametersDB = new ParametersDB();

                string resultRead = parametersDB.Retrieve("IgnoratedSequenceValues");

                if (resultRead == null)
                {
                    // On first use the default list is stored as a JSON array of strings; later
                    // reads deserialize that stored array instead of using the defaults.
                    parametersDB.Insert("IgnoratedSequenceValues", JsonConvert.SerializeObject(GetIgnoratedSequenceValuesDefalt()));

                    return GetIgnoratedSequenceValuesDefalt();
                }
                else
                {
                    return JsonConvert.DeserializeObject<List<string>>(resultRead);
                }
            }
            set
            {
                ParametersDB parametersDB = new ParametersDB();

                if (parametersDB.Retrieve("IgnoratedSequenceValues") == null)
                {
                    parametersDB.Insert("IgnoratedSequenceValues", JsonConvert.SerializeObject(value));
                }
                else
                {
                    parametersDB.Update("IgnoratedSequenceValues", JsonConvert.SerializeObject(value));
                }
            }
        }

        private List<string> GetIgnoratedSequenceValuesDefalt()
        {
            // Reserved names that Load hides from SequenceValues and Add refuses.
            return new List<string>()
            {
                "AccountsCacheConnectString",
                "CacheDataProviderType",
                "DataProviderType",
                "MPSHostKey",
                "PathInstall",
                "UpdatetormeTroHostDBStatus",
                "UpdatePrintHostDescription",
                "Version",
                "PrintersMonitorConnect",
                "PrintersMonitorConnectString",
                "InstallerLanguage",
                "VersionControl"
            };
        }

        #endregion
    }
}
