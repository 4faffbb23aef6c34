using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults
{
    /// <summary>
    /// Group list reply, shaped like the domain list reply (result spelled "sucess" as there).
    /// </summary>
    public class AccessGroups
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public List<String> groupList { get; set; }

        public AccessGroups()
        {
            objectName = "Access_GroupListResult";
            version = "1.0.0";
            result = "sucess";
            groupList = new List<string>();
        }
    }
}
