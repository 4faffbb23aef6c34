/*
 * Reads a semicolon-separated file of logons, domains and accounts, and turns each line into an
 * allowed or denied account entry for that user. It then writes the result in batches and sends it
 * to the server. AddAccountToAppropriateCollection resolves or creates domains, accounts and users
 * with locally numbered IDs in the shared UserImporterManager lists, and keeps one
 * SelectableAccount per user in _selectableAccountObjects. Execute parses the file only if no
 * earlier ProcessCsvFile call on this instance completed; WriteFiles then writes one file per
 * group of up to 1000 users before SendToServer runs. Column positions come from the constructor,
 * which GetSelectableAccountsProcess fills from saved settings and SaveSelectableAccountsSettings
 * stores back.
 */
using JalvaTec.Core;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.UI;
using JalvaTec.tormeTro.Common.Metadata.UserImporter;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.SelectableAccountsImporter.UI;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.SelectableAccountsImporter
{
    using Domain = JalvaTec.tormeTro.Common.Metadata.UserImporter.Domain;

    public class SelectableAccountsProcess : IProcess
    {
        /// <summary>
        /// Cache from the domain text exactly as read from the file to its local domain ID, so each
        /// distinct spelling goes through the domain rule lookup only once.
        /// </summary>
        Dictionary<string, int> _processedDomains;
        UserImporterManager _importManager;
        string _selectableAccountsFolder;
        string _filePath;
        bool _validFirstLine;
        List<SelectableAccount> _selectableAccountObjects;
        /// <summary>
        /// Zero-based positions of columns in a split line; _codeIndex is -1 when the file has no
        /// account code column, and _isSelectableIndex is not read when _isStandardSelectable is
        /// set.
        /// </summary>
        int _isSelectableIndex, _codeIndex, _loginIndex, _accountNameIndex, _domainIndex;
        /// <summary>
        /// When set, every line gets the same allowed or denied result from
        /// _standardSelectableOption, where nonzero means allowed, instead of reading a column.
        /// </summary>
        bool _isStandardSelectable;
        int _standardSelectableOption;

        /// <summary>
        /// Counters for the IDs given to newly created users, domains and accounts; each is
        /// incremented before use, so the first ID of each kind is 1.
        /// </summary>
        int _userIdAux = 0, _domainIdAux = 0, _accountIdAux = 0;

        /// <summary>
        /// Set only after the whole file has been read without error, so Execute skips parsing when
        /// ProcessCsvFile already succeeded on this instance.
        /// </summary>
        bool _fileIsProcessed = false;

        /// <summary>
        /// Loaded once here and passed to the domain rule service on every GetDomainID call, so
        /// database changes made later do not reach this instance.
        /// </summary>
        private List<UserDomain> _userDomainsOnDB;
        private List<UserDomainRule> _userDomainRulesOnDB;

        /// <summary>
        /// Builds the work folder path and empty collections and loads domain data from the
        /// database; the public constructor chains to it, so every instance does this work.
        /// </summary>
        private SelectableAccountsProcess() {
            _selectableAccountsFolder = Settings.WorkFolder + "\\Importer\\SelectableAccounts";
            _importManager = new UserImporterManager();
            _selectableAccountObjects = new List<SelectableAccount>();
            _processedDomains = new Dictionary<string, int>();

            _userDomainsOnDB = JalvaTec.tormeTro.Host.Infra.Framework.IoC.IoC.
                GetInstance().Get<IHost360UnitOfWorkFactory>().Create().UserDomains.RetrieveAll().ToList();
            _userDomainRulesOnDB = JalvaTec.tormeTro.Host.Infra.Framework.IoC.IoC.
                GetInstance().Get<IUserDomainRulesService>().RetrieveAll().ToList();
        }

        /// <summary>
        /// Only stores the column layout and selection mode; the file is not opened until
        /// ProcessCsvFile.
        /// </summary>
        public SelectableAccountsProcess(string filePath, bool validFirstLine, int isSelectableIndex,
            int codeIndex, int loginIndex, int accountNameIndex, int domainIndex, bool isStandardSelectable, int standardSelectableOption)
            : this()
        {
            _filePath = filePath;
            _validFirstLine = validFirstLine;
            _isSelectableIndex = isSelectableIndex;
            _codeIndex = codeIndex;
            _loginIndex = loginIndex;
            _accountNameIndex = accountNameIndex;
            _domainIndex = domainIndex;
            _isStandardSelectable = isStandardSelectable;
            _standardSelectableOption = standardSelectableOption;
        }

        /// <summary>
        /// Runs parse, write and send in that order; the folder is created first because the
        /// manager writes into it. Write and send failures are rethrown with a localized prefix
        /// naming the step, keeping the inner message.
        /// </summary>
        public void Execute() {
            if (!_fileIsProcessed)
                ProcessCsvFile();
            if (!Directory.Exists(_selectableAccountsFolder))
                Directory.CreateDirectory(_selectableAccountsFolder);
            _importManager.Folder = _selectableAccountsFolder;
            try {
                WriteFiles();
            }
            catch (Exception e) {
                throw new Exception(ResourceHelper.GetString("ErrorWritingFile") + " " + ResourceHelper.GetString("Description") + ": " + e.Message);
            }
            try {
                SendToServer();
            }
            catch (Exception e) {
                throw new Exception(ResourceHelper.GetString("ErrorSendingFile") + " " + ResourceHelper.GetString("Description") + ": " + e.Message);
            }
        }

        /// <summary>
        /// Opens the import wizard modally; no state of this instance is passed to it.
        /// </summary>
        public void ShowDialog() {
            SelectableAccountsImportWizard wizard = new SelectableAccountsImportWizard();
            wizard.ShowDialog();
        }

        /// <summary>
        /// Records the local current time as the last run.
        /// </summary>
        public void SaveLastExecutedScheduling() {
            SelectableAccountsSettings.LastExecution = DateTime.Now;
        }

        internal void ProcessCsvFile() {
            try {
                // Decoded with the fixed single-byte code page 28591 rather than the default
                // encoding.
                using (StreamReader streamReader = new StreamReader(_filePath, Encoding.GetEncoding(28591))) {
                    int index = 1;
                    string line = streamReader.ReadLine();
                    // The header line is read and discarded.
                    if (_validFirstLine) {
                        line = streamReader.ReadLine();
                        index++;
                    }
                    // Reading stops at end of file (null) and also at the first blank line, so
                    // lines after an empty line are not read.
                    while (!string.IsNullOrEmpty(line)) {
                        try {
                            AddAccountToAppropriateCollection(line);
                            line = streamReader.ReadLine();
                            index++;
                        }
                        catch (Exception e) {
                            // Adds the failing line number; the outer catch wraps this message
                            // once more with the read error text.
                            throw new Exception(ResourceHelper.GetString("FailureAtLine") + " " + index + ". " +
                                ResourceHelper.GetString("Description") + ": " + e.Message);
                        }
                    }
                    _fileIsProcessed = true;
                }
            }
            catch (Exception ex) {
                // Lets a later Execute call parse again; entries added from earlier lines stay in
                // the manager lists.
                _fileIsProcessed = false;
                throw new Exception(ResourceHelper.GetString("ErrorOnRead") + " " +
                    ResourceHelper.GetString("Description") + ": " + ex.Message);
            }
        }

        internal void SaveSelectableAccountsSettings() {
            SelectableAccountsSettings.AccountNameColumn = _accountNameIndex;
            SelectableAccountsSettings.DomainColumn = _domainIndex;
            SelectableAccountsSettings.LogonColumn = _loginIndex;
            SelectableAccountsSettings.FirstLineIsName = _validFirstLine;
            SelectableAccountsSettings.IsStandardSelectable = _isStandardSelectable;
            SelectableAccountsSettings.StandardSelectableOption = _standardSelectableOption;
            // With the fixed option, -1 is saved instead of the column index, marking that no
            // selectable column is used.
            SelectableAccountsSettings.IsSelectableColumn = _isStandardSelectable ? -1 : _isSelectableIndex;
            SelectableAccountsSettings.AccountCodeColumn = _codeIndex;
        }

        /// <summary>
        /// Splits users into files of at most 1000 and, per file, narrows selectable entries,
        /// accounts and domains to those its users refer to. For example, 2500 users give 2.5, so
        /// the loop writes users 0-999 and 1000-1999 and the remainder block writes GetRange(2000,
        /// 500). With 0 users nothing is written; with exactly 1000 only the loop runs.
        /// </summary>
        private void WriteFiles() {
            string fileAsdName;
            double quantityOfAccessFiles = _importManager.UsersList.Count / 1000d;
            // Full lists are kept here because the manager's lists are replaced by each batch's
            // subset below.
            List<User> allUsers = _importManager.UsersList;
            List<Account> allAccounts = _importManager.AccountsList;
            List<Domain> allDomains = _importManager.DomainsList;
            if (quantityOfAccessFiles >= 1) {
                for (int i = 0; i < (int)quantityOfAccessFiles; i++) {
                    fileAsdName = new FileASDInfo().Generate(MiscUtils.LocalIPAddress(), DateTime.Now,
                    tormeTro.Common.Metadata.General.CompressionMethod.cmpNone, tormeTro.Common.Metadata.General.CryptographyMethod.crtNone,
                    (_importManager.AccountsList.Count > 0), (_importManager.GroupsList.Count > 0), (_importManager.UsersList.Count > 0));
                    _importManager.FileASDName = fileAsdName;
                    _importManager.UsersList = allUsers.GetRange(i * 1000, 1000);
                    _importManager.SelectablesAccountsList = _selectableAccountObjects.FindAll(sa => _importManager.UsersList.Find(u => u.ID == sa.UserID) != null);
                    // An account is kept if any selectable entry of this batch lists it as allowed
                    // or denied.
                    _importManager.AccountsList = allAccounts.FindAll(a => _importManager.SelectablesAccountsList.Find(sa => sa.AllowedAccountsList.Contains(a.AccountID) || sa.DeniedAccountsList.Contains(a.AccountID)) != null);
                    // A domain is kept if a kept account or a batch user belongs to it.
                    _importManager.DomainsList = allDomains.FindAll(d => _importManager.AccountsList.Find(a => a.DomainID == d.DomainID) != null || _importManager.UsersList.Find(u => u.DomainID == d.DomainID) != null);
                    _importManager.WriteFile();
                }
            }
            // Writes the users left after the full groups of 1000, if any.
            if (allUsers.Count % 1000 != 0) {
                fileAsdName = new FileASDInfo().Generate(MiscUtils.LocalIPAddress(), DateTime.Now,
                    tormeTro.Common.Metadata.General.CompressionMethod.cmpNone, tormeTro.Common.Metadata.General.CryptographyMethod.crtNone,
                    (_importManager.AccountsList.Count > 0), (_importManager.GroupsList.Count > 0), (_importManager.UsersList.Count > 0));
                _importManager.FileASDName = fileAsdName;
                _importManager.UsersList = allUsers.GetRange((int)quantityOfAccessFiles * 1000, allUsers.Count - (int)quantityOfAccessFiles * 1000);
                _importManager.SelectablesAccountsList = _selectableAccountObjects.FindAll(sa => _importManager.UsersList.Find(u => u.ID == sa.UserID) != null);
                _importManager.AccountsList = allAccounts.FindAll(a => _importManager.SelectablesAccountsList.Find(sa => sa.AllowedAccountsList.Contains(a.AccountID) || sa.DeniedAccountsList.Contains(a.AccountID)) != null);
                _importManager.DomainsList = allDomains.FindAll(d => _importManager.AccountsList.Find(a => a.DomainID == d.DomainID) != null || _importManager.UsersList.Find(u => u.DomainID == d.DomainID) != null);
                _importManager.WriteFile();
            }
        }

        /// <summary>
        /// Hands the written selectable accounts files to the sender; Execute wraps any failure
        /// with the send error text.
        /// </summary>
        private static void SendToServer() {
            try {
                SenderWay sender = SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(FileTypes.SelectableAccounts, false));
                sender.Send(true, 1);
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Selection comes from the fixed option or from the selectable column parsed as an
        /// integer, nonzero meaning allowed. The 0/1 range check sits only in the allowed branch,
        /// which is enough since only nonzero values reach it: 0 is denied, 1 allowed, and 2 or -1
        /// are taken as allowed and then rejected. A non-numeric value fails in Convert.ToInt32 and
        /// is reported with its line number.
        /// </summary>
        private void AddAccountToAppropriateCollection(string line) {
            // A line with fewer fields than a configured index fails with an index error when that
            // field is read, which ProcessCsvFile reports with the line number.
            string[] fields = line.Split(';');
            ValidateFields(fields);
            int domainId = GetProcessedDomainID(fields[_domainIndex]);
            bool isSelectable = _isStandardSelectable ? Convert.ToBoolean(_standardSelectableOption) : Convert.ToBoolean(Convert.ToInt32(fields[_isSelectableIndex]));
            // With no code column the code is empty, so GetAccount falls back to matching by name.
            string accountCode = _codeIndex != -1 ? fields[_codeIndex] : string.Empty;
            Account account = GetAccount(domainId, fields[_accountNameIndex], accountCode);
            User user = GetUser(fields[_loginIndex], domainId);
            SelectableAccount selectableAccount;
            // Each user has a single SelectableAccount; the first line for a user creates it.
            if (_selectableAccountObjects.Find(sa => sa.UserID == user.ID) == null) {
                selectableAccount = new SelectableAccount();
                selectableAccount.UserID = user.ID;
                if (isSelectable) {
                    if (!_isStandardSelectable) {
                        if ((int.Parse(fields[_isSelectableIndex]) > 1) || int.Parse(fields[_isSelectableIndex]) < 0)
                            throw new Exception(ResourceHelper.GetString("ColumnSelectableShouldContainOnly0or1").Replace(@"\r\n", "\r\n"));
                    }
                    selectableAccount.AllowedAccountsList.Add(account.AccountID);
                }
                else
                    selectableAccount.DeniedAccountsList.Add(account.AccountID);
                _selectableAccountObjects.Add(selectableAccount);
            }
            else {
                // Later lines move the account between the lists, so the last line for a user and
                // account decides; a line allowing account 3 followed by one denying it leaves 3
                // only in DeniedAccountsList.
                selectableAccount = _selectableAccountObjects.Find(sa => sa.UserID == user.ID);
                if (isSelectable) {
                    if (!_isStandardSelectable) {
                        if ((int.Parse(fields[_isSelectableIndex]) > 1) || int.Parse(fields[_isSelectableIndex]) < 0)
                            throw new Exception(ResourceHelper.GetString("ColumnSelectableShouldContainOnly0or1").Replace(@"\r\n", "\r\n"));
                    }
                    if (!selectableAccount.AllowedAccountsList.Contains(account.AccountID))
                        selectableAccount.AllowedAccountsList.Add(account.AccountID);
                    if (selectableAccount.DeniedAccountsList.Contains(account.AccountID))// remove allowed account from denied list if exists
                        selectableAccount.DeniedAccountsList.Remove(account.AccountID);
                } 
                else {
                    if (!selectableAccount.DeniedAccountsList.Contains(account.AccountID))
                        selectableAccount.DeniedAccountsList.Add(account.AccountID);
                    if (selectableAccount.AllowedAccountsList.Contains(account.AccountID))// remove denied account from allowed list if exists
                        selectableAccount.AllowedAccountsList.Remove(account.AccountID);
                }
            }
        }

        /// <summary>
        /// The key is the text as read, untrimmed and case-sensitive, so "Corp" and "corp" are
        /// cached separately, each after its own GetDomainID call.
        /// </summary>
        private int GetProcessedDomainID(string domainName) {
            if (!_processedDomains.ContainsKey(domainName)) {
                int id = GetDomainID(domainName);
                _processedDomains.Add(domainName, id);
            }
            return _processedDomains[domainName];
        }

        /// <summary>
        /// Finds an account created earlier in this run or creates one with the next local ID. With
        /// a code, the match is by exact code alone, across all domains; without one, it is by
        /// domain and by name ignoring case and surrounding spaces, among accounts whose code trims
        /// to empty.
        /// </summary>
        private Account GetAccount(int domainID, string accountName, string code) {
            Account account;
            // If there is a value in "code" column, we use it to search the account
            if (!string.IsNullOrEmpty(code.Trim()))
                account = _importManager.AccountsList.Find(a => a.Code == code);
            else {
                // Or, if there is no "code" the user search the account by domain name
                account = _importManager.AccountsList.Find(a => a.DomainID == domainID &&
                            a.Name.ToLower().Trim().Equals(accountName.ToLower().Trim()) &&
                            a.Code.ToLower().Trim().Equals(code.ToLower().Trim()));
            }

            // New accounts keep the name as written, untrimmed; later lookups still match it
            // because the comparison trims both sides.
            if (account == null) {
                _accountIdAux++;
                account = new Account();
                account.DomainID = domainID;
                account.Name = accountName;
                account.AccountID = _accountIdAux;
                // Just add "code" to the object if the column exists in the file
                if (!string.IsNullOrEmpty(code.Trim()))
                    account.Code = code;
                _importManager.AccountsList.Add(account);
            }

            return account;
        }

        /// <summary>
        /// Matches the login ignoring case and surrounding spaces within the same domain, so one
        /// login in two domains gives two users; a new user keeps the login as written and takes
        /// the next local ID.
        /// </summary>
        private User GetUser(string login, int domainID) {
            User user = _importManager.UsersList.Find(u => u.Logon.ToLower().Trim().Equals(login.ToLower().Trim()) && u.DomainID == domainID);
            if (user == null) {
                _userIdAux++;
                user = new User();
                user.ID = _userIdAux;
                user.Logon = login;
                user.DomainID = domainID;
                _importManager.UsersList.Add(user);
            }
            return user;
        }

        /// <summary>
        /// Passes the trimmed file text, with the rules and domains loaded in the constructor, to
        /// the rule service, which returns the domain name to use. An existing domain matches
        /// ignoring case; otherwise a new one takes the next local ID.
        /// </summary>
        private int GetDomainID(string domainName) {
            string userDomainName = JalvaTec.tormeTro.Host.Infra.Framework.IoC.IoC.
                GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(_userDomainRulesOnDB, _userDomainsOnDB, domainName.Trim());
            Domain domain = _importManager.DomainsList.Find(d => d.DomainName.ToLower().Trim().Equals(userDomainName.ToLower()));
            if (domain == null) {
                _domainIdAux++;
                domain = new Domain();
                domain.DomainName = userDomainName;
                domain.DomainID = _domainIdAux;
                _importManager.DomainsList.Add(domain);
            }

            return domain.DomainID;
        }

        /// <summary>
        /// Only domain, login and account name must be non-blank; the selectable column is checked
        /// during conversion and the code column not at all.
        /// </summary>
        private void ValidateFields(string[] fields) {
            if (string.IsNullOrWhiteSpace(fields[_domainIndex]))
                throw new Exception(ResourceHelper.GetString("DomainIsRequired"));
            if (string.IsNullOrWhiteSpace(fields[_loginIndex]))
                throw new Exception(ResourceHelper.GetString("LoginIsRequired"));
            if (string.IsNullOrWhiteSpace(fields[_accountNameIndex]))
                throw new Exception(ResourceHelper.GetString("AccountNameIsRequired"));
        }

        /// <summary>
        /// Obtém o processo de permitidos/negados apartir de um arquivo .csv.
        /// </summary>
        /// <returns>Object contendo todos os dados necessários para criação do processo de permissões.</returns>
        public static SelectableAccountsProcess GetSelectableAccountsProcess() {
            // A .csv file takes precedence and .txt files are searched only when none exists;
            // either way only the first name Directory.GetFiles returns is used, and that order is
            // not guaranteed. GetFiles throws if the folder does not exist.
            string[] files = Directory.GetFiles(Settings.WorkFolder + "\\Importer\\SelectableAccounts\\", "*.csv");
            if (files.Length != 0) {
                string file = files[0];
                bool validFirstLine = SelectableAccountsSettings.FirstLineIsName;
                int userIsSelectableIndex = SelectableAccountsSettings.IsSelectableColumn;
                int accountCodeIndex = SelectableAccountsSettings.AccountCodeColumn;
                int userLogonIndex = SelectableAccountsSettings.LogonColumn;
                int accountNameIndex = SelectableAccountsSettings.AccountNameColumn;
                int accountDomainIndex = SelectableAccountsSettings.DomainColumn;
                bool isStandardSelectable = SelectableAccountsSettings.IsStandardSelectable;
                int standardSelectableOption = SelectableAccountsSettings.StandardSelectableOption;
                return new SelectableAccountsProcess(file, validFirstLine,
                    userIsSelectableIndex, accountCodeIndex, userLogonIndex, 
                    accountNameIndex, accountDomainIndex, isStandardSelectable, standardSelectableOption);
            }
            else {
                files = Directory.GetFiles(Settings.WorkFolder + "\\Importer\\SelectableAccounts\\", "*.txt");
                if (files.Length != 0) {
                    string file = files[0];
                    bool validFirstLine = SelectableAccountsSettings.FirstLineIsName;
                    int userIsSelectableIndex = SelectableAccountsSettings.IsSelectableColumn;
                    int accountCodeIndex = SelectableAccountsSettings.AccountCodeColumn;
                    int userLogonIndex = SelectableAccountsSettings.LogonColumn;
                    int accountNameIndex = SelectableAccountsSettings.AccountNameColumn;
                    int accountDomainIndex = SelectableAccountsSettings.DomainColumn;
                    bool isStandardSelectable = SelectableAccountsSettings.IsStandardSelectable;
                    int standardSelectableOption = SelectableAccountsSettings.StandardSelectableOption;
                    return new SelectableAccountsProcess(file, validFirstLine,
                        userIsSelectableIndex, accountCodeIndex, userLogonIndex, 
                        accountNameIndex, accountDomainIndex, isStandardSelectable, standardSelectableOption);
                }
            }

            // Reached when the folder holds neither a .csv nor a .txt file.
            return null;
        }
    }
}
