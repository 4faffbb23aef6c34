using System;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2;

namespace JalvaTec.tormeTro.Common.Metadata.QuotasData2.ObjectsQuota
{
    /// <summary>
    /// Quota of a user group, written as a UsersGroup entry with Domain and UserGroupName.
    /// </summary>
    public class UserGroupQuota : ObjectQuota
    {
        private string _domain;
        private string _name;

        public String Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public UserGroupQuota()
        {
            // Both start null, like UserQuota.Logon, so set them before serializing.
            _domain = null;
            _name = null;
        }
    }
}
