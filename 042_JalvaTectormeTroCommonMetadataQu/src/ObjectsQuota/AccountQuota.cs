using System;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2;

namespace JalvaTec.tormeTro.Common.Metadata.QuotasData2.ObjectsQuota
{
    /// <summary>
    /// Quota of an account, written as an Accounts entry with Code and AccountName.
    /// </summary>
    public class AccountQuota : ObjectQuota
    {
        private string _code;
        private string _name;

        public String Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public AccountQuota()
        {
            // Both start null, like UserQuota.Logon, so set them before serializing.
            _code = null;
            _name = null;
        }
    }
}
