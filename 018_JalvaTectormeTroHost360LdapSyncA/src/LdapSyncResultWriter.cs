/*
 * Writes the result of one domain's directory sync as NSU files of accounts, groups and users. It
 * also saves the account, group and user results through repositories under one shared ".hsr" file
 * name, records a file batch when any NSU was written, and sets the sync execution status.
 * WriteSynchronizationResult drives the whole flow. It first sets the consolidated domain name
 * that ConvertUser and ConvertGroup stamp on every object, so those helpers depend on that call
 * having run. The Clear methods delete files from the same per-domain folder under the work
 * folder.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.UsersSync;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MetadataUsersSync = JalvaTec.tormeTro.Common.Metadata.UsersSync;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application
{
    /// <summary>
    /// Each object holds one enterprise key and work folder, fixed at construction, and a
    /// consolidated domain name that changes on every WriteSynchronizationResult call.
    /// </summary>
    public class LdapSyncResultWriter : ILdapSyncResultWriter
    {
        /// <summary>
        /// The limit applies to each list kind separately within one NSU, so a user NSU can carry
        /// up to 500 adds, 500 removes and 500 updates at once.
        /// </summary>
        private const int AMOUNT_OF_OBJECTS_BY_NSU_FILE = 500;

        private Logger _logger;

        private string _enterpriseKey;
        private string _workFolder;
        /// <summary>
        /// Overwritten at the start of each WriteSynchronizationResult call and read by ConvertUser
        /// and ConvertGroup; it is null until the first call.
        /// </summary>
        private string _consolidatedDomainName;

        private readonly IAccountsSyncResultRepository _accountsSyncResultRepository;
        private readonly IGroupsSyncResultRepository _groupsSyncResultRepository;
        private readonly IUsersSyncResultRepository _usersSyncResultRepository;
        private readonly ILdapSyncCacheUnitOfWorkFactory _ldapSyncCacheUnitOfWorkFactory;
        private readonly ISyncExecutionInfoService _syncExecutionInfoService;
        private readonly IUserDomainRulesService _userDomainRulesService;

        public LdapSyncResultWriter(string enterpriseKey,
                                    string syncWorkFolder,
                                    IAccountsSyncResultRepository accountsSyncResultRepository,
                                    IGroupsSyncResultRepository groupsSyncResultRepository,
                                    IUsersSyncResultRepository usersSyncResultRepository,
                                    ILdapSyncCacheUnitOfWorkFactory ldapSyncCacheUnitOfWorkFactory,
                                    ISyncExecutionInfoService syncExecutionInfoService,
                                    IUserDomainRulesService userDomainRulesService)
        {
            // Every message from this class goes to the file logger.
            _logger = Logger.GetLogger(LogType.File);

            _enterpriseKey = enterpriseKey;
            _workFolder = syncWorkFolder;

            _accountsSyncResultRepository = accountsSyncResultRepository;
            _groupsSyncResultRepository = groupsSyncResultRepository;
            _usersSyncResultRepository = usersSyncResultRepository;
            _ldapSyncCacheUnitOfWorkFactory = ldapSyncCacheUnitOfWorkFactory;
            _syncExecutionInfoService = syncExecutionInfoService;
            _userDomainRulesService = userDomainRulesService;
        }

        /// <summary>
        /// Each non-null result is handled in the same way: its NSU files are written, then the
        /// result is saved under the shared file name. A null result skips both steps for that
        /// kind. The NSU counts of all kinds are summed to choose the final status.
        /// </summary>
        public void WriteSynchronizationResult(DomainConnectionSettings domainConnectionSettings, AccountsSyncResult accountsSyncResult, GroupsSyncResult groupsSyncResult, UsersSyncResult usersSyncResult, SyncExecutionInfo syncExecutionInfo, List<string> basesDNWithError = null)
        {
            _logger.Debug("Iniciando processo de escrita dos NSU.");
            _logger.Debug("Domínio sincronizado:" + domainConnectionSettings.DomainName);
            // The synced domain name is mapped through the domain rules. The mapped name is what
            // the NSU objects carry, while folders and saved results keep the original name.
            this._consolidatedDomainName = _userDomainRulesService.GetRuleDomainName(domainConnectionSettings.DomainName);
            _logger.Debug("Domínio consolidado:" + this._consolidatedDomainName);

            // One name is created per call and passed to all three repositories and to the file
            // batch. This lets ClearDomainDirectorySyncResultFiles find every result file of one
            // run by its suffix.
            string syncResultFileName = CreateSyncResultFileName();
            int totalNsuCount = 0;
            // The path is built with a backslash separator, so the layout is work folder, then a
            // subfolder named after the unmapped domain.
            string domainWorkFolder = _workFolder + "\\" + domainConnectionSettings.DomainName;

            if (accountsSyncResult != null)
            {
                _logger.Debug("Iniciando processo de escrita das contas a serem sincronizadas.");
                totalNsuCount += WriteNsuAccountsSync(accountsSyncResult, domainWorkFolder);
                _logger.Debug("Processo de escrita de NSUs contendo contas concluído.");

                _logger.Debug("Iniciando processo de escrita do resultado da sincronia de contas.");
                _accountsSyncResultRepository.Save(accountsSyncResult, domainConnectionSettings.DomainName, syncResultFileName);
                _logger.Debug("Processo de escrita do resultado da sincronia de contas concluído.");
            }

            if (groupsSyncResult != null)
            {
                _logger.Debug("Iniciando processo de escrita dos grupos a serem sincronizados.");
                totalNsuCount += WriteNsuGroupsSync(groupsSyncResult, domainWorkFolder);
                _logger.Debug("Processo de escrita de NSUs contendo grupos concluído.");

                _logger.Debug("Iniciando processo de escrita do resultado da sincronia de grupos.");
                _groupsSyncResultRepository.Save(groupsSyncResult, domainConnectionSettings.DomainName, syncResultFileName);
                _logger.Debug("Processo de escrita do resultado da sincronia de grupos concluído.");
            }

            if (usersSyncResult != null)
            {
                _logger.Debug("Iniciando processo de escrita dos usuários a serem sincronizados.");
                totalNsuCount += WriteNsuUsersSync(domainConnectionSettings.SyncSettings, usersSyncResult, domainWorkFolder);
                _logger.Debug("Processo de escrita de NSUs contendo usuários concluído.");

                _logger.Debug("Iniciando processo de escrita do resultado da sincronia de usuários.");
                _usersSyncResultRepository.Save(usersSyncResult, domainConnectionSettings.DomainName, syncResultFileName);
                _logger.Debug("Processo de escrita do resultado da sincronia de usuários concluído.");
            }

            // A null list and an empty list are treated alike here, as no filter errors.
            bool hasBasesDNWithError = (basesDNWithError != null && basesDNWithError.Any());

            _logger.Info($"Filtros configurados com erro: {hasBasesDNWithError}");

            // The message is set on the execution info before UpdateSyncExecutionInfo below passes
            // that same object to the service, so the stored update includes it.
            if (hasBasesDNWithError && syncExecutionInfo != null)
            {
                syncExecutionInfo.ErrorMessage = WriteBasesDNWithErrorMessage(basesDNWithError).ToString();
            }

            _logger.DebugFormat("Quantidade de arquivos de sincronia escritos: {0}.", totalNsuCount);
            if (totalNsuCount > 0)
            {
                // A batch is recorded only when at least one NSU exists. In that case the status
                // is FilesWritten even if filters failed. Warnings win over success only when
                // nothing was written.
                SaveSyncFileBatch(domainConnectionSettings.DomainName, syncResultFileName, totalNsuCount);

                UpdateSyncExecutionInfo(syncExecutionInfo, SyncStatus.FilesWritten);
            }
            else if (hasBasesDNWithError)
            {
                UpdateSyncExecutionInfo(syncExecutionInfo, SyncStatus.FinishedWithWarnings);
            }
            else
            {
                UpdateSyncExecutionInfo(syncExecutionInfo, SyncStatus.FinishedSuccessfully);
            }

            _logger.Debug("Finalizado processo de escrita dos NSU.");
        }

        /// <summary>
        /// Deletes, at the top level of the domain folder only, every file whose name ends with the
        /// given result file name. A missing folder is logged and ignored; any other I/O error is
        /// passed on to the caller.
        /// </summary>
        public void ClearDomainDirectorySyncResultFiles(string domainName, string syncResultFileName)
        {
            try
            {
                // The leading wildcard matches the per-repository prefixes that may come before
                // the shared name. For example, any file name ending in the generated
                // "...-NNN.hsr" is removed.
                string[] filePaths = Directory.GetFiles(_workFolder + @"\" + domainName, $"*{syncResultFileName}");
                foreach (var file in filePaths)
                {
                    System.IO.File.Delete(file);
                }
            }
            catch (System.IO.DirectoryNotFoundException ex)
            {
                _logger.Debug("Erro ao remover diretório: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes only the ".nsu" files directly in the domain folder and leaves result files and
        /// subfolders in place. A missing folder is only logged.
        /// </summary>
        public void ClearDomainDirectoryNsuFiles(string domainName)
        {
            try
            {
                string[] filePaths = Directory.GetFiles(_workFolder + @"\" + domainName, "*.nsu");
                foreach (var file in filePaths)
                {
                    System.IO.File.Delete(file);
                }
            }
            catch (System.IO.DirectoryNotFoundException ex)
            {
                _logger.Debug("Erro ao remover diretório: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes every file directly inside the domain folder, whatever its extension. Subfolders
        /// and the folder itself remain, despite the wording of the log message.
        /// </summary>
        public void ClearAllDomainDirectoryFiles(string domainName)
        {
            try
            {
                string[] filePaths = Directory.GetFiles(_workFolder + @"\" + domainName);
                foreach (var file in filePaths)
                {
                    System.IO.File.Delete(file);
                }
            }
            catch (System.IO.DirectoryNotFoundException ex)
            {
                _logger.Debug("Erro ao remover diretório: " + ex.Message);
            }
        }

        /// <summary>
        /// A null execution info is allowed and turns the call into a log line only.
        /// </summary>
        private void UpdateSyncExecutionInfo(SyncExecutionInfo syncExecutionInfo, SyncStatus status)
        {
            _logger.Info("Atualizando status da sincronia no banco de dados");
            if (syncExecutionInfo != null)
            {
                // Aqui não precisamos atualizar o percentual da taskScheduler porque 
                // o status será alterado de algo em andamento para algo finalizado.
                syncExecutionInfo.UpdateStatus(status, null);
                _syncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
            }
        }

        /// <summary>
        /// Stores one batch row linking the domain, the shared result file name and how many NSU
        /// files were written. The unit of work is committed inside the using block, so the insert
        /// is saved before disposal.
        /// </summary>
        private void SaveSyncFileBatch(string domainName, string syncResultFileName, int nsuCount)
        {
            using (ILdapSyncCacheUnitOfWork ldapSyncCacheUnitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
            {
                // The batch starts in FilesWritten status with the local current time as its last
                // change date.
                SyncFileBatch syncFileBatch = new SyncFileBatch()
                {
                    DomainName = domainName,
                    TotalNsuCount = nsuCount,
                    SyncResultFileName = syncResultFileName,
                    LastChangeDate = DateTime.Now,
                    Status = SyncFileBatchStatus.FilesWritten
                };

                _logger.DebugFormat("Adicionando lote de sincronia no banco de dados.");
                ldapSyncCacheUnitOfWork.SyncFileBatches.Add(syncFileBatch);

                ldapSyncCacheUnitOfWork.Commit();
                _logger.DebugFormat("Lote adicionado no banco de dados com sucesso.");
            }
        }

        /// <summary>
        /// Builds names of the form yyyyMMddHHmmssfff-NNN.hsr. The millisecond timestamp orders
        /// runs, and the random suffix separates runs that start in the same millisecond.
        /// </summary>
        private string CreateSyncResultFileName()
        {
            // PadLeft only widens: a value of 7 becomes "007", while 1234 stays "1234" because
            // nothing is cut off.
            string randStr = RandomGen.Next().ToString().PadLeft(3, '0');

            return DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + randStr + ".hsr";
        }

        /// <summary>
        /// Each pass of the loop builds one NSU holding the next slice of up to 500 added, 500
        /// removed and 500 updated users. A list that is used up adds nothing to later files. The
        /// number of files returned equals the longest list's slice count.
        /// </summary>
        private int WriteNsuUsersSync(DomainSyncSettings domainSyncSettings, UsersSyncResult usersSyncResult, string workFolder)
        {
            bool moreAdd = true;
            int addOffset = 0;

            bool moreRemove = true;
            int removeOffset = 0;

            bool moreUpdate = true;
            int updateOffset = 0;

            int nsuCount = 0;
            // Trace for 1200 adds, 300 removes and 0 updates. Pass 1 takes adds 0 to 499, all 300
            // removes and no updates, which clears moreRemove and moreUpdate. Pass 2 takes adds
            // 500 to 999. Pass 3 takes the last 200 adds, which clears moreAdd. The result is 3
            // files.
            while (moreAdd || moreRemove || moreUpdate)
            {
                // All three flags start as true, so without this check a sync with no user changes
                // would still write one empty NSU.
                if (usersSyncResult.AddedUsers.Count == 0 && usersSyncResult.RemovedUsers.Count == 0 && usersSyncResult.UpdatedUsers.Count == 0)
                {
                    break;
                }

                Nsu nsu = new Nsu();
                nsu.EnterpriseKey = _enterpriseKey;
                nsu.SyncType = GetUsersSyncronizationType(domainSyncSettings);

                // Gera os NSU de adição
                if (usersSyncResult.AddedUsers.Count - addOffset > AMOUNT_OF_OBJECTS_BY_NSU_FILE)
                {
                    // The test is strictly greater than, so exactly 500 remaining goes to the else
                    // branch and finishes this list in a single file.
                    usersSyncResult.AddedUsers.GetRange(addOffset, AMOUNT_OF_OBJECTS_BY_NSU_FILE).ForEach(user =>
                    {
                        nsu.UsersSynchronization.ListToAdd.Add(ConvertUser(user));
                    });
                    addOffset += AMOUNT_OF_OBJECTS_BY_NSU_FILE;
                }
                else
                {
                    // When this list is already used up, the count is zero and GetRange returns an
                    // empty range, so the flag is simply set to false again.
                    usersSyncResult.AddedUsers.GetRange(addOffset, usersSyncResult.AddedUsers.Count - addOffset).ForEach(user =>
                    {
                        nsu.UsersSynchronization.ListToAdd.Add(ConvertUser(user));
                    });
                    addOffset += (usersSyncResult.AddedUsers.Count - addOffset);
                    moreAdd = false;
                }

                // Gera os NSU de remoção
                if (usersSyncResult.RemovedUsers.Count - removeOffset > AMOUNT_OF_OBJECTS_BY_NSU_FILE)
                {
                    usersSyncResult.RemovedUsers.GetRange(removeOffset, AMOUNT_OF_OBJECTS_BY_NSU_FILE).ForEach(user =>
                    {
                        nsu.UsersSynchronization.ListToRemove.Add(ConvertUser(user));
                    });
                    removeOffset += AMOUNT_OF_OBJECTS_BY_NSU_FILE;
                }
                else
                {
                    usersSyncResult.RemovedUsers.GetRange(removeOffset, usersSyncResult.RemovedUsers.Count - removeOffset).ForEach(user =>
                    {
                        nsu.UsersSynchronization.ListToRemove.Add(ConvertUser(user));
                    });
                    removeOffset += (usersSyncResult.RemovedUsers.Count - removeOffset);
                    moreRemove = false;
                }

                // Gera os NSU de atualização
                if (usersSyncResult.UpdatedUsers.Count - updateOffset > AMOUNT_OF_OBJECTS_BY_NSU_FILE)
                {
                    usersSyncResult.UpdatedUsers.GetRange(updateOffset, AMOUNT_OF_OBJECTS_BY_NSU_FILE).ForEach(user =>
                    {
                        nsu.UsersSynchronization.ListToUpdate.Add(ConvertUser(user));
                    });
                    updateOffset += AMOUNT_OF_OBJECTS_BY_NSU_FILE;
                }
                else
                {
                    usersSyncResult.UpdatedUsers.GetRange(updateOffset, usersSyncResult.UpdatedUsers.Count - updateOffset).ForEach(user =>
                    {
                        nsu.UsersSynchronization.ListToUpdate.Add(ConvertUser(user));
                    });
                    updateOffset += (usersSyncResult.UpdatedUsers.Count - updateOffset);

                    moreUpdate = false;
                }

                FileLogInfo logFile = new FileLogInfo(nsu.SyncType, EnvironmentUtils.LocalIPAddress(), DateTime.Now, CompressionMethod.cmpNone, CryptographyMethod.crtNone);
                // The user NSU keeps history based on the account settings, and only when accounts
                // are enabled. Null settings or disabled accounts give false.
                nsu.KeepHistoric = domainSyncSettings != null && domainSyncSettings.AccountsSettings.Enabled ? domainSyncSettings.AccountsSettings.KeepHistoric : false;
                // The folder is checked before each write, so a folder removed between passes is
                // created again.
                if (!Directory.Exists(workFolder))
                    Directory.CreateDirectory(workFolder);
                // Nsu.Write picks the file name inside the folder and returns it; only that name
                // is logged here.
                string nsuFileName = Nsu.Write(nsu, workFolder, logFile);
                nsuCount++;

                _logger.DebugFormat("{0} escrito com sucesso, {1} usuários a adicionar, {2} usuários a remover, {3} usuários a atualizar.", nsuFileName, nsu.UsersSynchronization.ListToAdd.Count, nsu.UsersSynchronization.ListToRemove.Count, nsu.UsersSynchronization.ListToUpdate.Count);
            }

            return nsuCount;
        }

        /// <summary>
        /// Copies one user into the NSU format and replaces its domain with the consolidated name.
        /// The user's account is converted with its full parent chain, and each group membership
        /// becomes a group entry under the same consolidated domain.
        /// </summary>
        private MetadataUsersSync.User ConvertUser(Domain.Entities.User user)
        {
            MetadataUsersSync.User nsuUser = new MetadataUsersSync.User();
            nsuUser.Domain = new MetadataUsersSync.Domain() { DomainName = this._consolidatedDomainName };
            nsuUser.Email = user.Email;
            nsuUser.FullName = user.FullName;
            nsuUser.Logon = user.Logon;
            nsuUser.PhysicalIdentifier = user.PhysicalIdentifier;
            nsuUser.PinCode = user.Pin;
            nsuUser.SecurePinCode = user.SecurePin;
            nsuUser.Account = ConvertAccount(user.Account);
            nsuUser.GroupsList = new List<MetadataUsersSync.Group>();
            // One entry is added per membership, in list order, with no removal of duplicate
            // groups.
            user.GroupUserMemberships.ForEach(groupUserMemberships =>
            {
                nsuUser.GroupsList.Add(ConvertGroup(groupUserMemberships.Group));
            });

            return nsuUser;
        }

        /// <summary>
        /// Starts from the plain Users flag and adds one bit for each enabled option. For example,
        /// email plus groups enabled gives Users | UsersIncludeEmail | UsersIncludeGroups.
        /// </summary>
        private SynchronizationType GetUsersSyncronizationType(DomainSyncSettings domainSyncSettings)
        {
            SynchronizationType usersCurrentSyncTypes = SynchronizationType.Users;

            // Without settings, the type is Users alone. With settings, the users, accounts and
            // groups sub-settings are read with no null check.
            if (domainSyncSettings == null)
            {
                return usersCurrentSyncTypes;
            }

            if (domainSyncSettings.UsersSettings.IncludeEmail)
            {
                usersCurrentSyncTypes |= SynchronizationType.UsersIncludeEmail;
            }
            if (domainSyncSettings.UsersSettings.IncludePhysicalIdentifier)
            {
                usersCurrentSyncTypes |= SynchronizationType.UsersIncludePhysicalIdentifier;
            }
            if (domainSyncSettings.UsersSettings.IncludePIN)
            {
                usersCurrentSyncTypes |= SynchronizationType.UsersIncludePIN;
            }
            if (domainSyncSettings.UsersSettings.IncludeSecurePIN)
            {
                usersCurrentSyncTypes |= SynchronizationType.UsersIncludeSecurePIN;
            }
            if (domainSyncSettings.AccountsSettings.Enabled)
            {
                usersCurrentSyncTypes |= SynchronizationType.UsersIncludeAccount;
            }
            if (domainSyncSettings.GroupsSettings.Enabled)
            {
                usersCurrentSyncTypes |= SynchronizationType.UsersIncludeGroups;
            }

            return usersCurrentSyncTypes;
        }

        /// <summary>
        /// Works like the user writer but with only add and remove slices of up to 500 groups each.
        /// Each pass writes one file, until both lists are used up.
        /// </summary>
        private int WriteNsuGroupsSync(GroupsSyncResult groupsSyncResult, string workFolder)
        {
            bool moreAdd = true;
            int addOffset = 0;

            bool moreRemove = true;
            int removeOffset = 0;

            int nsuCount = 0;
            while (moreAdd || moreRemove)
            {
                // Without this check, two empty group lists would still produce one empty NSU,
                // because both flags start as true.
                if (groupsSyncResult.AddedGroups.Count == 0 && groupsSyncResult.RemovedGroups.Count == 0)
                {
                    break;
                }

                Nsu nsu = new Nsu();
                nsu.EnterpriseKey = _enterpriseKey;
                nsu.SyncType = SynchronizationType.Groups;
                
                // Gera os NSU de adição
                if (groupsSyncResult.AddedGroups.Count - addOffset > AMOUNT_OF_OBJECTS_BY_NSU_FILE)
                {
                    groupsSyncResult.AddedGroups.GetRange(addOffset, AMOUNT_OF_OBJECTS_BY_NSU_FILE).ForEach(group =>
                    {
                        nsu.GroupsSynchronization.ListToAdd.Add(ConvertGroup(group));
                    });
                    addOffset += AMOUNT_OF_OBJECTS_BY_NSU_FILE;
                }
                else
                {
                    groupsSyncResult.AddedGroups.GetRange(addOffset, groupsSyncResult.AddedGroups.Count - addOffset).ForEach(group =>
                    {
                        nsu.GroupsSynchronization.ListToAdd.Add(ConvertGroup(group));
                    });
                    addOffset += (groupsSyncResult.AddedGroups.Count - addOffset);
                    moreAdd = false;
                }

                // Gera os NSU de remoção
                if (groupsSyncResult.RemovedGroups.Count - removeOffset > AMOUNT_OF_OBJECTS_BY_NSU_FILE)
                {
                    groupsSyncResult.RemovedGroups.GetRange(removeOffset, AMOUNT_OF_OBJECTS_BY_NSU_FILE).ForEach(group =>
                    {
                        nsu.GroupsSynchronization.ListToRemove.Add(ConvertGroup(group));
                    });
                    removeOffset += AMOUNT_OF_OBJECTS_BY_NSU_FILE;
                }
                else
                {
                    groupsSyncResult.RemovedGroups.GetRange(removeOffset, groupsSyncResult.RemovedGroups.Count - removeOffset).ForEach(group =>
                    {
                        nsu.GroupsSynchronization.ListToRemove.Add(ConvertGroup(group));
                    });
                    removeOffset += (groupsSyncResult.RemovedGroups.Count - removeOffset);
                    moreRemove = false;
                }

                FileLogInfo logFile = new FileLogInfo(nsu.SyncType, EnvironmentUtils.LocalIPAddress(), DateTime.Now, CompressionMethod.cmpNone, CryptographyMethod.crtNone);
                if (!Directory.Exists(workFolder))
                    Directory.CreateDirectory(workFolder);
                string nsuFileName = Nsu.Write(nsu, workFolder, logFile);
                nsuCount++;

                _logger.DebugFormat("{0} escrito com sucesso, {1} grupos a adicionar, {2} grupos a remover.", nsuFileName, nsu.GroupsSynchronization.ListToAdd.Count, nsu.GroupsSynchronization.ListToRemove.Count);
            }

            return nsuCount;
        }

        private MetadataUsersSync.Group ConvertGroup(Domain.Entities.Group group)
        {
            return new MetadataUsersSync.Group() { GroupName = group.Name, Domain = new MetadataUsersSync.Domain() { DomainName = _consolidatedDomainName } };
        }

        /// <summary>
        /// Each NSU carries only the added and updated account lists, in slices of up to 500 each.
        /// The loop runs until both of those lists are used up.
        /// </summary>
        private int WriteNsuAccountsSync(AccountsSyncResult accountsSyncResult, string workFolder)
        {
            bool moreAdd = true;
            int addOffset = 0;

            bool moreUpdate = true;
            int updateOffset = 0;

            int nsuCount = 0;
            while (moreAdd || moreUpdate)
            {
                // This check also counts removed accounts. Even so, no list of removed accounts is
                // placed into the NSU files written below.
                if (accountsSyncResult.AddedAccounts.Count == 0 && accountsSyncResult.RemovedAccounts.Count == 0 && accountsSyncResult.UpdatedAccounts.Count == 0)
                {
                    break;
                }

                Nsu nsu = new Nsu();
                nsu.EnterpriseKey = _enterpriseKey;
                nsu.SyncType = SynchronizationType.Accounts;
                
                // Gera os NSU de adição
                if (accountsSyncResult.AddedAccounts.Count - addOffset > AMOUNT_OF_OBJECTS_BY_NSU_FILE)
                {
                    accountsSyncResult.AddedAccounts.GetRange(addOffset, AMOUNT_OF_OBJECTS_BY_NSU_FILE).ForEach(acc =>
                    {
                        nsu.AccountsSynchronization.ListToAdd.Add(ConvertAccount(acc));
                    });
                    addOffset += AMOUNT_OF_OBJECTS_BY_NSU_FILE;
                }
                else
                {
                    accountsSyncResult.AddedAccounts.GetRange(addOffset, accountsSyncResult.AddedAccounts.Count - addOffset).ForEach(acc =>
                    {
                        nsu.AccountsSynchronization.ListToAdd.Add(ConvertAccount(acc));
                    });
                    addOffset += (accountsSyncResult.AddedAccounts.Count - addOffset);
                    moreAdd = false;
                }

                // Gera os NSU de atualização
                if (accountsSyncResult.UpdatedAccounts.Count - updateOffset > AMOUNT_OF_OBJECTS_BY_NSU_FILE)
                {
                    accountsSyncResult.UpdatedAccounts.GetRange(updateOffset, AMOUNT_OF_OBJECTS_BY_NSU_FILE).ForEach(acc =>
                    {
                        nsu.AccountsSynchronization.ListToUpdate.Add(ConvertAccount(acc));
                    });
                    updateOffset += AMOUNT_OF_OBJECTS_BY_NSU_FILE;
                }
                else
                {
                    accountsSyncResult.UpdatedAccounts.GetRange(updateOffset, accountsSyncResult.UpdatedAccounts.Count - updateOffset).ForEach(acc =>
                    {
                        nsu.AccountsSynchronization.ListToUpdate.Add(ConvertAccount(acc));
                    });
                    updateOffset += (accountsSyncResult.UpdatedAccounts.Count - updateOffset);

                    moreUpdate = false;
                }

                FileLogInfo logFile = new FileLogInfo(nsu.SyncType, EnvironmentUtils.LocalIPAddress(), DateTime.Now, CompressionMethod.cmpNone, CryptographyMethod.crtNone);
                if (!Directory.Exists(workFolder))
                    Directory.CreateDirectory(workFolder);
                string nsuFileName = Nsu.Write(nsu, workFolder, logFile);
                nsuCount++;

                _logger.DebugFormat("{0} escrito com sucesso, contendo {1} contas a atualizar, {2} contas a adicionar.", nsuFileName, nsu.AccountsSynchronization.ListToUpdate.Count, nsu.AccountsSynchronization.ListToAdd.Count);
            }

            return nsuCount;
        }

        /// <summary>
        /// A null account gives null, which lets ConvertUser pass users that have no account.
        /// </summary>
        private MetadataUsersSync.Account ConvertAccount(Domain.Entities.Account account)
        {
            if (account == null)
            {
                return null;
            }

            MetadataUsersSync.Account acc = new MetadataUsersSync.Account();
            acc.Code = account.Code;
            acc.Name = account.Name;

            if (account.ParentAccount == null)
            {
                acc.ParentAccount = null;
            }
            else
            {
                // The recursion copies the whole ancestor chain, making a new object at each
                // level. For example, an account with a parent and a grandparent yields three
                // linked metadata accounts.
                acc.ParentAccount = ConvertAccount(account.ParentAccount);
            }

            return acc;
        }

        /// <summary>
        /// Builds the localized warning text stored as the execution's error message. The layout is
        /// a header, one line per failing base DN ending with ";", then a closing hint.
        /// </summary>
        private StringBuilder WriteBasesDNWithErrorMessage(List<string> basesDNWithError)
        {
            // The culture is set up before the resource lookups below, so both localized strings
            // follow it.
            GlobalizationSettings.InitializeCulture();
            var messageLogConverted = new StringBuilder();
            // The appended "\r\n" together with AppendLine's own line break leaves an empty line
            // after the header.
            messageLogConverted.AppendLine(ResourceHelper.GetString("LdapServerMissingConfiguratedFilters") + ": " + "\r\n");

            foreach (string baseDNWithError in basesDNWithError)
            {
                // With the base DNs "A" and "B", this produces the lines "A;" and "B;" in list
                // order. Duplicate entries are written as many times as they appear.
                messageLogConverted.AppendLine(baseDNWithError + ";");
            }

            // The leading "\r\n" puts an empty line between the last base DN and the closing hint.
            messageLogConverted.AppendLine("\r\n" + ResourceHelper.GetString("VerifyFilterConfig") + ".");

            return messageLogConverted;
        }
    }
}
