/*
 * Data holder behind IMergedUser that pairs one MainUserID with a sequence of UserIDs, with no
 * logic of its own.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.UsersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models
{
    public class MergedUsersModel : IMergedUser
    {
        public int MainUserID { get; set; }
        public IEnumerable<int> UserIDs { get; set; }
    }
}
