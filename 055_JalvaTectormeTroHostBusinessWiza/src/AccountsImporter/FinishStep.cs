/*
 * Imports the cost-center tree built in an earlier wizard step into an accounts file, hands that
 * file to the file sender, and reports progress in an action list. StartProcess runs ImportData on
 * a background thread. ImportData loads domain data, prepares the accounts folder and turns the
 * tree into accounts, manager users and domains through recursive helpers that share the ID
 * counters and the importer manager. It then writes and sends the file. Every UI update goes
 * through the wizard control's Invoke, and each handled outcome sets HasError and ProcessFinished
 * for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTree;
using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.Metadata.UserImporter;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using Action = JalvaTec.Core.Components.UI.ActionControl.Action;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter
{
    public class FinishStep
    {
        // ============================================================ ATTRIBUTES ============================================================

        private readonly IntermediateStep5 _intermediateStep5;
        private bool _processFinished;
        private bool _hasError;
        private readonly List<Action> _actions;
        readonly ActionControl _torrelioWizardControl;

        private string _workFolder;
        private string _accountsFolder;
        private string _filePath;
        private UserImporterManager _importerManager;

        /// <summary>
        /// Running counters for account, domain and user IDs. Each helper increments its counter
        /// before assigning it, so IDs start at 1 and follow the order in which items are first
        /// met.
        /// </summary>
        private int _accountIDAux;
        private int _domainIDAux;
        private int _userIDAux;

        /// <summary>
        /// Loaded once at the start of ImportData and passed to the domain-rules service on every
        /// GetDomainID call.
        /// </summary>
        private List<UserDomain> _userDomainsFromDb;
        private List<UserDomainRule> _userDomainRulesFromDb;

        // ============================================================ DELEGATES ============================================================
        private delegate void DelAddActions(List<Action> actions);
        /// <summary>
        /// Delegate types for Invoke. ImportData runs off the UI thread, so each action-list change
        /// is marshalled onto the control's thread.
        /// </summary>
        private delegate void DelUpdateActions(string type, string actionName, string msg, string fullMsg);

        public FinishStep(ActionControl torrelioWizardControl, IntermediateStep5 intermediateStep5)
        {
            _accountIDAux = _domainIDAux = _userIDAux = 0;
            _torrelioWizardControl = torrelioWizardControl;
            _intermediateStep5 = intermediateStep5;
            _actions = new List<Action>();
        }

        // ============================================================ PROPERTIES ============================================================
        public bool ProcessFinished
        {
            get => _processFinished;
            set => _processFinished = value;
        }

        public bool HasError => _hasError;

        #region Auxiliar Methods

        private void AddActions(List<Action> actions)
        {
            _torrelioWizardControl.LoadActions(actions);
        }

        /// <summary>
        /// Maps the status word onto the control's status enum, ignoring case. Any other word
        /// leaves the action unchanged.
        /// </summary>
        private void UpdateActions(string type, string actionName, string msg, string fullMsg)
        {
            switch (type.ToLower())
            {
                case "processing":
                    _torrelioWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Processing, msg, fullMsg);
                    break;
                case "success":
                    _torrelioWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Success, msg, fullMsg);
                    break;
                case "error":
                    _torrelioWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Error, msg, fullMsg);
                    break;
                case "canceled":
                    _torrelioWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Canceled, msg, fullMsg);
                    break;
            }
        }

        #endregion

        #region StartImport
        public void StartProcess()
        {
            // A background thread keeps the wizard responsive during the import and does not keep
            // the process alive when the application exits.
            var importThread = new Thread(ImportData) { IsBackground = true };
            importThread.Start();
        }

        private void ImportData()
        {
            GlobalizationSettings.InitializeCulture();

            // These reads sit outside any try block, so a failure here ends the thread without
            // setting HasError or ProcessFinished.
            _userDomainsFromDb = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create().UserDomains.RetrieveAll().ToList();
            _userDomainRulesFromDb = IoC.GetInstance().Get<IUserDomainRulesService>().RetrieveAll().ToList();

            // Registers action "1" with the control, then pauses half a second before marking it
            // as processing.
            LoadActions();
            Thread.Sleep(500);

            _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "processing", "1", "", "");

            _workFolder = Settings.WorkFolder;
            // For example, work folder "D:\Work" gives "D:\Work\Importer\Accounts"; the folder is
            // created when it does not exist.
            _accountsFolder = _workFolder + @"\Importer\Accounts";

            if (!Directory.Exists(_accountsFolder))
            {
                try
                {
                    Directory.CreateDirectory(_accountsFolder);
                }
                catch (Exception exception)
                {
                    // Failure reporting used by every caught step: the flags are set first, then
                    // action 1 shows the error and actions 2 and 3 show as canceled, each with the
                    // full exception text as detail.
                    _hasError = true;
                    ProcessFinished = true;

                    _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "1", ResourceHelper.GetString("Failure"), exception.Message + "\r\n\r\n" + exception);
                    _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "2", ResourceHelper.GetString("Canceled"), exception.Message + "\r\n\r\n" + exception);
                    _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), exception.Message + "\r\n\r\n" + exception);

                    return;
                }
            }

            _importerManager = new UserImporterManager();
            // Fills the importer manager's accounts, users and domains from the step-5 tree;
            // WriteNuiFile later reads those lists.
            GetCostCenters(_intermediateStep5.TreCostCenters.Nodes);

            // Clears earlier .nui files from the folder before the new one is written. The first
            // delete that fails stops the import with the same error reporting as above.
            var nuiFiles = Directory.GetFiles(_accountsFolder, "*.nui");
            foreach (var file in nuiFiles)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception exception)
                {
                    _hasError = true;
                    ProcessFinished = true;

                    _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "1", ResourceHelper.GetString("Failure"), exception.Message + "\r\n\r\n" + exception);
                    _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "2", ResourceHelper.GetString("Canceled"), exception.Message + "\r\n\r\n" + exception);
                    _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), exception.Message + "\r\n\r\n" + exception);

                    return;
                }
            }

            try
            {
                WriteNuiFile();
                try
                {
                    // Sending failures are written to the event log and rethrown, so the outer
                    // handler reports them the same way as a failure in WriteNuiFile.
                    SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(FileTypes.NUIFiles, false)).Send(true, 1);
                }
                catch (Exception ex)
                {
                    TraceHelper.WriteInEventVwr(ex.Message, System.Diagnostics.EventLogEntryType.Error);
                    throw;
                }

            }
            catch (Exception exception)
            {
                _hasError = true;
                ProcessFinished = true;

                _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "1", ResourceHelper.GetString("Failure"), exception.Message + "\r\n\r\n" + exception);
                _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "2", ResourceHelper.GetString("Canceled"), exception.Message + "\r\n\r\n" + exception);
                _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), exception.Message + "\r\n\r\n" + exception);

                return;
            }

            // On success, action 1 shows success and action 2 is set to processing. The flags are
            // set last, after all UI updates.
            _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "success", "1", "", "");
            Thread.Sleep(500);
            _torrelioWizardControl.Invoke(new DelUpdateActions(UpdateActions), "processing", "2", "", "");

            _hasError = false;
            ProcessFinished = true;
        }

        private void WriteNuiFile()
        {
            // These flags, together with the local IP, the current time and the GZip and Rijndael
            // choices, are passed to the ASD name generator.
            var haveUser = _importerManager.UsersList.Count > 0;
            var haveAccount = _importerManager.AccountsList.Count > 0;
            var newFileASDGenerator = new FileASDInfo();
            var fileASDName = newFileASDGenerator.Generate(MiscUtils.LocalIPAddress(), DateTime.Now, Common.Metadata.General.CompressionMethod.cmpGZipStream, Common.Metadata.General.CryptographyMethod.crtRijndaelManaged, haveAccount, false, haveUser);

            _importerManager.CreatedDate = DateTime.Now;

            string enterpriseKey;
            // Cloud servers use the cloud enterprise key. Hybrid servers use the 360 key only when
            // it is enabled and otherwise an empty key. Local and any other server type get an
            // empty key.
            switch (Settings.ServerType)
            {
                case ServerType.Cloud:
                    enterpriseKey = CloudTormetro.EnterpriseKeyCloud;
                    break;
                case ServerType.Hybrid:
                    enterpriseKey = HybridTormetro.IsUseEnterpriseKeyFor360 ? HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case ServerType.Local:
                default:
                    enterpriseKey = string.Empty;
                    break;
            }
            _importerManager.EnterpriseKey = enterpriseKey;

            _importerManager.FileASDName = fileASDName;
            _importerManager.Folder = _accountsFolder;
            _importerManager.WriteFile();
        }

        /// <summary>
        /// Depth-first walk: each node's account is added before its children, and the children
        /// receive its AccountID as their parent, while top-level nodes get -1. Example: top-level
        /// A with children B and C, then top-level D, gives A=1 (parent -1), B=2 (parent 1), C=3
        /// (parent 1) and D=4 (parent -1).
        /// </summary>
        private void GetCostCenters(TreeNodesCollection nodes, int parentID = -1)
        {
            foreach (var node in nodes)
            {
                Infragistics.Win.UltraWinTree.UltraTreeNode costCenterNode = node;
                var account = GetCostCenterItem(costCenterNode, parentID);

                _importerManager.AccountsList.Add(account);

                GetCostCenters(costCenterNode.Nodes, account.AccountID);
            }
        }

        private Account GetCostCenterItem(Infragistics.Win.UltraWinTree.UltraTreeNode node, int parentID)
        {
            _accountIDAux++;

            // Code is the text between the first character and the first "]", and Name starts four
            // characters after that "]". For key "[100] - Sales" this gives Code "100" and Name
            // "Sales". A key without "]" makes Substring throw.
            var account = new Account
            {
                Code = node.Key.Substring(1, node.Key.IndexOf("]", StringComparison.OrdinalIgnoreCase) - 1),
                Name = node.Key.Substring(node.Key.IndexOf("]") + 4),
                AccountID = _accountIDAux,
                AccountIdParent = parentID
            };

            var managersArray = new string[] { };
            // The Tag holds managers separated by ';'; a null Tag means the account has no
            // managers.
            if (node.Tag != null)
            {
                managersArray = new string[node.Tag.ToString().Split(';').Length];
                managersArray = node.Tag.ToString().Split(';');
            }

            // Each entry is split on '\': the first part is the domain, the second is the logon,
            // and any further parts are ignored. Entries without '\' are skipped. AddRange
            // enumerates the query at once, so manager users and domains are created here, before
            // the node's children are visited.
            var managersCompleteString = managersArray.Select(man => new { man, manClipString = man.Split('\\') }).Where(a => a.manClipString.Length > 1).Select(a => new { a, managerName = a.manClipString[1] }).Select(a => new { a, managerDomain = a.a.manClipString[0] }).Select(a => GetAccountManagerID(a.a.managerName, a.managerDomain, account.AccountID));
            account.ManagerList.AddRange(managersCompleteString);

            return account;
        }

        /// <summary>
        /// Keeps one user per logon and domain ID pair, creating it on first sight with AccountID
        /// -1, and adds the account to its ManagedAccounts. Example: "CORP\ann" listed on accounts
        /// 1 and 3 yields a single user with ManagedAccounts [1, 3]. Logons match case-sensitively.
        /// </summary>
        private int GetAccountManagerID(string managerName, string managerDomain, int id)
        {
            var domainID = GetDomainID(managerDomain);

            var user = _importerManager.UsersList.Find(u => u.Logon.Equals(managerName) && u.DomainID.Equals(domainID));
            if (user == null)
            {
                _userIDAux++;
                user = new User
                {
                    AccountID = -1,
                    ID = _userIDAux,
                    Logon = managerName,
                    DomainID = domainID
                };
                _importerManager.UsersList.Add(user);
            }
            user.ManagedAccounts.Add(id);
            return user.ID;
        }

        /// <summary>
        /// Maps the raw domain through the domain-rules service, then finds or creates the domain
        /// entry by that resolved name. Names are compared case-insensitively, so "corp" and "CORP"
        /// share one DomainID.
        /// </summary>
        private int GetDomainID(string managerDomain)
        {
            var ruleDomainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(_userDomainRulesFromDb, _userDomainsFromDb, managerDomain);

            var userDomainRules = _importerManager.DomainsList.Find(d => d.DomainName.ToLower().Equals(ruleDomainName.ToLower()));
            if (userDomainRules == null)
            {
                _domainIDAux++;
                userDomainRules = new JalvaTec.tormeTro.Common.Metadata.UserImporter.Domain
                {
                    DomainName = ruleDomainName,
                    DomainID = _domainIDAux
                };
                _importerManager.DomainsList.Add(userDomainRules);
            }
            return userDomainRules.DomainID;
        }

        #endregion

        #region Load/Update Actions

        /// <summary>
        /// Adds a single action "1" with the localized ImportData label and loads the list into the
        /// control. A failure in either step returns false instead of throwing.
        /// </summary>
        private bool LoadActions()
        {
            try
            {
                var importData = ResourceHelper.GetString("ImportData");
                _actions.Add(new Action("1", importData));
            }
            catch
            {
                return false;
            }
            try
            {
                _torrelioWizardControl.Invoke(new DelAddActions(AddActions), _actions);
            }
            catch
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
