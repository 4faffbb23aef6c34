/*
 * An internal result envelope for a compact session, carrying user info, release storage quota and
 * flags for policies, quota kinds, billing, empty accounts and prepaid cards. The constructor
 * presets only name, version and result. userInfo and releaseStorageQuota stay null and every flag
 * stays false until set.
 */
using JalvaTec.tormeTro.Host.Cache.Policies.Business.HostV3;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults
{
    class AccessCompactSession
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public UserInfo userInfo { get; set; }
        public ReleaseStorageQuota releaseStorageQuota { get; set; } //faz parte do objeto CompactSession
        public Boolean hasMfdPolicies { get; set; }
        public Boolean hasPrintPolicies { get; set; }
        public Boolean corporateQuotaEnabled { get; set; }
        public Boolean privateQuotaEnabled { get; set; }
        public Boolean billingAccountEnabled { get; set; }
        public Boolean billingPrivateEnabled { get; set; }
        public Boolean allowedEmptyAccount { get; set; }
        public Boolean allowAddPrepaidCard { get; set; }
        public Boolean isCorporativePrepaidCard { get; set; }

        public AccessCompactSession()
        {
            objectName = "Access_CompactSession";
            version = "1.0.0";
            result = "success";
        }
    }
}
