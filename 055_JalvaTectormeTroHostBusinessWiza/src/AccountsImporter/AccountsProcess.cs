using JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter
{
    /// <summary>
    /// This class represents the accounts import process
    /// </summary>
    public class AccountsProcess : IProcess
    {
        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsProcess"/> class.
        /// </summary>
        public AccountsProcess()
        {

        }
        #endregion

        #region ImportEmployeeGroup & CostCenter
        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        public void ShowDialog()
        {
            new UI.AccountsImportWizard().ShowDialog();
        }
        public void SaveLastExecutedScheduling()
        {
            // Records the local time this import ran into the accounts settings.
            AccountsSettings.LastExecution = System.DateTime.Now;
        }
        #endregion

        /// <summary>
        /// Always returns null: the accounts are arranged by hand in the wizard, so there is no
        /// saved import for a scheduled run to replay.
        /// </summary>
        public static IProcess GetAccountsProcess()
        {
            return null;
        }
    }
}
