/*
 * Applies parsed credential data to the local cache repositories. Domains are upserted by name and
 * integrated domains are refreshed afterwards. The AllowedMultiPhysicalAccess parameter is stored
 * as the text of a bool. User credentials are filtered by GetValidUserCredentials and then written
 * along one of three paths. On SQL CE, NotChekAdd bulk-inserts into an empty user table and
 * ChekAdd matches against one preloaded snapshot; other providers look up each user row. ChekAdd
 * and the per-row path upsert the user, local password, secure PIN and ID cards, and a card found
 * on another user moves to the current user and deletes the other user; NotChekAdd only inserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.Manager;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CredentialsSyncServices
{
    using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

    public class CredentialsSyncUtils
    {
        /// <summary>
        /// These repositories are created once in the constructor and used by the non-SQL CE path
        /// in UpdateUsersCredentials. ChekAdd also uses the user and physical-access ones when it
        /// moves a card.
        /// </summary>
        private readonly IRepositorioUserAlias _repositorioadoUserAlias;
        private readonly IRepositorioUser _repositorioAdoUser;
        private readonly IRepositorioUserLocalPass _repositorioAdoUserLocalPass;
        private readonly IRepositorioUserSecurePin _repositorioAdoUserSecurePin;
        private readonly IRepositorioUserPhysicalAccess _repositorioAdoUserPhysicalAccess;
        private Logger _logger;

        public CredentialsSyncUtils() 
        {
            _repositorioadoUserAlias = new RepositorioAdoUserAlias();
            _repositorioAdoUser = new RepositorioAdoUser();
            _repositorioAdoUserLocalPass = new RepositorioAdoUserLocalPass();
            _repositorioAdoUserSecurePin = new RepositorioAdoUserSecurePin();
            _repositorioAdoUserPhysicalAccess = new RepositorioAdoUserPhysicalAccess();
            _logger = Logger.GetLogger(LogType.Sync);
        }

        /// <summary>
        /// Upserts each domain by DomainName. A new name is inserted with all four fields from the
        /// feed. For an existing name, only DomainID is copied onto the stored record before
        /// UpdateByName, so the object passed to the update keeps its stored AddressName and
        /// IsLocal.
        /// </summary>
        public void UpdateDomains(List<Domains> domains)
        {
            foreach (var domain in domains)
            {
                RepositorioAdoDomain repositorioAdoDomain = new RepositorioAdoDomain();
                Domain domainInDb = repositorioAdoDomain.RetrieveByName(domain.DomainName);

                // Convert.ToInt32 throws if DomainId cannot be converted; ExecuteSync then records
                // the sync as Failed.
                Domain domainFromExt = new Domain() { DomainID = Convert.ToInt32(domain.DomainId), Name = domain.DomainName, AddressName = domain.AddressName, IsLocal = domain.IsLocal };

                if (domainInDb == null)
                {
                    repositorioAdoDomain.Insert(domainFromExt);
                }
                else
                {
                    domainInDb.DomainID = domainFromExt.DomainID;
                    repositorioAdoDomain.UpdateByName(domainInDb);
                }
            }

            // Runs once after all domains in the list are written, and also when the list is
            // empty.
            new DomainManager().UpDateIntegratedDomains();
        }

        /// <summary>
        /// Upserts the AllowedMultiPhysicalAccess parameter. The value comes from bool.ToString(),
        /// so true is stored as "True" and false as "False".
        /// </summary>
        public void UpdateParameters(bool allowedMultiPhysicalAccess)
        {
            Parameters parameterInDB = new RepositorioAdoParameters().Retrieve("AllowedMultiPhysicalAccess");
            
            if (parameterInDB == null)
            {
                new RepositorioAdoParameters().Insert(new Parameters() { Name = "AllowedMultiPhysicalAccess", Value = allowedMultiPhysicalAccess.ToString() });
            }
            else
            {
                parameterInDB.Value = allowedMultiPhysicalAccess.ToString();
                new RepositorioAdoParameters().Update(parameterInDB);
            }
        }
        /// <summary>
        /// Writes every validated credential to the cache. The provider check chooses between the
        /// SQL CE paths, which preload users, and a per-credential lookup path for other providers.
        /// That second path follows the same steps as ChekAdd apart from the snapshot handling.
        /// </summary>
        public void UpdateUsersCredentials(List<UsersCredentials> usersCredentialses)
        {
            // One instance is reused for every credential; its UserID and UserPassword are
            // overwritten before each insert or update.
            UserLocalPass userLocalPass = new UserLocalPass();

            // Filtering happens before the provider choice, so all three write paths receive the
            // same list.
            List<UsersCredentials> validatedCredentials = GetValidUserCredentials(usersCredentialses);
            // On SQL CE all users are loaded once and matched in memory. Other providers query
            // the user row per credential.
            if (Settings.DataProviderType == DataProviderType.MicrosoftSQLCompactEdition)
            {
                _logger.InfoFormat("UpdateUsersCredentials SQLCE");
                // Loads every user once. This list is the snapshot that ChekAdd matches against
                // and modifies.
                List<User> users = _repositorioAdoUser.RetrieveAll();

                // With a null or empty user table no row can match, so the bulk path with no
                // lookups is used.
                if (users == null || users.Count == 0)
                {
                    _logger.InfoFormat("UpdateUsersCredentials  NotChekAdd SQLCE");
                    NotChekAdd(validatedCredentials);
                }
                else {
                    _logger.InfoFormat("UpdateUsersCredentials  ChekAdd SQLCE");
                    ChekAdd(validatedCredentials, users);
                }               
            }
            else
            {
                _logger.InfoFormat("UpdateUsersCredentials");
                foreach (UsersCredentials credentials in validatedCredentials)
                {
                    // Each credential runs one query. A user deleted earlier in this loop by a
                    // card move reads as null here and is inserted again.
                    User user = _repositorioAdoUser.Retrieve(credentials.UserID);
                    
                    if (user == null)
                    {
                        // New users get AccountID -1 and a Domain that holds only DomainID.
                        User newUser = new User()
                        {
                            LogonName = credentials.LogonName,
                            UserID = credentials.UserID,
                            Domain = new Domain() { DomainID = credentials.DomainID },
                            Pin = credentials.Pin,
                            FullName = credentials.FullName,
                            Email = credentials.Email,
                            AccountID = -1
                        };

                        _repositorioAdoUser.Insert(newUser);
                    }
                    else
                    {
                        // The row is written only if at least one of these five fields differs;
                        // when one does, all five are overwritten from the feed.
                        if (user.LogonName != credentials.LogonName || user.FullName != credentials.FullName
                        || user.Email != credentials.Email || user.Pin != credentials.Pin
                        || user.Domain.DomainID != credentials.DomainID)
                        {

                            user.LogonName = credentials.LogonName;
                            user.FullName = credentials.FullName;
                            user.Email = credentials.Email;
                            user.Domain = new Domain() { DomainID = credentials.DomainID };
                            user.Pin = credentials.Pin;
                            _repositorioAdoUser.Update(user);
                        }
                    }

                    // A null password leaves any stored local password unchanged; a non-null one
                    // is inserted or updated.
                    if (credentials.PassWord != null)
                    {
                        userLocalPass.UserID = credentials.UserID;
                        userLocalPass.UserPassword = credentials.PassWord;

                        if (_repositorioAdoUserLocalPass.Retrieve(credentials.UserID) == null)
                        {
                            _repositorioAdoUserLocalPass.Insert(userLocalPass);
                        }
                        else
                        {
                            _repositorioAdoUserLocalPass.Update(userLocalPass);
                        }
                    }

                    // A null SecurePinCode leaves any stored secure PIN unchanged.
                    if (credentials.SecurePinCode != null)
                    {
                        UserSecurePin userSecurePin = _repositorioAdoUserSecurePin.Retrieve(credentials.UserID);

                        if (userSecurePin == null)
                        {
                            UserSecurePin newUserSecurePin = new UserSecurePin();
                            newUserSecurePin.UserID = credentials.UserID;
                            newUserSecurePin.PinSecure = credentials.SecurePinCode;

                            _repositorioAdoUserSecurePin.Insert(newUserSecurePin);
                        }
                        else
                        {
                            userSecurePin.PinSecure = credentials.SecurePinCode;
                            _repositorioAdoUserSecurePin.Update(userSecurePin);
                        }
                    }

                    // Called before the card loop, so any card records it removes for this user
                    // are re-created from IDCardList instead of being updated.
                    _repositorioAdoUserPhysicalAccess.RemoveSyncByUserId(credentials.UserID);
                    foreach (string cardId in credentials.IDCardList)
                    {
                        if (cardId != "")
                        {
                            UserPhysicalAccess physicalAccess = _repositorioAdoUserPhysicalAccess.RetrieveByData(cardId);
                            if (physicalAccess != null)
                            {
                                // Example: card X stored for user 7 arrives for user 9. The record
                                // is reassigned to user 9 and user 7's row is deleted.
                                if (physicalAccess.UserID != credentials.UserID)
                                {
                                    int oldUserId = physicalAccess.UserID;
                                    physicalAccess.UserID = credentials.UserID;
                                    physicalAccess.UnSyncCard = false;
                                    _repositorioAdoUserPhysicalAccess.Update(physicalAccess);
                                    // The previous owner's whole user row is deleted, not only its
                                    // link to the card.
                                    _repositorioAdoUser.RemoveByUserId(oldUserId);
                                }
                                else
                                {
                                    physicalAccess.UnSyncCard = false;
                                    _repositorioAdoUserPhysicalAccess.Update(physicalAccess);
                                }
                                physicalAccess.UnSyncCard = false;
                                _repositorioAdoUserPhysicalAccess.Update(physicalAccess);

                            }
                            else
                            {
                                // A card unknown to the repository is inserted for this user with
                                // only RawDataCode and UserID set.
                                UserPhysicalAccess physicalAccessNew = new UserPhysicalAccess();
                                physicalAccessNew.RawDataCode = cardId;
                                physicalAccessNew.UserID = credentials.UserID;

                                _repositorioAdoUserPhysicalAccess.Insert(physicalAccessNew);
                            }
                        }
                    }
                }
            }
            _logger.InfoFormat("Final de UpdateUsersCredentials");
        }

        /// <summary>
        /// Drops only entries whose FullName is "[UserRemoved]" in any case and whose LogonName
        /// parses as a Guid; either condition alone keeps the entry. Example: FullName
        /// "[userremoved]" with a GUID logon is dropped, while FullName "[UserRemoved]" with logon
        /// "jdoe" is kept.
        /// </summary>
        private List<UsersCredentials> GetValidUserCredentials(List<UsersCredentials> usersCredentialses)
        {
            List<UsersCredentials> credentialsToInclude = new List<UsersCredentials>();

            foreach (UsersCredentials user in usersCredentialses)
            {
                Guid guid;
                if(!string.Equals(user.FullName, "[UserRemoved]", StringComparison.InvariantCultureIgnoreCase) || ! Guid.TryParse(user.LogonName, out guid))
                {
                    credentialsToInclude.Add(user);
                }
            }

            return credentialsToInclude;
        }

        /// <summary>
        /// Used when the SQL CE user table is empty. Users are bulk-inserted from the credentials,
        /// then passwords, secure PINs and non-empty cards are inserted without checking for
        /// existing rows.
        /// </summary>
        private void NotChekAdd(List<UsersCredentials> usersCredentialses)
        {
            RepositorioAdoUser repositorioAdoUser = new RepositorioAdoUser();
            UserLocalPass userLocalPass = new UserLocalPass();
            RepositorioAdoUserLocalPass repositorioAdoUserLocalPass = new RepositorioAdoUserLocalPass();
            RepositorioAdoUserSecurePin repositorioAdoUserSecurePin = new RepositorioAdoUserSecurePin();
            RepositorioAdoUserPhysicalAccess repositorioAdoUserPhysicalAccess = new RepositorioAdoUserPhysicalAccess();

            // This call is outside the try block, so a bulk-insert failure propagates to
            // ExecuteSync. Failures in the per-credential inserts below are only logged.
            repositorioAdoUser.InsertAll(usersCredentialses);
            try
            {
                _logger.InfoFormat("UpdateUsersCredentials NotChekAdd inicio");
                foreach (UsersCredentials credentials in usersCredentialses)
                {
                    if (credentials.PassWord != null)
                    {
                        userLocalPass.UserID = credentials.UserID;
                        userLocalPass.UserPassword = credentials.PassWord;

                        repositorioAdoUserLocalPass.Insert(userLocalPass);
                    }

                    if (credentials.SecurePinCode != null)
                    {
                        UserSecurePin userSecurePin = new UserSecurePin()
                        {
                            UserID = credentials.UserID,
                            PinSecure = credentials.SecurePinCode
                        };
                        repositorioAdoUserSecurePin.Insert(userSecurePin);
                    }

                    // Deferred query: one UserPhysicalAccess is built for each non-empty card ID
                    // as the foreach enumerates it.
                    var lstAccess = credentials.IDCardList.Where(cardId => cardId != "").Select(cardId => new UserPhysicalAccess {RawDataCode = cardId, UserID = credentials.UserID});
                    foreach (var userAccessPhysic in lstAccess)
                    {
                        repositorioAdoUserPhysicalAccess.Insert(userAccessPhysic);
                    }
                }
                _logger.InfoFormat("UpdateUsersCredentials NotChekAdd Final");
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so ExecuteSync continues and can still
                // record FinishedSuccessfully.
                _logger.InfoFormat("UpdateUsersCredentials NotChekAdd Error: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Matches each credential against the preloaded users snapshot instead of querying per
        /// credential. The caller's list is modified during the loop: matched users are removed
        /// from it, and users deleted by a card move are removed too.
        /// </summary>
        private void ChekAdd(List<UsersCredentials> usersCredentialses, List<User> users)
        {
            RepositorioAdoUser repositorioAdoUser = new RepositorioAdoUser();
            UserLocalPass userLocalPass = new UserLocalPass();
            RepositorioAdoUserLocalPass repositorioAdoUserLocalPass = new RepositorioAdoUserLocalPass();
            RepositorioAdoUserSecurePin repositorioAdoUserSecurePin = new RepositorioAdoUserSecurePin();
            RepositorioAdoUserPhysicalAccess repositorioAdoUserPhysicalAccess = new RepositorioAdoUserPhysicalAccess();
            User user=null;
            try
            {
                _logger.InfoFormat("UpdateUsersCredentials ChekAdd inicio");
                foreach (UsersCredentials credentials in usersCredentialses)
                {
                    user = users.Find(existingUser => existingUser.UserID == credentials.UserID);

                    // Because a matched user leaves the snapshot, a later credential with the same
                    // UserID finds no match and is inserted as a new user.
                    if (user != null)
                        users.Remove(user);

                    if (user == null)
                    {
                        User newUser = new User()
                        {
                            LogonName = credentials.LogonName,
                            UserID = credentials.UserID,
                            Domain = new Domain() { DomainID = credentials.DomainID },
                            Pin = credentials.Pin,
                            FullName = credentials.FullName,
                            Email = credentials.Email,
                            AccountID = -1
                        };

                        repositorioAdoUser.Insert(newUser);
                    }
                    else
                    {
                        // Compared against the snapshot loaded before the loop, not a fresh read
                        // of the row.
                        if (user.LogonName != credentials.LogonName || user.FullName != credentials.FullName
                        || user.Email != credentials.Email || user.Pin != credentials.Pin
                        || user.Domain.DomainID != credentials.DomainID)
                        {
                            user.LogonName = credentials.LogonName;
                            user.FullName = credentials.FullName;
                            user.Email = credentials.Email;
                            user.Domain = new Domain() { DomainID = credentials.DomainID };
                            user.Pin = credentials.Pin;

                            repositorioAdoUser.Update(user);
                        }
                    }

                    // Passwords and secure PINs follow the same upsert rules as the per-credential
                    // path in UpdateUsersCredentials.
                    if (credentials.PassWord != null)
                    {
                        userLocalPass.UserID = credentials.UserID;
                        userLocalPass.UserPassword = credentials.PassWord;

                        if (repositorioAdoUserLocalPass.Retrieve(credentials.UserID) == null)
                        {
                            repositorioAdoUserLocalPass.Insert(userLocalPass);
                        }
                        else
                        {
                            repositorioAdoUserLocalPass.Update(userLocalPass);
                        }
                    }

                    if (credentials.SecurePinCode != null)
                    {
                        UserSecurePin userSecurePin = repositorioAdoUserSecurePin.Retrieve(credentials.UserID);

                        if (userSecurePin == null)
                        {
                            UserSecurePin newUserSecurePin = new UserSecurePin();
                            newUserSecurePin.UserID = credentials.UserID;
                            newUserSecurePin.PinSecure = credentials.SecurePinCode;

                            repositorioAdoUserSecurePin.Insert(newUserSecurePin);
                        }
                        else
                        {
                            userSecurePin.PinSecure = credentials.SecurePinCode;
                            repositorioAdoUserSecurePin.Update(userSecurePin);
                        }
                    }

                    repositorioAdoUserPhysicalAccess.RemoveSyncByUserId(credentials.UserID);
                    foreach (string cardId in credentials.IDCardList)
                    {
                        if (cardId != "")
                        {
                            UserPhysicalAccess physicalAccess = repositorioAdoUserPhysicalAccess.RetrieveByData(cardId);
                            if (physicalAccess != null)
                            {
                                // Moving a card from another user deletes that previous user. That
                                // delete also drops the user from the users snapshot passed in.
                                if (physicalAccess.UserID != credentials.UserID)
                                {
                                    int oldUserId = physicalAccess.UserID;
                                    physicalAccess.UserID = credentials.UserID;
                                    physicalAccess.UnSyncCard = false;
                                    _repositorioAdoUserPhysicalAccess.Update(physicalAccess);
                                    _repositorioAdoUser.RemoveByUserId(oldUserId);
                                    // Keeps the snapshot consistent with the deletion above, so a
                                    // later credential for the old user ID is inserted as new.
                                    users.RemoveAll(existingUser => existingUser.UserID == oldUserId);
                                }
                                else
                                {
                                    physicalAccess.UnSyncCard = false;
                                    _repositorioAdoUserPhysicalAccess.Update(physicalAccess);
                                }
                                physicalAccess.UnSyncCard = false;
                                _repositorioAdoUserPhysicalAccess.Update(physicalAccess);

                            }
                            else
                            {
                                UserPhysicalAccess physicalAccessNew = new UserPhysicalAccess();
                                physicalAccessNew.RawDataCode = cardId;
                                physicalAccessNew.UserID = credentials.UserID;

                                repositorioAdoUserPhysicalAccess.Insert(physicalAccessNew);
                            }
                        }
                    }
                }
                _logger.InfoFormat("UpdateUsersCredentials ChekAdd Final");
            }
            catch (Exception ex)
            {
                // Logged and not rethrown, as in NotChekAdd.
                _logger.InfoFormat("UpdateUsersCredentials ChekAdd Error: {0}", ex.ToString());
            }
        }
    }

}
