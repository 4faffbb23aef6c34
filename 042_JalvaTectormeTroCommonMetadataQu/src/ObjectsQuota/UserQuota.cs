/*
 * A quota for one user, identified by a logon string in domain\name form that the getters split at
 * its first backslash.
 */
using System;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2;

namespace JalvaTec.tormeTro.Common.Metadata.QuotasData2.ObjectsQuota
{
    public class UserQuota : ObjectQuota
    {
        private string _logon;

        /// <summary>
        /// For "dom\clerk" Domain gives "dom" and LoginName "clerk"; a logon with no backslash
        /// makes this Substring throw, while LoginName returns the whole logon.
        /// </summary>
        public String Domain { get { return _logon.Substring(0, _logon.IndexOf(@"\", StringComparison.OrdinalIgnoreCase)); } }
        public String LoginName { get { return _logon.Substring(_logon.IndexOf(@"\", StringComparison.OrdinalIgnoreCase) + 1); } }
        public String Logon { 
            get { return _logon; }
            set { _logon = value; }
        }

        public UserQuota()
        {
            _logon = null;
        }
    }
}
