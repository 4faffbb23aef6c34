/*
 * A domain-list result envelope; the constructor presets its name, version and result text, and
 * starts with an empty domainList for callers to fill.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults
{
    public class AccessDomains
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public List<String> domainList { get; set; }

        public AccessDomains()
        {
            objectName = "Access_DomainListResult";
            version = "1.0.0";
            result = "sucess";
            domainList = new List<string>();
        }
    }
}
