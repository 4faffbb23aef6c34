/*
 * Reads user merge links from the 360 portal and flattens them into one MergedUser per
 * main-and-bound pair. Each server item has one main user ID and a list of bound user IDs, and the
 * nested loop emits one pair for every bound ID. An item with main 7 and bound [3, 5] produces (7,
 * 3) and (7, 5), and an item with an empty list produces nothing.
 */
using tormeTro360.Common.Sync.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class MergedUsersApiService : IMergedUsersApiService
    {
        private readonly MergedUsersApi _mergedUsersApi;
        private readonly Logger _logger;

        public MergedUsersApiService(MergedUsersApi mergedUsersApi)
        {
            _mergedUsersApi = mergedUsersApi;
            _logger = Logger.GetLogger(LogType.Sync);
        }

        public List<MergedUser> GetMergedUsers(string identityToken)
        {
            _logger.Debug("Buscando vínculos de usuários no portal 360.");

            var mergedUsers = _mergedUsersApi.GetMergedUsers(identityToken);

            // The logged count is of server items, not of the resulting pairs. The two numbers
            // differ whenever an item binds more or fewer than one user.
            _logger.DebugFormat("Número de vínculos de usuários encontrados no servidor: {0}.", mergedUsers.ChangedItems.Count);

            var resultMergedUsers = new List<MergedUser>();
            foreach (var mergedUser in mergedUsers.ChangedItems)
            {
                foreach (var boundUser in mergedUser.UserIDs)
                {
                    var resultMergedUser = new MergedUser
                    {
                        MainUserPrimaryKeyDC = mergedUser.MainUserID,
                        BoundUserPrimaryKeyDC = boundUser
                    };

                    resultMergedUsers.Add(resultMergedUser);
                }
            }

            _logger.Debug("Parse de usuários vinculados realizado com sucesso.");

            return resultMergedUsers;
        }
    }
}
