/*
 * Pulls user credentials from the sync service into the local cache database and records the last
 * sync id it reached. GetAccountsDataV520SyncId reads the stored "PolicyControlCredentialID"
 * control row. With no row it runs the full GetAccountsData import, then asks the v520 call from
 * id 0 and stores the id that comes back. With a row it asks from the stored id and, when a Stream
 * comes back, only stores the new id. GetAccountsData parses the returned stream into Credentials
 * and hands it to SaveCredentials, which clears aliases and stale users before writing domains, a
 * parameter and user credentials.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CredentialsSyncServices;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using Parameters = JalvaTec.tormeTro.Host.Cache.Business.Parameters;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public class SyncAccountsData
    {
        /// <summary>
        /// ID da última atualização do Cache de Credenciais (em nuvem)
        /// </summary>
        public void GetAccountsDataV520SyncId()
        {
            string lastSyncId;

            string enterpriseKey = "";

            // Cloud servers send the cloud enterprise key. Hybrid servers send the 360 key only
            // when its flag is set, and local servers send an empty key. A server type outside
            // these three keeps the empty initial value.
            switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
            {
                case (ServerSettings.ServerType.Cloud):
                    enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;
                case (ServerSettings.ServerType.Hybrid):
                    enterpriseKey = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case (ServerSettings.ServerType.Local):
                    enterpriseKey = string.Empty;
                    break;
            }

            Logger.Debug("Start GetAccountsDataV520");
            var repositorioAdoControlUpdate = new RepositorioAdoControlUpdate();
            // The stored control value is the id where the last v520 credential sync stopped; a
            // missing row means no such sync has been recorded yet.
            ControlUpdate controlCredentialId = repositorioAdoControlUpdate.RetrieveByControlIdName("PolicyControlCredentialID");
            if (controlCredentialId == null)
            {
                Logger.Debug("Sem controlCredentialId, chamada GetAccountsData antigo ");
                //SeOpção força realizar atualização o antigo para atualizar os clientes que vai para 5.2.1
                GetAccountsData();
                //Pedido para forçar, Para corrigir erro em que ao atualizar onPemisses 5.2 para 5.4.0 não baixava acessos para clientes de register castão
                var syncData2 = new SyncCredentials();
                // The v520 result is not parsed here; only the lastSyncId out value is kept, after
                // starting from id 0.
                syncData2.GetAccountsDatav520(enterpriseKey, 0, out lastSyncId);
                SalveLastId(lastSyncId, "PolicyControlCredentialID");
            }
            else
            {
                // Convert.ToInt32 turns the stored value into the id the service should continue
                // from.
                int lastSyncIdInt = Convert.ToInt32(controlCredentialId.Value);
                Logger.Debug("GetAccountsDataV520  lastSyncId", lastSyncIdInt.ToString());
                var syncData3 = new SyncCredentials();
                object syncResults2 = syncData3.GetAccountsDatav520(enterpriseKey, lastSyncIdInt, out lastSyncId);
                // The id is saved only when a Stream comes back; any other result leaves the
                // stored id as it was, so the next run asks from the same point. The stream
                // contents are not read here.
                if (syncResults2 is Stream)
                {
                    Logger.Debug("Force GetAccountsDataV520 apenas salva ID ", lastSyncId);
                    SalveLastId(lastSyncId, "PolicyControlCredentialID");
                }
            }
        }

        public void GetAccountsData()
        {
            var syncData = new SyncCredentials();
            string enterpriseKey = string.Empty;

            switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
            {
                case (ServerSettings.ServerType.Cloud):
                    enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;
                case (ServerSettings.ServerType.Hybrid):
                    enterpriseKey = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case (ServerSettings.ServerType.Local):
                    enterpriseKey = string.Empty;
                    break;
            }
            Logger.Debug("chamada GetAccountsData", enterpriseKey);
            // The full account data comes back as an object; only a Stream result is processed,
            // and anything else leaves the database untouched.
            object syncResults = syncData.GetAccountsData(enterpriseKey);
            if (syncResults is Stream)
            {
                var parserDataAttachment = new DataAttachmentParser();
                // The attachment parser turns the stream into a string, and the JSON parser then
                // maps that string to a Credentials object.
                var data = (string)parserDataAttachment.Parse((Stream)syncResults);

                var usersCredentials = (Credentials)new CredentialsJsonParser().Parse(data);

                SaveCredentials(usersCredentials);

            }
        }
        /// <summary>
        /// Aliases and stale users are cleared first. Domains, the AllowedMultiPhysicalAccess
        /// parameter and the user credentials are then written in that order, so the final
        /// credential write runs after all removals are done.
        /// </summary>
        private void SaveCredentials(Credentials usercredentials)
        {
            Logger.Debug("Relizando RemoveUserAlias no banco, " + "GetAccountsData");
            RemoveUserAlias();

            Logger.Debug("Relizando RemoveUsers no banco, " + "GetAccountsData");
            RemoveUsers(usercredentials);

            Logger.Debug("Realizando UpdateDomains no banco, " + "GetAccountsData");
            var updateData = new CredentialsSyncUtils();
            updateData.UpdateDomains(usercredentials.Domains);
            Logger.Debug("Realizando UpdateParameters no banco, " + "GetAccountsData");
            UpdateParameters(usercredentials.AllowedMultiPhysicalAccess);

            Logger.Debug("Relizando UpdateUsersCredentials no banco, " + "GetAccountsData");
            updateData.UpdateUsersCredentials(usercredentials.UsersCredentialses);
        }
        /// <summary>
        /// Upserts one parameter row: it inserts AllowedMultiPhysicalAccess when the row is missing
        /// and otherwise overwrites its value. The bool is stored as its ToString text, True or
        /// False.
        /// </summary>
        private void UpdateParameters(bool allowedMultiPhysicalAccess)
        {
            var repositorioParameters = new RepositorioAdoParameters();
            Parameters p = repositorioParameters.Retrieve("AllowedMultiPhysicalAccess");
            if (p == null)
            {
                repositorioParameters.Insert(new Parameters { Name = "AllowedMultiPhysicalAccess", Value = allowedMultiPhysicalAccess.ToString() });
            }
            else
            {
                p.Value = allowedMultiPhysicalAccess.ToString();
                repositorioParameters.Update(p);
            }
        }
        /// <summary>
        /// Deletes cached users that are absent from the downloaded list. Only users returned by
        /// RetrieveNotHaveBalances that also have a PIN, a physical access record or a local pass
        /// are candidates. Example: with incoming ids {1,2}, a candidate user 3 with a PIN is
        /// removed, while user 4 with none of the three is kept.
        /// </summary>
        private void RemoveUsers(Credentials usercredentials)
        {
            // The incoming user ids are copied into a list so each candidate can be checked
            // against it.
            var userList = new List<int>(usercredentials.UsersCredentialses.Select((credentials => credentials.UserID)));

            var repositoryUser = new RepositorioAdoUser();
            var Users = repositoryUser.RetrieveNotHaveBalances();

            if (Users.Count <= 0)
                return;
            
            // The || stops at the first true test, so the physical access and local pass lookups
            // run only when the earlier checks fail.
            foreach (User user in Users.Where(user => !string.IsNullOrEmpty(user.Pin) ||
                                                        new RepositorioAdoUserPhysicalAccess().RetrieveByUser(user.UserID) != null ||
                                                        new RepositorioAdoUserLocalPass().Retrieve(user.UserID) != null))
            {
                if (!userList.Contains(user.UserID))
                {
                    repositoryUser.RemoveByUserId(user.UserID);
                }
            }
        }
        /// <summary>
        /// Removes alias rows through Remove() with no argument, then resets the CacheAccounts and
        /// CacheAccountsAliases control values to 0.
        /// </summary>
        private void RemoveUserAlias()
        {
            var repositorioAlias = new RepositorioAdoUserAlias();
            repositorioAlias.Remove();
            var repositorioAdoControlUpdate = new RepositorioAdoControlUpdate();

            repositorioAdoControlUpdate.Update(new ControlUpdate { ControlIdName = "CacheAccounts", Value = 0 });
            repositorioAdoControlUpdate.Update(new ControlUpdate { ControlIdName = "CacheAccountsAliases", Value = 0 });
        }
        /// <summary>
        /// Upserts a control row. The id text is converted with Convert.ToInt32, then inserted when
        /// no row named cacheName exists and updated otherwise. For example, lastId "57" stores 57;
        /// a null lastId converts to 0, and non-numeric text throws FormatException.
        /// </summary>
        private void SalveLastId(string lastId, string cacheName)
        {
            var newControlUpdate = new ControlUpdate { ControlIdName = cacheName, Value = Convert.ToInt32(lastId) };
            var rep = new RepositorioAdoControlUpdate();
            if (rep.RetrieveByControlIdName(cacheName) == null)
            {
                rep.Insert(newControlUpdate);
            }
            else
            {
                rep.Update(newControlUpdate);
            }
        }
    }
}
