/*
 * Turns one page of user changes from UsersApi into a ServerChangesReport, putting users flagged
 * Removed into RemovedItems and all others into ChangedItems. Each UserModel is mapped through a
 * chain of small parsers for account, storage quota, credential and physical identifiers. Each
 * parser logs the values it copies and handles a null model on its own. The report date is the
 * API's sync time converted to UTC.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.ReleaserStorageQuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule;
using tormeTro360.Common.Sync.Domain.AccountsModule.Models;
using tormeTro360.Common.Sync.Domain.ReleaserStorageQuotasModule.Models;
using tormeTro360.Common.Sync.Domain.UsersModule.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Models = JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class UsersApiService : IUsersApiService
    {
        private readonly UsersApi _usersApi;
        private readonly Logger _logger;

        public UsersApiService(UsersApi usersApi)
        {
            this._usersApi = usersApi;
            this._logger = Logger.GetLogger(LogType.Communication);
        }

        /// <summary>
        /// Passes the last sync date, page size and identity token straight to UsersApi.
        /// ChangedItems in the reply must not be null, since its Count is logged before the loop.
        /// Removed users are still fully parsed before being added.
        /// </summary>
        public ServerChangesReport<User, User> GetUsers(DateTime lastSyncDate, int syncPageSize, string identityToken)
        {
            this._logger.Debug("Buscando usuários no portal 360.");

            var apiChanges = this._usersApi.GetUsers(lastSyncDate, syncPageSize, identityToken);

            this._logger.DebugFormat("Número de usuários encontrados no servidor: {0}.", apiChanges.ChangedItems.Count);

            // ToUniversalTime converts Local and Unspecified times, treating Unspecified as local,
            // and leaves Utc values as they are.
            var serverChanges = new ServerChangesReport<User, User>
            {
                ReportDate = apiChanges.SyncDateTime.ToUniversalTime(),
            };

            foreach (var userModel in apiChanges.ChangedItems)
            {
                var user = this.GetUser(userModel);

                if (userModel.Removed)
                {
                    serverChanges.RemovedItems.Add(user);
                }
                else
                {
                    serverChanges.ChangedItems.Add(user);
                }
            }

            this._logger.Debug("Parse de users realizado com sucesso.");

            return serverChanges;
        }

        /// <summary>
        /// Credential is assigned after the User exists because each PhysicalIdentifier built
        /// inside it keeps a reference to that User as its Owner. The domain is wrapped in a new
        /// UserDomain that holds only its name.
        /// </summary>
        private User GetUser(Models.UserModel userModel)
        {
            this._logger.Debug("Realizando parser do usuário.");

            this._logger.DebugFormat("DomainName: {0}.", userModel.DomainName);
            this._logger.DebugFormat("Email: {0}.", userModel.Email);
            this._logger.DebugFormat("LogonName: {0}.", userModel.LogonName);
            this._logger.DebugFormat("FullName: {0}.", userModel.FullName);
            this._logger.DebugFormat("PrimaryKeyDC: {0}.", userModel.ID);

            var user = new User
            {
                Account = this.GetAccount(userModel.Account),
                Domain = new UserDomain
                {
                    Name = userModel.DomainName,
                },
                Email = userModel.Email,
                LogonName = userModel.LogonName,
                FullName = userModel.FullName,
                PrimaryKeyDC = userModel.ID,
                ReleaserStorageQuota = this.GetReleaserStorageQuota(userModel.ReleaserStorageQuota),
            };

            user.Credential = this.GetUserCredential(userModel.Credential, user);

            return user;
        }

        /// <summary>
        /// A null model gives the user a null ReleaserStorageQuota rather than a disabled one.
        /// </summary>
        private ReleaserStorageQuota GetReleaserStorageQuota(IReleaserStorageQuota releaserStorageQuotaModel)
        {
            this._logger.Debug("Realizando parser da cota de armazenamento do usuário.");

            if (releaserStorageQuotaModel == null)
            {
                this._logger.Debug("ReleaserStorageQuota está nulo.");

                return null;
            }

            this._logger.DebugFormat("Enabled: {0}.", releaserStorageQuotaModel.Enabled);
            this._logger.DebugFormat("Value: {0}.", releaserStorageQuotaModel.Value);

            return new ReleaserStorageQuota
            {
                Enabled = releaserStorageQuotaModel.Enabled,
                Value = releaserStorageQuotaModel.Value,
            };
        }

        /// <summary>
        /// Unlike the account and storage parsers, a null credential yields an empty UserCredential
        /// rather than null, so GetUser always sets User.Credential. The secret fields are copied,
        /// but the log gets only fixed placeholder text.
        /// </summary>
        private UserCredential GetUserCredential(ICredential credentialModel, User credentialOwner)
        {
            this._logger.Debug("Realizando parser das credenciais do usuário.");

            if (credentialModel == null)
            {
                this._logger.Debug("Credencial do usuário está nulo.");

                return new UserCredential();
            }

            this._logger.Debug("Password: ***.");
            this._logger.Debug("PinCode: ***.");
            this._logger.Debug("SecurePinCode: ***.");

            return new UserCredential
            {
                Password = credentialModel.Password,
                PinCode = credentialModel.PinCode,
                SecurePinCode = credentialModel.SecurePinCode,
                PhysicalIdentifiers = this.GetPhysicalIdentifiers(credentialModel.PhysicalIdentifiers, credentialOwner),
            };
        }

        /// <summary>
        /// Returns an empty list for null input, never null. Count() and the loop each enumerate
        /// the sequence once. Every identifier is marked Unsynced = false because it was just read
        /// from the server, and it points back to the owning user.
        /// </summary>
        private List<PhysicalIdentifier> GetPhysicalIdentifiers(IEnumerable<string> physicalIdentifierModels, User credentialOwner)
        {
            this._logger.Debug("Realizando parser de identificadores físicos.");

            var physicalIdentifiers = new List<PhysicalIdentifier>();

            if (physicalIdentifierModels == null)
            {
                this._logger.Debug("Identificador físico está nulo.");

                return physicalIdentifiers;
            }

            this._logger.DebugFormat("Quantidade de identificadores físicos: {0}.", physicalIdentifierModels.Count());

            foreach (var physicalIdentifierModel in physicalIdentifierModels)
            {
                this._logger.DebugFormat("Code: {0}.", physicalIdentifierModel);

                physicalIdentifiers.Add(new PhysicalIdentifier
                {
                    Code = physicalIdentifierModel,
                    Owner = credentialOwner,
                    Unsynced = false,
                });
            }

            return physicalIdentifiers;
        }

        /// <summary>
        /// Returns null for a null model. Removed is logged but not copied onto Account.
        /// </summary>
        private Account GetAccount(IAccount accountModel)
        {
            this._logger.Debug("Realizando parser da conta.");

            if (accountModel == null)
            {
                this._logger.Debug("Conta está nula.");

                return null;
            }

            this._logger.DebugFormat("Name: {0}.", accountModel.Name);
            this._logger.DebugFormat("PrimaryKeyDC: {0}", accountModel.ID);
            this._logger.DebugFormat("Code: {0}", accountModel.Code);
            this._logger.DebugFormat("Removed: {0}", accountModel.Removed);

            return new Account
            {
                Name = accountModel.Name,
                Code = accountModel.Code,
                PrimaryKeyDC = accountModel.ID,
            };
        }
    }
}
