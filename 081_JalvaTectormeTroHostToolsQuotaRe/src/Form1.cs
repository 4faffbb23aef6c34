/*
 * Refreshes one user's local quota balances from a remote quota service, driven by a button on a
 * form that collects admin and user credentials. The click handler first checks a sync-running
 * parameter and the local quota configuration, then looks up the user and gathers that user's sync
 * and unsync balance records for the corporative and private sides. If any pending local debits
 * exist for those records they are sent to the server; otherwise the server balances are fetched
 * with the admin credentials and written into the local sync balance rows. The _success flag,
 * reset at the start of each attempt, decides whether the refreshed balances are read back and
 * shown.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Cache.Sync.Business;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;
using DomainParametersType = JalvaTec.tormeTro.Host.Domain.ParametersModule.ParameterType;

namespace JalvaTec.tormeTro.Host.Tools.QuotaRefresh
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Cleared by any failure inside the user branch; while it stays true it triggers the
        /// read-back and success message at the end of the click handler.
        /// </summary>
        private bool _success;
        /// <summary>
        /// Compared with QuotaInfo.QuotasState; a state of zero means quotas are off and the
        /// refresh stops.
        /// </summary>
        private const int QUOTA_STATE_DISABLED = 0;
        /// <summary>
        /// The three quota types select which balance fields are read from the server, saved
        /// locally and displayed; any other type value falls to the default branches, which copy no
        /// fields and print an empty balance.
        /// </summary>
        private const int TOTAL_PAGES_QUOTA_TYPE = 1;
        private const int COLOR_QUOTA_TYPE = 2;
        private const int CURRENCY_QUOTA_TYPE = 3;

        /// <summary>
        /// Resolved once from the IoC container in the constructor and used only to read the
        /// sync-running parameter.
        /// </summary>
        private IHostUnitOfWorkFactory _hostUnitOfWorkFactory;

        public Form1()
        {
            InitializeComponent();
            _success = true;
            _hostUnitOfWorkFactory = IoC.GetInstance().Get<IHostUnitOfWorkFactory>();
        }

        /// <summary>
        /// Runs the whole refresh. Each guard shows a warning and returns before any balance is
        /// touched, in this order: a sync already running, no local quota configuration, quotas
        /// disabled, or quota objects other than users. The outer catch logs and reports anything
        /// the inner catches do not handle, including failures inside those guards.
        /// </summary>
        private void btnAttBalances_Click(object sender, EventArgs e)
        {
            try
            {
                var syncRunning = Convert.ToBoolean(_hostUnitOfWorkFactory.Create().Parameters.Retrieve(DomainParametersType.IsCacheSyncRunning).ParameterValue);
                if (syncRunning)
                {
                    MessageBox.Show("Não foi possível sincronizar as cotas do usuário. Há uma sincronia em execução.", "Falha na sincronia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                var hostQuotaInfo = new RepositorioAdoQuotaInfo().Retrieve();
                if (hostQuotaInfo == null)
                {
                    MessageBox.Show("Configurações de cotas não sincronizadas. É necessário realizar a sincronia das configurações de cotas.", "Falha na sincronia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (hostQuotaInfo.QuotasState == QUOTA_STATE_DISABLED)
                {
                    MessageBox.Show("Configuração de cotas não habilitada no sistema.", "Falha na sincronia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (hostQuotaInfo.QuotaObjectType != QuotaObjectTypes.Users)
                {
                    MessageBox.Show("Tipo de cota configurada não suportada.", "Falha na sincronia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Reset here so a failure from an earlier click does not suppress the success
                // message of this one.
                _success = true;

                var userMan = new UserManager();
                // Looked up from the text typed in the user group box; null means the user is not
                // present locally and the attempt fails.
                var user = userMan.GetUserByLogonName(txtUserLogon.Text, txtUserDomain.Text);

                if (user != null)
                {
                    // Up to four records may exist per user: synced and unsynced, each corporative
                    // and private. Unsynced rows are found by logon and domain name rather than by
                    // user ID. Any of them may be null.
                    var corporativeBalanceDB = new RepositorioAdoSyncBalancesValues().RetrieveByUser(user.UserID, isCorporative: true);
                    var corporativeUnsyncBalanceDB = new RepositorioAdoUnsyncBalancesValues().RetrieveByLogonName(user.LogonName, user.Domain.Name, isCorporative: true);

                    var privateBalanceDB = new RepositorioAdoSyncBalancesValues().RetrieveByUser(user.UserID, isCorporative: false);
                    var privateUnsyncBalanceDB = new RepositorioAdoUnsyncBalancesValues().RetrieveByLogonName(user.LogonName, user.Domain.Name, isCorporative: false);

                    var debits = GetDebits(corporativeBalanceDB, corporativeUnsyncBalanceDB, privateBalanceDB, privateUnsyncBalanceDB);
                    // When any debit exists the debits are pushed to the server and the server
                    // balance download is skipped for this click; only when no debits are found
                    // does the else branch fetch and save server balances.
                    if (debits.Count > 0)
                    {
                        try
                        {
                            // Each non-null record is sent separately; an exception from any send
                            // skips the remaining sends and marks the attempt failed.
                            if (corporativeBalanceDB != null) new SyncQuotasDebits().SendDebitsToServerSingleUser(corporativeBalanceDB);
                            if (corporativeUnsyncBalanceDB != null) new SyncQuotasDebits().SendDebitsToServerSingleUser(corporativeUnsyncBalanceDB);
                            if (privateBalanceDB != null) new SyncQuotasDebits().SendDebitsToServerSingleUser(privateBalanceDB);
                            if (privateUnsyncBalanceDB != null) new SyncQuotasDebits().SendDebitsToServerSingleUser(privateUnsyncBalanceDB);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Erro ao enviar débitos locais para o servidor: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _success = false;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Only the synced rows are passed on, so unsynced rows are left
                            // unchanged by the download.
                            var balanceListOnServer = GetBalancesOnServer();
                            UpdateQuotaBalances(balanceListOnServer, corporativeBalanceDB, privateBalanceDB, user, hostQuotaInfo);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Erro ao baixar cotas: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _success = false;
                        }
                    }
                }
                else
                {
                    MessageBox.Show($"Usuário {txtUserDomain.Text}\\{txtUserLogon.Text} não sincronizado. É necessário realizar uma sincronia de usuários.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _success = false;
                }
                // user cannot be null here, because the null-user branch clears _success. The
                // balances are re-read from the repository, so after a debit send the message
                // shows the local values as they stand, not downloaded ones.
                if (_success)
                {
                    var updatedCorporativeBalance = new RepositorioAdoSyncBalancesValues().RetrieveByUser(user.UserID, isCorporative: true);
                    var updatedPrivateBalance = new RepositorioAdoSyncBalancesValues().RetrieveByUser(user.UserID, isCorporative: false);
                    var successMessage = new StringBuilder($"Cotas do usuário {txtUserDomain.Text}\\{txtUserLogon.Text} atualizadas com sucesso.");
                    if (updatedCorporativeBalance != null) successMessage.Append($"\r\nNovo saldo corporativo: {GetBalanceValueByType(hostQuotaInfo.QuotasType, updatedCorporativeBalance)}");
                    if (updatedPrivateBalance != null) successMessage.Append($"\r\nNovo saldo particular: {GetBalanceValueByType(hostQuotaInfo.QuotasType, updatedPrivateBalance)}");
                    MessageBox.Show(successMessage.ToString(), "Sucesso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                Logger.Debug($"Erro ao sincronizar cotas: ", ex.ToString());
                MessageBox.Show("Erro ao sincronizar cotas: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Collects the debits of each non-null balance record into one list, using each record's
        /// own ID as the control ID; the caller only tests whether the list is empty. With all four
        /// records null the result is an empty list.
        /// </summary>
        private static List<QuotaDebits> GetDebits(SyncBalancesValues corporativeBalanceDB, UnsyncBalancesValues corporativeUnsyncBalanceDB, SyncBalancesValues privateBalanceDB, UnsyncBalancesValues privateUnsyncBalanceDB)
        {
            var repQuotaDebits = new RepositorioAdoQuotaDebits();
            List<QuotaDebits> allDebits = new List<QuotaDebits>();
            if (corporativeBalanceDB != null) allDebits.AddRange(repQuotaDebits.RetrieveAllByControlId(corporativeBalanceDB.SyncBalancesValuesID, 0));
            if (corporativeUnsyncBalanceDB != null) allDebits.AddRange(repQuotaDebits.RetrieveAllByControlId(corporativeUnsyncBalanceDB.UnsyncBalancesValuesID, 0));
            if (privateBalanceDB != null) allDebits.AddRange(repQuotaDebits.RetrieveAllByControlId(privateBalanceDB.SyncBalancesValuesID, 0));
            if (privateUnsyncBalanceDB != null) allDebits.AddRange(repQuotaDebits.RetrieveAllByControlId(privateUnsyncBalanceDB.UnsyncBalancesValuesID, 0));
            return allDebits;
        }

        /// <summary>
        /// Formats a saved balance for the success message. Total-pages quotas are stored in
        /// PagesMono by SaveBalance, so the first case reads that field; for example a color quota
        /// with PagesMono 40 and PagesColor 5 yields "40 páginas monocromáticas e 5 páginas
        /// coloridas.".
        /// </summary>
        private string GetBalanceValueByType(int quotasType, SyncBalancesValues updatedBalance)
        {
            switch (quotasType)
            {
                case TOTAL_PAGES_QUOTA_TYPE:
                    return updatedBalance.PagesMono + " páginas.";
                case COLOR_QUOTA_TYPE:
                    return updatedBalance.PagesMono + " páginas monocromáticas e " + updatedBalance.PagesColor + " páginas coloridas.";
                case CURRENCY_QUOTA_TYPE:
                    return $"{updatedBalance.Value}.";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Picks the enterprise key and name matching the local server type, then calls the quota
        /// web service with the admin credentials and the target user's domain and logon. Server
        /// types other than cloud and hybrid throw before any call is made, which the click handler
        /// reports as a download error.
        /// </summary>
        private QuotasHelper.BalanceList GetBalancesOnServer()
        {
            var quotasWS = new QuotasHelper.SyncQuotas();
            string enterpriseKey;
            string enterpriseName;
            switch (Settings.ServerType)
            {
                case ServerType.Cloud:
                    enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    enterpriseName = ServerSettings.CloudTormetro.EnterpriseNameCloud;
                    break;
                case ServerType.Hybrid:
                    enterpriseKey = ServerSettings.HybridTormetro.EnterpriseKey360;
                    enterpriseName = ServerSettings.HybridTormetro.EnterpriseName360;
                    break;
                default:
                    throw new Exception("Tipo de servidor local não é compatível.");
            }
            try
            {
                var balanceBody = quotasWS.GetBalances(enterpriseName, enterpriseKey, txtAdminDomain.Text, txtAdminLogon.Text, txtAdminPass.Text, txtUserDomain.Text, txtUserLogon.Text);
                // The service result is turned into a string and parsed as JSON into the balance
                // list.
                return JsonConvert.DeserializeObject<QuotasHelper.BalanceList>(balanceBody.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A side for which the server returns no balance is replaced by a zero balance of the
        /// configured type, so both local synced rows are always written and a missing server
        /// balance resets the local one to zero.
        /// </summary>
        private void UpdateQuotaBalances(QuotasHelper.BalanceList balancesOnServer, SyncBalancesValues corporativeBalanceDB, SyncBalancesValues privateBalanceDB, User user, QuotaInfo quotaInfo)
        {
            if (balancesOnServer.CorporativeBalance == null) balancesOnServer.CorporativeBalance = GetEmptyBalance(quotaInfo.QuotasType);
            if (balancesOnServer.PersonalBalance == null) balancesOnServer.PersonalBalance = GetEmptyBalance(quotaInfo.QuotasType);

            SaveBalance(user, corporativeBalanceDB, balancesOnServer.CorporativeBalance, quotaInfo.QuotasType, isCorporative: true);
            SaveBalance(user, privateBalanceDB, balancesOnServer.PersonalBalance, quotaInfo.QuotasType, isCorporative: false);
        }

        /// <summary>
        /// Builds a balance whose fields for the given type are the string "0", which SaveBalance
        /// later parses; unknown types get a balance with no fields set.
        /// </summary>
        private QuotasHelper.Balance GetEmptyBalance(int quotasType)
        {
            switch (quotasType)
            {
                case TOTAL_PAGES_QUOTA_TYPE:
                    return new QuotasHelper.Balance() { TotalPages = "0" };
                case COLOR_QUOTA_TYPE:
                    return new QuotasHelper.Balance() { PagesColor = "0", PagesMono = "0" };
                case CURRENCY_QUOTA_TYPE:
                    return new QuotasHelper.Balance() { MoneyValue = "0" };
                default:
                    return new QuotasHelper.Balance();
            }
        }

        /// <summary>
        /// Creates a new synced row when none exists, copies the fields relevant to the quota type,
        /// then inserts or updates accordingly. Parsing uses the invariant culture, so a money
        /// value "12.50" becomes 12.50 on any machine locale; a null field parses as zero, and a
        /// non-numeric string throws and is caught by the click handler's download catch.
        /// </summary>
        private void SaveBalance(User user, SyncBalancesValues dbBalance, QuotasHelper.Balance balanceOnServer, int quotasType, bool isCorporative)
        {
            bool isNew = false;
            if (dbBalance == null)
            {
                dbBalance = new SyncBalancesValues()
                {
                    UserID = user.UserID,
                    IsCorporative = isCorporative
                };
                isNew = true;
            }

            switch (quotasType)
            {
                case TOTAL_PAGES_QUOTA_TYPE:
                    // The total page count is stored in PagesMono, which is also the field
                    // GetBalanceValueByType reads back for this type.
                    dbBalance.PagesMono = Convert.ToInt32(balanceOnServer.TotalPages, CultureInfo.InvariantCulture);
                    break;
                case COLOR_QUOTA_TYPE:
                    dbBalance.PagesColor = Convert.ToInt32(balanceOnServer.PagesColor, CultureInfo.InvariantCulture);
                    dbBalance.PagesMono = Convert.ToInt32(balanceOnServer.PagesMono, CultureInfo.InvariantCulture);
                    break;
                case CURRENCY_QUOTA_TYPE:
                    dbBalance.Value = Convert.ToDecimal(balanceOnServer.MoneyValue, CultureInfo.InvariantCulture);
                    break;
            }

            var repoBalances = new RepositorioAdoSyncBalancesValues();
            if (isNew) repoBalances.Insert(dbBalance);
            else repoBalances.Update(dbBalance);
        }

        /// <summary>
        /// Wired to all five text boxes; the refresh button is enabled only while every admin and
        /// user field is non-empty. Text made only of spaces still counts as filled.
        /// </summary>
        private void txtAdminDomain_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtAdminLogon.Text) && !string.IsNullOrEmpty(txtAdminDomain.Text) && !string.IsNullOrEmpty(txtAdminPass.Text) && !string.IsNullOrEmpty(txtUserLogon.Text) && !string.IsNullOrEmpty(txtUserDomain.Text))
            {
                btnAttBalances.Enabled = true;
            }
            else
            {
                btnAttBalances.Enabled = false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
