/*
 * Mails scanned files for a named flow to one address using the given mail server settings, or
 * mails an error message for that flow instead.
 */
using JalvaTec.tormeTro.Host.Domain.MailModule;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowMailSend
    {
        void SendByMail(string flowName, List<System.IO.FileInfo> fileInfos, MailServerSettings mailServerSettings, String destinationMail);
        void SendErrorNotificationMail(string flowName, string errorMessage, MailServerSettings mailServerSettings, String destinationMail);
    }
}
