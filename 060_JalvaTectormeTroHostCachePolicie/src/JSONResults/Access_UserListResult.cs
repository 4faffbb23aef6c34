/*
 * Fills a user-list result envelope by mapping users into RootUser records. GetUsers appends every
 * cached user's logon, domain name, email and full name. GetAdUsers appends directory users with
 * full DN and scan directory as well, but skips logons already present in userList. RootUser
 * starts every field as an empty string, so unset values serialize as "" rather than null.
 */
using JalvaTec.tormeTro.Host.Cache.ActiveDirectoryManager.ActiveDirectory;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults
{
    public class AccessUsers
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public List<RootUser> userList { get; set; }
        /// <summary>
        /// A public field rather than a property; it is only set to empty here, and per-user DNs
        /// live on RootUser.
        /// </summary>
        public string fullDN;

        public AccessUsers()
        {
            objectName = "Access_UserListResult";
            version = "1.0.0";
            result = "sucess";
            fullDN = String.Empty;
            userList = new List<RootUser>();
        }

        internal void GetUsers(List<Cache.Business.User> userslist)
        {
            // Each cached user needs a non-null Domain, because its Name is read during mapping.
            foreach (RootUser newUser in
                    from user in userslist
                    select new RootUser()
                    {
                        logon = user.LogonName,
                        domain = user.Domain.Name,
                        email = user.Email,
                        fullName = user.FullName
                    })
            {
                userList.Add(newUser);
            }
        }

        internal void GetAdUsers(List<ActiveDirectoryManager.ActiveDirectory.UserProperties> userslist)
        {
            foreach (RootUser newUser in
                    from user in userslist
                    select new RootUser()
                    {
                        logon = user.login,
                        domain = user.domainName,
                        email = user.mail,
                        fullName = user.name,
                        fullDN = user.fullDN,
                        ScanDirectory = user.ScanDirectory
                    } into rootUser
                    select new { rootUser, fullnames = from user1 in userList select user1.logon } into a
                    where !a.fullnames.Contains(a.rootUser.logon)
                    select a.rootUser)
            {
                userList.Add(newUser);
            }
        }
    }

    public class RootUser
    {
        public string logon { get; set; }
        public string domain { get; set; }
        public string email { get; set; }
        public string fullName { get; set; }
        public string fullDN { get; set; }
        public string ScanDirectory { get; set; }

        public RootUser()
        {
            logon = "";
            domain = "";
            email = "";
            fullName = "";
            fullDN = "";
            ScanDirectory = "";
        }
    }
}
