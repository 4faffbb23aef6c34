using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Business
{
    /// <summary>
    /// Settings of the LiveUpdate client: whether the host updates itself (kept in
    /// LiveUpdateSettings.xml under the LiveUpdate work folder; on when never saved) and the
    /// packages it holds for the agents.
    /// </summary>
    public class LiveUpdateSettings
    {
        public LiveUpdateSettings()
        {
            IsAutomaticUpdateEnabled = true;
            tormeTroAgentSettings = new ProductSettings("tormeTro.Agent");
        }

        public bool IsAutomaticUpdateEnabled { get; set; }

        /// <summary>
        /// The agent packages, read from the folder by <see cref="Load"/>.
        /// </summary>
        [XmlIgnore]
        public ProductSettings tormeTroAgentSettings { get; set; }

        private static string FilePath
        {
            get { return Settings.WorkFolder + "LiveUpdateSettings.xml"; }
        }

        public void Load()
        {
            if (File.Exists(FilePath))
                IsAutomaticUpdateEnabled = File.ReadAllText(FilePath).FromXMLToObject<LiveUpdateSettings>().IsAutomaticUpdateEnabled;

            tormeTroAgentSettings.Load();
        }

        public void Save()
        {
            if (!Directory.Exists(Settings.WorkFolder))
                Directory.CreateDirectory(Settings.WorkFolder);

            this.ToXML(FilePath);
        }
    }

    /// <summary>
    /// The packages of one product: under Packages\&lt;product&gt;\ one folder per version (its
    /// name) holding the package file.
    /// </summary>
    public class ProductSettings
    {
        public ProductSettings(string productName)
        {
            ProductName = productName;
            PackagesList = new List<Package>();
        }

        public string ProductName { get; private set; }

        public string PackagesFolder
        {
            get { return Settings.WorkFolder + @"Packages\" + ProductName + @"\"; }
        }

        public List<Package> PackagesList { get; private set; }

        /// <summary>
        /// Lists the version folders that hold a package; other folders are left out.
        /// </summary>
        public void Load()
        {
            PackagesList = new List<Package>();
            if (!Directory.Exists(PackagesFolder))
                return;

            foreach (string versionFolder in Directory.GetDirectories(PackagesFolder))
            {
                Version version;
                string[] files = Directory.GetFiles(versionFolder);
                if (!Version.TryParse(Path.GetFileName(versionFolder), out version) || files.Length == 0)
                    continue;

                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                PackagesList.Add(new Package { PackageVersion = Path.GetFileName(versionFolder), FileName = Path.GetFileName(files[0]) });
            }
        }
    }
}
