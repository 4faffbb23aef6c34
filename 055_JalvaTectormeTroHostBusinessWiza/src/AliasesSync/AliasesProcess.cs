/*
 * Turns a semicolon-separated alias file into an aliases data file. GetAliasesProcess reads the
 * column positions and the header flag from the AliasesMapper.alm XML file in the Importer\Aliases
 * work folder and builds a process from them. Execute then parses the first .csv file in that
 * folder, or failing that the first .txt file, into the shared _aliases collection and passes it
 * to AliasesManager to be written under a generated file name. Each row is checked, and its domain
 * names are resolved through the user domain rules service before the row is added. ShowDialog
 * opens the wizard, and SaveLastExecutedScheduling records the last run time in
 * AliasesImporterSettings.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;


    using JalvaTec.tormeTro.Common.Metadata.AliasesData;
    using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
    using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
    using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
    using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
    using JalvaTec.tormeTro.Host.Business.ServerSettings;
    using JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync.UI;
    using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
    
    /// <summary>
    /// Represents the logic of the Aliases Sync.
    /// </summary>
    public class AliasesProcess : IProcess
    {
        #region [ Private attributes. ]

        /// <summary>
        /// Aliases file path.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Aliases data folder path.
        /// </summary>
        private string _aliasesFolder;

        /// <summary>
        /// When true, the file's first line holds column titles, and ProccesCsvFile skips it before
        /// reading data.
        /// </summary>
        private bool _validFirstLine;

        /// <summary>
        /// Collects every alias parsed from the file. Execute hands this same instance to the
        /// saving AliasesManager, so it must be filled before Save runs.
        /// </summary>
        private Aliases _aliases;

        /// <summary>
        /// These are zero-based positions of each value in a row split on ';'. An index past a
        /// row's last field makes GetAlias throw, and ProccesCsvFile reports that with the line
        /// number.
        /// </summary>
        private int _mainDomainNameIndex;

        private int _mainLogonNameIndex;

        /// <summary>
        /// A value of -1 means the file has no full name column, and GetAlias then leaves
        /// MainFullName unset.
        /// </summary>
        private int _mainFullNameIndex;

        private int _slaveDomainNameIndex;

        private int _slaveLogonNameIndex;

        #endregion

        #region [ Public methods. ]

        /// <summary>
        /// Initializes a new instance of the <see cref="AliasesProcess"/> class.
        /// </summary>
        /// <param name="filePath">
        /// Aliases file path.
        /// </param>
        public AliasesProcess(string filePath, bool validFirstLine,
            int mainDomainNameIndex, int mainLogonNameIndex, int mainFullNameIndex,
            int slaveDomainNameIndex, int slaveLogonNameIndex)
        {
            // This folder holds the mapper file, the input .csv or .txt file and the generated
            // aliases file.
            this._aliasesFolder = Settings.WorkFolder + @"\Importer\Aliases";
            this._filePath = filePath;
            this._validFirstLine = validFirstLine;
            this._aliases = new Aliases();
            this._mainDomainNameIndex = mainDomainNameIndex;
            this._mainLogonNameIndex = mainLogonNameIndex;
            this._mainFullNameIndex = mainFullNameIndex;
            this._slaveDomainNameIndex = slaveDomainNameIndex;
            this._slaveLogonNameIndex = slaveLogonNameIndex;
        }

        /// <summary>
        /// Gets an instance of AliasesProcess from xml.
        /// </summary>
        /// <returns>Instance of AliasesProcess.</returns>
        public static AliasesProcess GetAliasesProcess()
        {
            string settingsPath = Settings.WorkFolder + @"\Importer\Aliases\AliasesMapper.alm";

            // A missing mapper file is reported as FileNotFoundException before any parsing.
            if (!File.Exists(settingsPath))
            {
                throw new FileNotFoundException("Arquivo de importação não foi encontrado no diretorio:" + Settings.WorkFolder + @"\Importer\Aliases\AliasesMapper.alm");
            }

            bool validFirstLine;

            int mainDomainNameIndex;
            int mainLogonNameIndex;
            int mainFullNameIndex;

            int slaveDomainNameIndex;
            int slaveLogonNameIndex;

            try
            {
                // Any failure inside this block is turned into a single FormatException that names
                // the file. That covers unreadable XML, a missing validFirstLine element, no
                // matching descendant for First, and non-numeric text for Convert.ToInt32.
                XElement settingsFile = XElement.Load(settingsPath);

                // TryParse leaves validFirstLine false when the text is not a boolean, so an
                // unrecognised value means no header row rather than an error.
                bool.TryParse(settingsFile.Element("validFirstLine").Value, out validFirstLine);

                // Each index is the value of the first descendant, in document order, whose
                // serialized markup contains the column name. For example, a
                // <MainDomainName>0</MainDomainName> element under a child of the root yields
                // index 0.
                mainDomainNameIndex = Convert.ToInt32(settingsFile.Elements().Descendants().Where(x => x.ToString().Contains("MainDomainName"))
                    .Select(x => x.Value).First());

                mainLogonNameIndex = Convert.ToInt32(settingsFile.Elements().Descendants().Where(x => x.ToString().Contains("MainLogonName"))
                    .Select(x => x.Value).First());

                mainFullNameIndex = Convert.ToInt32(settingsFile.Elements().Descendants().Where(x => x.ToString().Contains("MainFullName"))
                    .Select(x => x.Value).First());

                slaveDomainNameIndex = Convert.ToInt32(settingsFile.Elements().Descendants().Where(x => x.ToString().Contains("SlaveDomainName"))
                    .Select(x => x.Value).First());

                slaveLogonNameIndex = Convert.ToInt32(settingsFile.Elements().Descendants().Where(x => x.ToString().Contains("SlaveLogonName"))
                    .Select(x => x.Value).First());
            }
            catch (Exception)
            {
                throw new FormatException("Erro ao ler o arquivo: " + Settings.WorkFolder + @"\Importer\Aliases\AliasesMapper.alm");
            }

            // The mapper file path is passed as filePath. Execute and ProccesCsvFile work from
            // _aliasesFolder, not from _filePath.
            return new AliasesProcess(Settings.WorkFolder + @"\Importer\Aliases\AliasesMapper.alm", validFirstLine,
                mainDomainNameIndex, mainLogonNameIndex, mainFullNameIndex,
                slaveDomainNameIndex, slaveLogonNameIndex);
        }

        /// <summary>
        /// Process the CSV file and generate the aliases file(.ald).
        /// </summary>
        public void Execute()
        {
            // This must run first, because it fills _aliases, which is later handed to the saving
            // manager. When no input file is found it adds nothing, and the save below still runs.
            this.ProccesCsvFile();

            // Generate and update file version and filename
            var aliasesManager = new AliasesManager();

            // One AliasesManager produces the file name, and a second instance performs the save
            // using the path built from that name.
            string filename = aliasesManager.Generate();

            // Generates the file and saves it at the given path.
            var saveFileManager = new AliasesManager();

            var enterpriseKey = string.Empty;

            // Cloud servers use the cloud enterprise key. Hybrid servers use the 360 key only when
            // that option is enabled, and get an empty key otherwise. Every other server type gets
            // an empty key.
            switch (Settings.ServerType)
            {
                case Host.Business.ServerSettings.ServerType.Cloud:
                    enterpriseKey = CloudTormetro.EnterpriseKeyCloud;
                    break;
                case Host.Business.ServerSettings.ServerType.Hybrid:
                    enterpriseKey = HybridTormetro.IsUseEnterpriseKeyFor360 ? HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                default:
                    enterpriseKey = string.Empty;
                    break;
            }

            saveFileManager.EnterpriseKey = enterpriseKey;
            saveFileManager.FullPathALD = this._aliasesFolder + "\\" + filename;
            saveFileManager.AliasCollection = this._aliases;

            saveFileManager.Save();
        }

        /// <summary>
        /// Show the Aliases Sync wizard and make all the actions in the user interface.
        /// </summary>
        public void ShowDialog()
        {
            var baseWizardForm = new BaseWizardForm();   // Creates a new instance of the main wizard.

            baseWizardForm.ShowDialog();                 // Calls the Show Dialog.

            // The form is disposed only when it has not already been disposed.
            if (!baseWizardForm.IsDisposed)
            {
                baseWizardForm.Dispose();                // Dispose the instance.
            }
        }

        public void SaveLastExecutedScheduling()
        {
            // The time is stored as local time, not UTC.
            AliasesImporterSettings.LastExecution = DateTime.Now;
        }
        #endregion

        #region [ Private methods. ]

        /// <summary>
        /// Processes the CSV file.
        /// </summary>
        private void ProccesCsvFile()
        {
            // Only the first matching file is read. A .txt file is used only when no .csv file
            // exists, and with neither the method returns without touching _aliases.
            string[] files = Directory.GetFiles(this._aliasesFolder, "*.csv");

            if (files.Length == 0)
            {
                files = Directory.GetFiles(this._aliasesFolder, "*.txt");
                if (files.Length == 0)
                {
                    return;
                }
            }
            // The input is decoded with code page 28591, the same one IntermediateStep2 uses for
            // its preview.
            using (StreamReader csvFile = new StreamReader(files[0], Encoding.GetEncoding(28591)))
            {
                var line = 1;
                var lineString = csvFile.ReadLine();

                if (this._validFirstLine)
                {
                    lineString = csvFile.ReadLine();
                    line++;
                }

                // Both lists are loaded once before the loop and reused for every row's domain
                // name lookup.
                List<UserDomain> allUserDomainsFromDb =
                    new List<UserDomain>(IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create().UserDomains.RetrieveAll());
                List<UserDomainRule> userDomainRules = new List<UserDomainRule>(
                    IoC.GetInstance().Get<IUserDomainRulesService>().RetrieveAll());
                // Reading stops at end of file and also at the first empty line, so rows after a
                // blank line are not read.
                while (!string.IsNullOrEmpty(lineString))
                {
                    try
                    {
                        var alias = this.GetAlias(lineString, userDomainRules, allUserDomainsFromDb);
                        if (alias != null)
                        {
                            this._aliases.Add(alias);
                        }

                        lineString = csvFile.ReadLine();
                        line++;
                    }
                    catch (Exception ex)
                    {

                        // Any row error aborts the whole file and is rethrown with the line
                        // number. Aliases already added stay in _aliases, but Execute never
                        // reaches Save.
                        throw new Exception("Falha ao processar arquivo. Erro na linha: " + line + ". " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Gets an instance of alias from a line fo the csv file.
        /// </summary>
        /// <param name="line">Line with the fields.</param>
        /// <returns>Instance of alias.</returns>
        private Alias GetAlias(string line, List<tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule.UserDomainRule> userDomainRules, List<tormeTro.Host._360.Domain.UsersModule.UserDomainsModule.UserDomain> userDomainsFromDb)
        {
            Alias alias = null;
            // The row is split on ';' with no quoting, so a field cannot contain a semicolon.
            var fields = line.Split(';');

            if (fields.Length != 0)
            {
                // Only the main domain field is checked for being empty; the slave domain text is
                // passed on as read.
                if (string.IsNullOrEmpty(fields[this._mainDomainNameIndex]))
                {
                    throw new Exception("Dominio inválido!");
                }

                // Both logons must pass ValidateLogon, or the whole row fails.
                if (!ValidateLogon(fields[this._mainLogonNameIndex]) || !this.ValidateLogon(fields[this._slaveLogonNameIndex]))
                {
                    throw new Exception("Login principal ou secundário inválido!");
                }
                // Both domain names are resolved from the raw field text through the rules
                // service, using the preloaded rules and domains.
                var mainDomainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(userDomainRules, userDomainsFromDb, fields[this._mainDomainNameIndex]);
                var slaveDomainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(userDomainRules, userDomainsFromDb, fields[this._slaveDomainNameIndex]);

                alias = new Alias();
                alias.MainDomainName = mainDomainName;
                alias.MainLogonName = fields[this._mainLogonNameIndex];
                // An index of -1 means there is no full name column, so that field is skipped.
                if (this._mainFullNameIndex != -1)
                    alias.MainFullName = fields[this._mainFullNameIndex];

                alias.SlaveDomainName = slaveDomainName;
                alias.SlaveLogonName = fields[this._slaveLogonNameIndex];
            }

            return alias;
        }

        /// <summary>
        /// Validate the logon
        /// </summary>
        private bool ValidateLogon(string logon)
        {
            //Filter for Bad characters
            if ((from t in logon
                 where logon.Length > logon.IndexOf(t)
                 where !("\\/\"[]:|<>+=;,?*'".LastIndexOf(logon.Substring(logon.IndexOf(t), 1), StringComparison.Ordinal) < 0)
                 select t).Any())
            {
                return false;
            }

            // An empty logon, or one made only of dots and spaces, is rejected. For example, ". ."
            // becomes " " after the dots are removed, and then "" after Trim.
            if (logon.Replace(".", "").Trim().Length == 0)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
