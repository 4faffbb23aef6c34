/*
 * Imports quotas from a semicolon-separated file and saves them through QuoteManager.
 * GetQuotesImporterProcess builds an instance from the first .csv in the Importer\Quotas work
 * folder and the stored importer settings. Execute then reads the file line by line and turns each
 * line into a user, group or account quota with GetQuotas. It hands the collected list, the quota
 * unit, the recurrence settings and an enterprise key chosen by server type to QuoteManager.Save.
 * An exception on any line aborts the whole import before anything is saved.
 */
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter.UI;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ObjectsQuota = JalvaTec.tormeTro.Common.Metadata.QuotasData2.ObjectsQuota;


namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter
{
    public class QuotesImporterProcess : IProcess
    {
        string _filePath;
        string _quotasFolder;
        bool _validFirstLine;
        List<ObjectQuota> _quotasList;
        RecurrenceProperties _recurrenceProperties;
        FileCharacteristics _fileCharacteristics;
        int _quotaType;
        ObjectsQuotaTypes _importType;
        bool _recurrenceIsEnable;

        public QuotesImporterProcess(string filePath, FileCharacteristics fileCharacteristics, ObjectsQuotaTypes importType, int quotaType, RecurrenceProperties recurrenceProperties, bool recurrenceIsEnable)
        {
            _filePath = filePath;
            // This is the same folder that GetQuotesImporterProcess scans for .csv files, and the
            // generated quota file is written here too.
            _quotasFolder = Settings.WorkFolder + @"\Importer\Quotas";
            _validFirstLine = fileCharacteristics.ValidFirstLine;
            _quotasList = new List<ObjectQuota>();
            _fileCharacteristics = fileCharacteristics;
            _importType = importType;
            _quotaType = quotaType;
            _recurrenceProperties = recurrenceProperties;
            _recurrenceIsEnable = recurrenceIsEnable;
        }

        /// <summary>
        /// ProccessCsvFile must run first because it fills _quotasList, which is assigned to the
        /// manager just before Save.
        /// </summary>
        public void Execute()
        {
            ProccessCsvFile();
            // This instance only produces the file name, generated from the local IP address, the
            // current time and the GZip and no-encryption options; a second QuoteManager does the
            // save.
            string filename = new QuoteManager().Generate(MiscUtils.LocalIPAddress(), DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtNone);

            var quoteManager = new QuoteManager();

            #region Settings Enterprise Key By Plataform
            var enterprisekey = "";

            // Cloud uses the cloud key. Hybrid uses the 360 key only when it is enabled for 360,
            // otherwise an empty key. Local uses an empty key, and any other server type keeps the
            // initial empty string.
            switch (Settings.ServerType)
            {
                case ServerType.Cloud:
                    enterprisekey = CloudTormetro.EnterpriseKeyCloud;
                    break;
                case ServerType.Hybrid:
                    enterprisekey = HybridTormetro.IsUseEnterpriseKeyFor360 ? HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case ServerType.Local:
                    enterprisekey = string.Empty;
                    break;
            }

            #endregion
            quoteManager.EnterpriseKey = enterprisekey;
            // _quotaType is cast directly to QuotaUnits, so the integer must match that enum; the
            // same value also picks the page fields in GetQuotas.
            quoteManager.QuotaUnity = (QuotaUnits)_quotaType;
            quoteManager.FullPathXML = _quotasFolder + "\\" + filename;
            quoteManager.ObjectsQuotaType = _importType;
            quoteManager.Folder = _quotasFolder;
            quoteManager.RecurrenceProperties = _recurrenceProperties;
            quoteManager.RecurrenceEnabled = _recurrenceIsEnable;
            quoteManager.ObjectsQuotasList = _quotasList;
            quoteManager.Save();
        }

        public void ShowDialog()
        {
            var frm = new QuotasWizardForm();
            frm.ShowDialog();
        }

        public void SaveLastExecutedScheduling()
        {
            QuotasImporterSettings.LastExecution = DateTime.Now;
        }

        void ProccessCsvFile()
        {
            // Both lists are loaded once per file and passed to every GetQuotas call, so each
            // line's domain lookup works on these in-memory lists.
            var allUserDomainsFromDb = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create().UserDomains.RetrieveAll().ToList();
            var allUserDomainRulesFromDb = IoC.GetInstance().Get<IUserDomainRulesService>().RetrieveAll().ToList();

            // Code page 28591 is ISO-8859-1 (Latin-1), so each byte of the file is read as one
            // character, including accented ones.
            using (StreamReader sr = new StreamReader(_filePath, Encoding.GetEncoding(28591)))
            {
                // lineNumber counts physical lines, including a skipped header, so errors point at
                // the file's real line; with a header, the first data line is reported as 2.
                int lineNumber = 1;

                string line = sr.ReadLine();

                if (_validFirstLine)
                {
                    line = sr.ReadLine();
                    lineNumber++;
                }

                // Reading stops at end of file or at the first empty line, and any lines after a
                // blank one are ignored.
                while (!string.IsNullOrEmpty(line))
                {
                    try
                    {
                        var objectQuota = GetQuotas(allUserDomainsFromDb, allUserDomainRulesFromDb, line);

                        if (objectQuota != null)
                            _quotasList.Add(objectQuota);

                        line = sr.ReadLine();
                        lineNumber++;
                    }
                    catch (Exception ex)
                    {
                        // This wraps any failure with the line number, including an index beyond
                        // the line's field count. Only the original message is kept, not the
                        // exception itself.
                        throw new Exception("Falha ao processar arquivo. Erro na linha: " + lineNumber.ToString() + ". " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one quota from a line split on ';', using the column indexes in
        /// _fileCharacteristics.Colunms. The domain column is required for every type. Fields are
        /// read by position, so a line with fewer fields than a configured index throws.
        /// </summary>
        ObjectQuota GetQuotas(List<UserDomain> userDomainsFromDb, List<UserDomainRule> userDomainRulesFromDb, string line)
        {
            ObjectQuota objectQuota = null;
            string[] arLine = line.Split(';');

            if (arLine.Length != 0)
            {
                if(string.IsNullOrEmpty(arLine[_fileCharacteristics.Colunms.ColumnDomain]))
                {
                    throw new Exception("Dominio inválido!");
                }

                switch (_importType)
                {
                    case ObjectsQuotaTypes.User:
                        {
                            if (!ValidateLogon(arLine[_fileCharacteristics.Colunms.ColumnLogon]))
                            {
                                throw new Exception("Usuário inválido!");
                            }

                            objectQuota = new ObjectsQuota.UserQuota();
                            var userDomainRule = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(userDomainRulesFromDb, userDomainsFromDb, arLine[_fileCharacteristics.Colunms.ColumnDomain]);
                            (objectQuota as ObjectsQuota.UserQuota).Logon = userDomainRule + "\\" + arLine[_fileCharacteristics.Colunms.ColumnLogon];
                            break;
                        }
                    // Groups only require a non-empty name in the logon column; the resolved
                    // domain rule and the name are stored separately.
                    case ObjectsQuotaTypes.UserGroup:
                        {
                            if (arLine[_fileCharacteristics.Colunms.ColumnLogon] == string.Empty)
                            {
                                throw new Exception("Grupo inválido!");
                            }

                            objectQuota = new ObjectsQuota.UserGroupQuota();
                            var userDomainRule = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(userDomainRulesFromDb, userDomainsFromDb, arLine[_fileCharacteristics.Colunms.ColumnDomain]);
                            (objectQuota as ObjectsQuota.UserGroupQuota).Domain = userDomainRule;
                            (objectQuota as ObjectsQuota.UserGroupQuota).Name = arLine[_fileCharacteristics.Colunms.ColumnLogon];
                            break;
                        }
                    case ObjectsQuotaTypes.Account:
                        {
                            objectQuota = new ObjectsQuota.AccountQuota();
                            (objectQuota as ObjectsQuota.AccountQuota).Code = String.Empty;
                            (objectQuota as ObjectsQuota.AccountQuota).Name = String.Empty;
                            break;
                        }
                    default:
                        throw new ArgumentException("tipo desconhecido");
                }

                // Selects which page fields come from the file. Type 1 reads the mono column as
                // the combined total. Type 2 reads mono and color and sums them, e.g. 100 and 20
                // give PagesBoth 120. Type 3 reads the mono column as a decimal with a comma or
                // dot, so "12,50" becomes 12.5 and an empty cell gives 0. Any other value leaves
                // the page fields untouched.
                switch (_quotaType)
                {
                    case 1:
                        {
                            objectQuota.PagesBoth = (double)Int32.Parse(arLine[_fileCharacteristics.Colunms.ColumnPgsMono]);
                            objectQuota.PagesMono = objectQuota.PagesColor = 0;
                            break;
                        }
                    case 2:
                        {
                            objectQuota.PagesColor = Int32.Parse(arLine[_fileCharacteristics.Colunms.ColumnPgsColor]);
                            objectQuota.PagesMono = (double)Int32.Parse(arLine[_fileCharacteristics.Colunms.ColumnPgsMono]);
                            objectQuota.PagesBoth = objectQuota.PagesMono + objectQuota.PagesColor;
                            objectQuota.PagesValue = 0;
                            break;
                        }
                    case 3:
                        {
                            objectQuota.PagesValue = arLine[_fileCharacteristics.Colunms.ColumnPgsMono].Replace(',', '.') != String.Empty ? Convert.ToDouble(arLine[_fileCharacteristics.Colunms.ColumnPgsMono].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) : 0.0;
                            objectQuota.PagesColor = 0;
                            objectQuota.PagesMono = 0.0;
                            objectQuota.PagesBoth = 0.0;
                            break;
                        }
                }

                // An index of -1 marks an unmapped column; the quota is unlimited only when the
                // column is mapped and holds exactly "1".
                objectQuota.IsUnlimited = _fileCharacteristics.Colunms.ColumnIsLimited > -1 && arLine[_fileCharacteristics.Colunms.ColumnIsLimited] == "1";

                int i;
                int j;
                // A mapped corporate column holding 2 marks the quota private, and a mapped
                // expiration column holding 1 marks it expiring; unparsable or other values give
                // false.
                objectQuota.IsPrivateQuota = _fileCharacteristics.Colunms.ColumnCorporate > -1 && (Int32.TryParse(arLine[_fileCharacteristics.Colunms.ColumnCorporate], out i) && i == 2);
                objectQuota.IsExpireQuota = _fileCharacteristics.Colunms.ColumnExpiration > -1 && (Int32.TryParse(arLine[_fileCharacteristics.Colunms.ColumnExpiration], out j) && j == 1);

                // The expiry date is read only for expiring quotas that have a mapped date column.
                // It is parsed with pt-BR conventions (day before month), and a parse failure
                // aborts the line.
                if (_fileCharacteristics.Colunms.ColumnDateExpire != -1 && objectQuota.IsExpireQuota)
                {
                    try
                    {
                        objectQuota.DateExpire = Convert.ToDateTime(arLine[_fileCharacteristics.Colunms.ColumnDateExpire], CultureInfo.GetCultureInfo("pt-Br"));
                    }
                    catch (Exception)
                    {
                        objectQuota.DateExpire = DateTime.MinValue;

                        throw new InvalidCastException("Não foi possivel converter: " + arLine[_fileCharacteristics.Colunms.ColumnDateExpire] + " em uma data valida.");
                    }
                }
                else
                {
                    objectQuota.DateExpire = DateTime.MinValue;
                }
            }

            return objectQuota;
        }

        /// <summary>
        /// Rejects a logon that contains any character from the listed set, or that is made only of
        /// dots and whitespace, e.g. ".." or " . ".
        /// </summary>
        bool ValidateLogon(string logon)
        {
            if (logon.Where((t, i) => "\\/\"[]:|<>+=;,?*'".LastIndexOf(logon.Substring(i, 1), StringComparison.Ordinal) >= 0).Any())
            {
                return false;
            }

            if(logon.Replace(".", "").Trim().Length == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the folder has no .csv file. Otherwise it builds a process for the
        /// first file Directory.GetFiles returns, whose order is not guaranteed, using the layout,
        /// import type, quota type and recurrence settings stored in QuotasImporterSettings.
        /// </summary>
        internal static IProcess GetQuotesImporterProcess()
        {
            string[] filesInFolder = Directory.GetFiles(Settings.WorkFolder + @"\Importer\Quotas", "*.csv");

            if (filesInFolder.Length == 0)
                return null;

            FileCharacteristics schemaInFile = QuotasImporterSettings.FileCharacteristics.FromXMLToObject<FileCharacteristics>();
            // ImportType is converted through its string form, so it must match an
            // ObjectsQuotaTypes member name or number, or Enum.Parse throws.
            ObjectsQuotaTypes importTypeInFile = (ObjectsQuotaTypes)Enum.Parse(typeof(ObjectsQuotaTypes), QuotasImporterSettings.ImportType.ToString());
            int quotaTypeInFile = QuotasImporterSettings.QuotaType;
            bool recurrenceIsEnable = QuotasImporterSettings.EnableRecurrence;
            RecurrenceProperties recurrenceProperties = null;

            if(recurrenceIsEnable)
            {
                // recurrenceProperties.xml is read only when recurrence is enabled; otherwise null
                // is passed along.
                recurrenceProperties = File.ReadAllText(Settings.WorkFolder + @"\Importer\Quotas\recurrenceProperties.xml").FromXMLToObject<RecurrenceProperties>();
            }

            return new QuotesImporterProcess(filesInFolder[0], schemaInFile, importTypeInFile, quotaTypeInFile, recurrenceProperties, recurrenceIsEnable);
        }
    }
}
