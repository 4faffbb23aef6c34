/*
 * A JSON result envelope for an account list; the constructor presets the name, version and
 * "success" result, and starts an empty data list.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults
{
    public class AccessAccounts
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public Int32 newUpdateID { get; set; }
        public List<Cache.Business.Account> data { get; set; }

        public AccessAccounts()
        {
            objectName = "Access_Accounts";
            version = "1.0.0";
            result = "success";
            data = new List<Cache.Business.Account>();
        }
    }
}
