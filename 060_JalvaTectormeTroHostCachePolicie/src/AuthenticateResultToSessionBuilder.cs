/*
 * Assembles the session reply sent after a user authenticates: display and policy flags are copied
 * from the SessionManager, and the corporate and private quota balances are worked out from the
 * stored QuotaInfo. When encryptSerialization is set, the personal fields of the session manager's
 * UserInfo are overwritten in place with their encrypted text before being attached, so the
 * caller's SessionManager changes too. A QuotaInfo record must exist. The print-policy flag falls
 * back to the save-toner setting, which is resolved through the general IoC container.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.SaveToner;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class AuthenticateResultToSessionBuilder
    {
        /// <summary>
        /// Encryption replaces the UserInfo fields on objSessionManager itself, so calling Build
        /// twice with the same session manager would encrypt the already encrypted values again. A
        /// missing QuotaInfo record throws NullQuotaInfoException, and by then the user fields have
        /// already been changed.
        /// </summary>
        public static AccessAuthenticateResultToSession Build(User user, SessionManager objSessionManager, QuotasManager objQuotasManager, bool encryptSerialization)
        {

            AccessAuthenticateResultToSession ret = new AccessAuthenticateResultToSession();

            ret.encryptSerialization = encryptSerialization;
            if (encryptSerialization)
            {
                objSessionManager.UserInfo.logon                      = CryptoRijndaelManagedHelper.Encrypt(objSessionManager.UserInfo.logon);
                objSessionManager.UserInfo.domain                     = CryptoRijndaelManagedHelper.Encrypt(objSessionManager.UserInfo.domain);
                objSessionManager.UserInfo.properties.fullName        = CryptoRijndaelManagedHelper.Encrypt(objSessionManager.UserInfo.properties.fullName);
                objSessionManager.UserInfo.properties.email           = CryptoRijndaelManagedHelper.Encrypt(objSessionManager.UserInfo.properties.email);
                objSessionManager.UserInfo.properties.ownEmail        = CryptoRijndaelManagedHelper.Encrypt(objSessionManager.UserInfo.properties.ownEmail);
                objSessionManager.UserInfo.properties.ScanDirectory   = CryptoRijndaelManagedHelper.Encrypt(objSessionManager.UserInfo.properties.ScanDirectory);
            }

            ret.userInfo                        = objSessionManager.UserInfo;

            ret.showMFDCosts                    = objSessionManager.ShowMFDCosts;
            ret.showMFDDenyAlerts               = objSessionManager.ShowMFDDenyAlerts;
            ret.billingPrivateEnable            = objSessionManager.BillingPrivateEnable;

            ///CALCULATE MFD QUOTA
            QuotaInfo quotaInfo = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>().Retrieve();
            if (quotaInfo != null)
            {
                // Shared quotas: the passed User object is flagged unlimited, and the corporate
                // balance from the quotas manager has all four balance figures forced to 9999. The
                // private balance is a fresh "page" balance.
                if (quotaInfo.SharedQuotas)
                {
                    if (user != null)
                    {
                        user.UnlimitedQuota = true;
                    }

                    ret.corporateActualQuota = objQuotasManager.GetCorporativeBalance();
                    ret.corporateActualQuota.costBalance = 9999;
                    ret.corporateActualQuota.pagesMonoBalance = 9999;
                    ret.corporateActualQuota.pagesColorBalance = 9999;
                    ret.corporateActualQuota.pagesBalance = 9999;

                    ret.privateActualQuota = new NewBalance("page");
                }
                else if (user != null && user.UnlimitedQuota)
                {
                    ret.corporateActualQuota = new NewBalance("page");
                    ret.privateActualQuota = new NewBalance("page");
                }
                else
                {
                    ret.corporateActualQuota = objQuotasManager.GetCorporativeBalance();

                    // Without private billing, the private balance is a fresh one with the same
                    // quota type as the corporate balance, so later checks on
                    // privateActualQuota.quotaType follow the corporate type.
                    if (ret.billingPrivateEnable)
                    {
                        ret.privateActualQuota = objQuotasManager.GetPrivateBalance();
                    }
                    else
                    {
                        ret.privateActualQuota = new NewBalance(ret.corporateActualQuota.quotaType);
                    }
                }
            }
            else
            {
                throw new NullQuotaInfoException();
            }
            // The quota section is shown when either balance reports enabled.
            ret.showMFDQuota = ret.privateActualQuota.enabled || ret.corporateActualQuota.enabled;

            ret.billingAccountEnable                = objSessionManager.IsCostAccountsSelectable;
            ret.allowedAccounts                     = objSessionManager.AllowedAccounts;
            ret.allowedEmptyAccount                 = objSessionManager.AllowedEmptyAccount;

            // Prepaid cards may be added only if the session allows it and the private balance's
            // quota type is exactly "cost", compared case-sensitively.
            ret.allowAddPrepaidCard                 = objSessionManager.AllowAddPrepaidCard && ret.privateActualQuota.quotaType.Equals("cost");
            ret.isCorporativePrepaidCard            = objSessionManager.IsCorporativePrepaidCard;

            ret.lastAccountSyncId                   = objSessionManager.LastAccountSyncId;
            ret.releaseStorageQuota                 = objSessionManager.ReleaseStorageQuota;

            ret.hasPrintPolicies                    = objSessionManager.HasPrintPolicies;
            ret.hasMFDPolicies                      = objSessionManager.HasMFDPolicies;
            ret.decimalPlaces                       = objSessionManager.DecimalPlaces;

            ret.billingTargetDisplay                = objSessionManager.BillingTargetDisplay;
            ret.accountDisplay                      = objSessionManager.AccountDisplay;
            ret.corporateDisplay                    = objSessionManager.CorporateDisplay;

            ret.timeOut                             = objSessionManager.TimeOut;

            // When no print policies apply, save-toner being enabled on the server is enough to
            // report hasPrintPolicies as true.
            if (!ret.hasPrintPolicies)
            {
                SaveTonerManager objSaveToneManager = new SaveTonerManager(IoC.GetInstance().Get<Host._360.Domain.SaveTonerModule.ISaveTonerService>(), 
                                                                            IoC.GetInstance().Get<Host._360.Domain.SettingsModule.IServerSettingsService>(), 
                                                                            IoC.GetInstance().Get<Host._360.Domain.PrintersModule.IPrintersService>());
                ret.hasPrintPolicies = objSaveToneManager.IsSaveTonerEnabled();
            }

            return ret;
        }
    }
}
