/*
 * Computes the difference between the users found on the domain controller and the users cached in
 * the local database, then writes that difference back in two separate steps. GetSynchronizedUsers
 * matches users by logon, ignoring case. It gives new users IDs above the stored last ID and
 * gathers added, updated and removed users and group memberships into a UsersSyncResult.
 * SaveAddedAndUpdatedUsers and SaveRemovedUsers each open their own unit of work and do nothing
 * when given null. The failed base DNs are kept in a field, so GetBasesDNWithError returns null
 * until GetSynchronizedUsers has run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application
{
  using Host.Infra.Framework.Logger;

  public class UsersSynchronizationService : IUsersSynchronizationService
  {
    private readonly IUsersLdapSearcher _usersLdapSearcher;
    private readonly ILdapSyncCacheUnitOfWorkFactory _ldapSyncCacheUnitOfWorkFactory;
    private readonly Logger _logger;
    private readonly IAgentsSdkManager _agentSdkManager;
    /// <summary>
    /// Replaced on every GetSynchronizedUsers call with the searcher's list. It is kept on the
    /// instance, so it reflects only the latest search.
    /// </summary>
    private List<string> _basesDNWithError;

    public UsersSynchronizationService(
      ILdapSyncCacheUnitOfWorkFactory ldapSyncCacheUnitOfWorkFactory,
      IUsersLdapSearcher usersLdapSearcher,
      IAgentsSdkManager agentSdkManager)
    {
      _usersLdapSearcher = usersLdapSearcher;
      _ldapSyncCacheUnitOfWorkFactory = ldapSyncCacheUnitOfWorkFactory;
      _agentSdkManager = agentSdkManager;
      _logger = Logger.GetLogger(LogType.INTERNAL);
    }

    /// <summary>
    /// The accounts and groups already synchronized are handed to the LDAP searcher. Cancellation
    /// is checked after the search and before each user. A cancellation throws
    /// OperationCanceledException, and the partly built result is discarded.
    /// </summary>
    public UsersSyncResult GetSynchronizedUsers(DomainObject domain, DomainConnectionSettings domainConnectionSettings, List<Account> synchronizedAccounts, List<Group> synchronizedGroups, CancellationToken cancellationToken)
    {
      using (var ldapSyncUnitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
      {
        var synchronizedUsers = new UsersSyncResult();

        _logger.Info("Início do processo para gerar diferencial de usuários.");
        _logger.Info("Buscando usuários no controlador de domínio.");
        var usersFromDomainController = _usersLdapSearcher.SearchUsers(domainConnectionSettings, synchronizedAccounts, synchronizedGroups);
        _logger.InfoFormat("Usuários encontrados no controlador de domínio: {0}", usersFromDomainController.Count);
        _agentSdkManager.LogInformation(string.Format("Users found on the domain controller: {0}", usersFromDomainController.Count));

        // Read right after the search, so the error list is still set if the run is cancelled at
        // the next check.
        _basesDNWithError = _usersLdapSearcher.GetBasesDNWithError();

        CheckForCancelationRequested(cancellationToken);

        _logger.Info("Buscando usuários no banco de dados.");
        // This list is consumed as the loop runs: each matched user is taken out of it, so
        // whatever is left afterwards is the set of users no longer on the domain controller.
        var usersFromDB = ldapSyncUnitOfWork.Users.RetrieveAll(domain.DomainObjectID);
        _logger.InfoFormat("Usuários encontrados no banco de dados: {0}", usersFromDB.Count);

        _logger.Info("Buscando relação entre grupos e usuários no banco de dados.");
        var groupsUsersFromDB = ldapSyncUnitOfWork.GroupUserMemberships.RetrieveAll(domain.DomainObjectID);
        _logger.Info("Relações carregadas com sucesso.");

        // Holds the highest ID handed out so far. For example, a stored last ID of 40 and two new
        // users gives them IDs 41 and 42, and 42 ends up in UserLastID.
        int userLastID = ldapSyncUnitOfWork.Users.GetLastID();
        _logger.DebugFormat("ID de controle de usuário: {0}", userLastID);

        _logger.Info("Gerando diferencial de usuários.");
        foreach (var userFromDomainController in usersFromDomainController)
        {
          CheckForCancelationRequested(cancellationToken);

          _logger.DebugFormat("Usuário: {0}", userFromDomainController.Logon);
          userFromDomainController.Domain = domain;

          _logger.Debug("Buscando usuário no banco de dados.");
          // A logon of "JSmith" matches "jsmith". If two cached users differ only by case, Find
          // returns the first one.
          var userFromDB = usersFromDB.Find(u => u.Logon.Equals(userFromDomainController.Logon, System.StringComparison.InvariantCultureIgnoreCase));
          if (userFromDB != null)
          {
            _logger.Debug("Usuário encontrado no banco de dados.");
            // Copying the cached ID onto the domain-side user makes an update target the existing
            // row.
            userFromDomainController.UserID = userFromDB.UserID;

            _logger.Debug("Buscando relação de grupos do usuário no banco de dados.");
            // The cached user's memberships are loaded from the preloaded relations and then used
            // up by the group loop below.
            userFromDB.GroupUserMemberships = groupsUsersFromDB.FindAll(gm => gm.UserID == userFromDB.UserID);

            // Group differences found below can also set this flag.
            var changed = (!userFromDB.BasicPropertiesAreEquals(userFromDomainController)
                           || !userFromDB.UserAccountsAreEqual(userFromDomainController));

            _logger.DebugFormat("Houve alteração nas propriedades ou na conta do usuário: {0}", changed);

            _logger.Debug("Verificando alterações nos grupos do usuário.");
            foreach (var userGroup in userFromDomainController.GroupUserMemberships)
            {
              // Points the membership at the domain-side user, which now carries the cached ID.
              userGroup.User = userFromDomainController;

              // Groups are matched by name, ignoring case, and each match is taken out of the
              // cached list. For example, cached A,B and domain B,C make C an added membership,
              // and A is left over to be removed.
              var userGroupInDB = userFromDB.GroupUserMemberships.Find(gm => gm.Group.Name.Equals(userGroup.Group.Name, System.StringComparison.InvariantCultureIgnoreCase));
              if (userGroupInDB == null)
              {
                _logger.DebugFormat("Novo grupo encontrado: {0}", userGroup.Group.Name);
                changed = true;
                synchronizedUsers.AddedGroupUserMemberships.Add(userGroup);
              }
              else
              {
                _logger.DebugFormat("Grupo já existente encontrado: {0}", userGroup.Group.Name);
                userFromDB.GroupUserMemberships.Remove(userGroupInDB);
              }
            }

            // Any memberships still in the cached list were not found on the domain controller, so
            // they are removed and the user counts as changed.
            if (userFromDB.GroupUserMemberships.Count > 0)
            {
              _logger.DebugFormat("Grupos a serem removidos: {0}", userFromDB.GroupUserMemberships.Count);
              changed = true;
              synchronizedUsers.RemovedGroupUserMemberships.AddRange(userFromDB.GroupUserMemberships);
            }

            if (changed)
            {
              _logger.Debug("Adicionando usuário na lista de atualização.");
              synchronizedUsers.UpdatedUsers.Add(userFromDomainController);
            }

            // Taking the match out of the cached list keeps this user out of the removal loop
            // below.
            usersFromDB.Remove(userFromDB);
          }
          else
          {
            _logger.Debug("Usuário não encontrado no banco de dados.");
            // Pre-increment, so the first new user gets the stored last ID plus one.
            userFromDomainController.UserID = ++userLastID;

            _logger.DebugFormat("Atribuindo ID na relação de grupos. Quantidade de grupos: {0}", userFromDomainController.GroupUserMemberships.Count);
            foreach (var groupUserMembership in userFromDomainController.GroupUserMemberships)
            {
              groupUserMembership.User = userFromDomainController;
            }

            _logger.Debug("Adicionando usuário no resultado de sincronia.");
            synchronizedUsers.AddedUsers.Add(userFromDomainController);

            _logger.Debug("Adicionando relações entre usuário e grupos no resultado de sincronia.");
            synchronizedUsers.AddedGroupUserMemberships.AddRange(userFromDomainController.GroupUserMemberships);
          }
        }

        // Users left over are removed together with all their cached group memberships.
        foreach (var userFromDB in usersFromDB)
        {
          _logger.DebugFormat("Adicionando usuário para lista de remoção: {0}", userFromDB.Logon);
          synchronizedUsers.RemovedUsers.Add(userFromDB);

          userFromDB.GroupUserMemberships = groupsUsersFromDB.FindAll(gm => gm.UserID == userFromDB.UserID);
          synchronizedUsers.RemovedGroupUserMemberships.AddRange(userFromDB.GroupUserMemberships);
        }

        _logger.Info("Diferencial de usuários gerado com sucesso.");
        // Carried in the result so that SaveAddedAndUpdatedUsers can store the new ID counter.
        synchronizedUsers.UserLastID = userLastID;

        _logger.InfoFormat("Usuários para adicionar: {0}", synchronizedUsers.AddedUsers.Count);
        _logger.InfoFormat("Usuários para atualizar: {0}", synchronizedUsers.UpdatedUsers.Count);
        _logger.InfoFormat("Usuários para remover: {0}", synchronizedUsers.RemovedUsers.Count);
        _logger.DebugFormat("Relação de grupos para adicionar: {0}", synchronizedUsers.AddedGroupUserMemberships.Count);
        _logger.DebugFormat("Relação de grupos para remover: {0}", synchronizedUsers.RemovedGroupUserMemberships.Count);
        _logger.DebugFormat("ID de controle de usuários após a sincronia: {0}", userLastID);
        _logger.Info("Fim do processo para gerar diferencial de usuários.");

        return synchronizedUsers;
      }
    }

    /// <summary>
    /// Does nothing when given null. The last ID is saved and committed before any user rows are
    /// written. Removals are left to SaveRemovedUsers.
    /// </summary>
    public void SaveAddedAndUpdatedUsers(UsersSyncResult usersSyncResult)
    {
      if (usersSyncResult != null)
      {
        using (var ldapSyncUnitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
        {
          _logger.Info("Inserindo e atualizando usuários sincronizados no banco de dados.");

          _logger.DebugFormat("Salvar ID de sincronia no banco de dados. ID: {0}", usersSyncResult.UserLastID);
          ldapSyncUnitOfWork.Users.SetLastID(usersSyncResult.UserLastID);

          _logger.Debug("Commmit no banco de dados.");
          ldapSyncUnitOfWork.Commit();

          _logger.Debug("ID de sincronia salvo com sucesso.");

          if (usersSyncResult.AddedUsers.Count > 0)
          {
            _logger.Debug("Adicionando novos usuários no banco de dados.");
            ldapSyncUnitOfWork.Users.AddBulk(usersSyncResult.AddedUsers);
            _logger.Debug("Usuários adicionados com sucesso.");
          }

          if (usersSyncResult.UpdatedUsers.Count > 0)
          {
            _logger.Debug("Atualizando usuários no banco de dados.");
            ldapSyncUnitOfWork.Users.UpdateBulk(usersSyncResult.UpdatedUsers);
            _logger.Debug("Usuários atualizados com sucesso.");
          }

          // Added memberships are written after the added and updated users.
          if (usersSyncResult.AddedGroupUserMemberships.Count > 0)
          {
            _logger.Debug("Adicionando novas relações entre grupos e usuários no banco de dados.");
            ldapSyncUnitOfWork.GroupUserMemberships.AddBulk(usersSyncResult.AddedGroupUserMemberships);
            _logger.Debug("Relações entre grupos e usuários adicionadas com sucesso.");
          }

          _logger.Info("Usuários salvos com sucesso.");
        }
      }
    }

    /// <summary>
    /// Does nothing when given null. The bulk batch size comes from the IN_SqlOperationBatchSize
    /// parameter. Memberships are removed before users, so no removed membership still refers to a
    /// deleted user row.
    /// </summary>
    public void SaveRemovedUsers(UsersSyncResult usersSyncResult)
    {
      if (usersSyncResult != null)
      {
        using (var ldapSyncUnitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
        {
          var batchSize = ldapSyncUnitOfWork.Parameters.Retrieve(ParameterType.IN_SqlOperationBatchSize);
          _logger.Debug("BatchSize: " + batchSize.ParameterValue);

          if (usersSyncResult.RemovedGroupUserMemberships.Count > 0)
          {
            _logger.Debug("Removendo relações entre grupos e usuários no banco de dados.");
            ldapSyncUnitOfWork.GroupUserMemberships.RemoveBulk(usersSyncResult.RemovedGroupUserMemberships, System.Convert.ToInt32(batchSize.ParameterValue));
            _logger.Debug("Relações entre grupos e usuários removidas com sucesso.");
          }

          if (usersSyncResult.RemovedUsers.Count > 0)
          {
            _logger.Debug("Removendo usuários no banco de dados.");
            ldapSyncUnitOfWork.Users.RemoveBulk(usersSyncResult.RemovedUsers, System.Convert.ToInt32(batchSize.ParameterValue));
            _logger.Debug("Usuários removidos com sucesso.");
          }
        }
      }
    }

    /// <summary>
    /// Returns the list from the latest GetSynchronizedUsers call, or null if it has not run yet.
    /// </summary>
    public List<string> GetBasesDNWithError()
    {
      return _basesDNWithError;
    }

    /// <summary>
    /// Logs and throws a plain OperationCanceledException that is not tied to the token. In
    /// GetSynchronizedUsers this ends the diff with no result returned.
    /// </summary>
    private void CheckForCancelationRequested(CancellationToken token)
    {
      if (token.IsCancellationRequested)
      {
        _logger.Info("Sincronia cancelada.");
        throw new System.OperationCanceledException();
      }
    }
  }
}
