/*
 * Looks up a User by logon and domain, local logon name, PIN or ID through repositories obtained
 * from CacheRepositoryIoC. Each found user is then swapped for its main account when an alias
 * record exists for it. When the domain carries a "Local:" prefix, the credentials are rewritten
 * to logon@domain form and resolved by local logon name instead. A separate call lists every alias
 * model.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.AliasModels;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class UserManager
    {
        /// <summary>
        /// Returns null for null input. Otherwise it looks up the alias repository by UserID and
        /// returns that record's UserMain when one exists, else the user unchanged, so every lookup
        /// below yields the main account.
        /// </summary>
        private User VerifyUserAlias(User objUser)
        {
            if (objUser == null) return null;

            var userAliasObj = CacheRepositoryIoC.GetInstance().Get<IRepositorioUserAlias>().Retrieve(objUser.UserID);
            if (userAliasObj != null)
                return userAliasObj.UserMain;
            else
                return objUser;
        }

        /// <summary>
        /// Routes the same way as GetUserByLogonName, taking logon and domainName from the
        /// credential object. The "Local:" check is case-sensitive, and domainName must not be
        /// null.
        /// </summary>
        public User GetUserByUserCredential(AccessUserCredential objAccessUserCredential)
        {
            //When a postfix is sent, the domainName comes as "Local: <domain>"
            if (objAccessUserCredential.domainName.Contains("Local:"))
                return GetUserByLocalLogonName(getLocalLogoName(objAccessUserCredential.logon, objAccessUserCredential.domainName));

            IRepositorioUser repoUser = CacheRepositoryIoC.GetInstance().Get<IRepositorioUser>();
            return VerifyUserAlias(repoUser.RetrieveByLogonName(objAccessUserCredential.logon,
                        objAccessUserCredential.domainName));
        }
        public User GetUserByLogonName(string logonName, string domainName)
        {
            //When a postfix is sent, the domainName comes as "Local: <domain>"
            if (domainName.Contains("Local:"))
                return GetUserByLocalLogonName(getLocalLogoName(logonName, domainName));

            IRepositorioUser repoUser = CacheRepositoryIoC.GetInstance().Get<IRepositorioUser>();
            return VerifyUserAlias(repoUser.RetrieveByLogonName(logonName, domainName));
        }
        public User GetUserByLocalLogonName(string localLogonName)
        {
            IRepositorioUser repoUser = CacheRepositoryIoC.GetInstance().Get<IRepositorioUser>();
            return VerifyUserAlias(repoUser.RetrieveByLocalLogonName(localLogonName));
        }
        public User GetUserByPIN(string pin)
        {
            IRepositorioUser repoUser = CacheRepositoryIoC.GetInstance().Get<IRepositorioUser>();
            return VerifyUserAlias(repoUser.RetrieveByPin(pin));
        }
        public User GetUserByID(int userID)
        {
            IRepositorioUser repoUser = CacheRepositoryIoC.GetInstance().Get<IRepositorioUser>();
            return VerifyUserAlias(repoUser.Retrieve(userID));
        }

        public List<UserAliasModel> GetUserAliases()
        {
            IRepositorioUserAlias repoUserAlias = CacheRepositoryIoC.GetInstance().Get<IRepositorioUserAlias>();
            return repoUserAlias.RetrieveAllUserAliasModels();
        }

        /// <summary>
        /// The domain is the text after the first colon, trimmed. Logon "user1" with "Local: corp"
        /// gives index 5, realName "corp" and the result "user1@corp".
        /// </summary>
        private string getLocalLogoName(string logon, string domainName)
        {
            int index = domainName.IndexOf(':');
            string realName = domainName.Substring(index + 1).Trim();

            return string.Format("{0}@{1}", logon, realName);
        }
    }
}
