/*
 * Stores each machine's history of applied updates as an XML file in the Machines folder, one file
 * per machine named "<name>_<strongName>.xml". Save writes the whole object with ToXML. Load reads
 * the file back with FromXMLToObject, and first creates it through Save if it is missing.
 * LoadMachines rebuilds every machine from the names of the files in the folder. GetStrongName
 * produces the identifier used in those file names.
 */
using System;
using System.Collections.Generic;
using System.IO;

using JalvaTec.Core.Security;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Business
{
    public class Machine
    {
        /// <summary>
        /// Settings.WorkFolder is joined by plain concatenation, so it needs a trailing separator.
        /// This is evaluated once, when the type is first used.
        /// </summary>
        private static string _folderPath = Settings.WorkFolder + @"Machines\";
        private string _name;
        private string _strongName;
        private List<UpdateResult> _updatesList;

        /// <summary>
        /// Obtém ou define o nome da máquina.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public string StrongName
        {
            get
            {
                return _strongName;
            }

            set
            {
                _strongName = value;
            }
        }

        /// <summary>
        /// Obtém ou define a lista de atualizações feitas.
        /// </summary>
        public List<UpdateResult> UpdatesList
        {
            get
            {
                return _updatesList;
            }

            set
            {
                _updatesList = value;
            }
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="Machine"/>.
        /// </summary>
        public Machine()
        {
            _name = String.Empty;
            _updatesList = new List<UpdateResult>();
            _strongName = string.Empty;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one does not create the update list; the list
        /// gets a value only when Load runs.
        /// </summary>
        public Machine(string machineName, string strongName)
        {
            _name = machineName;
            _strongName = strongName;
        }

        public void Load()
        {
            // Both values form the file name; if either is blank, Load returns and the list keeps
            // its current value.
            if (string.IsNullOrWhiteSpace(_name) || string.IsNullOrWhiteSpace(_strongName)) return;

            string path = _name + "_" + _strongName + ".xml";
            if (!File.Exists(_folderPath + path))
            {
                // For a machine seen for the first time, this writes its current state, so the
                // read below always finds a file.
                Save();
            }

            Machine machineBackup;
            try
            {
                using (StreamReader sr = new StreamReader(_folderPath + path))
                {
                    machineBackup = sr.ReadToEnd().FromXMLToObject<Machine>();
                }
            }
            catch (IOException ex)
            {
                throw new Exception("Arquivo sendo usado por outro processo. Detalhes: " + ex.Message);
            }

            // Only the update list is taken from the file; Name and StrongName keep the values
            // already set on this instance.
            _updatesList = machineBackup._updatesList;
        }

        public void Save()
        {
            if (string.IsNullOrWhiteSpace(_name) || string.IsNullOrWhiteSpace(_strongName)) return;

            if (!Directory.Exists(_folderPath)) Directory.CreateDirectory(_folderPath);

            string path = _name + "_" + _strongName + ".xml";
            try
            {
                this.ToXML(_folderPath + path);
            }
            catch (IOException ex)
            {
                throw new Exception("Arquivo sendo usado por outro processo. Detalhes: " + ex.Message);
            }
        }

        public static string GetStrongName(string ip, string computerName)
        {
            string strongName = Settings.StrongName;
            // Once a strong name is stored in Settings, it is returned unchanged whatever ip and
            // computerName are passed.
            if (!String.IsNullOrWhiteSpace(strongName)) return strongName;

            strongName = ip + "-" + computerName + "-" + DateTime.Now.ToString("yyyyMMddHHmmss");
            strongName = Hash.CreateHash(strongName).Replace("-", "");

            Settings.StrongName = strongName;

            return strongName;
        }

        public static List<Machine> LoadMachines()
        {
            List<Machine> result = new List<Machine>();
            try
            {
                foreach (var file in Directory.GetFiles(_folderPath))
                {
                    Machine machine = new Machine();
                    // Example: Machines\PC01_ABC123.xml yields Name "PC01" and StrongName
                    // "ABC123".
                    string[] nameParts = Path.GetFileNameWithoutExtension(file).Split('_');
                    machine.Name = nameParts[0];
                    machine.StrongName = nameParts[1];
                    machine.Load();
                    result.Add(machine);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing Machines folder or an unreadable file, stops the
                // whole load, and only the original message is kept.
                throw new Exception("Falha ao carregar xml de máquinas: " + ex.Message);
            }

            return result;
        }
    }
}
