/*
 * Fills the [TOTALPAGES] and [LOGONNAME] placeholders in a policy message from a job and a user
 * credential.
 */
using System;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class MessageProcessor
    {
        /// <summary>
        /// Returns "" for a null message. For a job with 3 color and 5 mono pages, "[TOTALPAGES]"
        /// becomes "8"; without a job the placeholder is removed. Without a credential, [LOGONNAME]
        /// stays as written.
        /// </summary>
        public string ProcessMessage(string message, AccessUserCredential objAccessUserCredential, Job objJob = null) 
        {
            if (message == null)
                return "";

            if (objJob != null)
            {
                int totalPages = objJob.colorPages + objJob.monoPages;
                message = message.Replace("[TOTALPAGES]", totalPages.ToString());
            }
            else message = message.Replace("[TOTALPAGES]", "");

            if (objAccessUserCredential != null)
            {
                message = message.Replace("[LOGONNAME]", objAccessUserCredential.logon);
            }
            return message;
        }
    }
}
