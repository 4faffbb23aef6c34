/*
 * Plain data models pairing one main user with a list of alias users, where each user is
 * identified by a domain name and a logon.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Business.AliasModels
{
    /// <summary>
    /// Descreve um usuario principal com seus aliases.
    /// </summary>
    public class UserAliasModel
    {
        public UserModel MainUser { get; set; }

        public List<UserModel> UserAliases { get; set; }

        public UserAliasModel()
        {
            // The alias list starts empty rather than null, so callers can add to it directly.
            UserAliases = new List<UserModel>();
        }
    }
    public class UserModel
    {
        public string DomainName { get; set; }

        public string Logon { get; set; }
    }
}
