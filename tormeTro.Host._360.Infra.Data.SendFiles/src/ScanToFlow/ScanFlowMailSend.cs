/*
 * Sends scan-flow results by SMTP, either the scanned files as attachments or an error text as the
 * body. Both public methods build the message the same way through CreateMessage and then pass it
 * to Send. Send opens a new SmtpClient from the host's mail server settings for that single
 * message. Disposing the message after sending also releases its attachments.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Domain.MailModule;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;

namespace tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow
{
    /// <summary>
    /// Sends through the host's mail server settings: from the origin address to the flow's
    /// destination, with the copy addresses (separated by ',' or ';') in copy.
    /// </summary>
    public class ScanFlowMailSend : IScanFlowMailSend
    {
        public void SendByMail(string flowName, List<System.IO.FileInfo> fileInfos, MailServerSettings mailServerSettings, String destinationMail)
        {
            // An empty file list still sends a mail, with only the flow name as the subject.
            using (var message = CreateMessage(flowName, mailServerSettings, destinationMail))
            {
                foreach (var fileInfo in fileInfos)
                    message.Attachments.Add(new Attachment(fileInfo.FullName));
                Send(message, mailServerSettings);
            }
        }

        public void SendErrorNotificationMail(string flowName, string errorMessage, MailServerSettings mailServerSettings, String destinationMail)
        {
            using (var message = CreateMessage(flowName, mailServerSettings, destinationMail))
            {
                message.Body = errorMessage;
                Send(message, mailServerSettings);
            }
        }

        private static MailMessage CreateMessage(string flowName, MailServerSettings mailServerSettings, string destinationMail)
        {
            // An empty body, not none: Mono's SmtpClient cannot send attachments with a null body.
            var message = new MailMessage(mailServerSettings.OriginMail, destinationMail) { Subject = flowName, Body = string.Empty };
            foreach (var copyTo in (mailServerSettings.CopyToMails ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                message.CC.Add(copyTo.Trim());
            return message;
        }

        private static void Send(MailMessage message, MailServerSettings mailServerSettings)
        {
            // A client is created per message and disposed after it.
            using (var client = new SmtpClient(mailServerSettings.ServerAddress, Convert.ToInt32(mailServerSettings.ServerPort)))
            {
                client.EnableSsl = mailServerSettings.UseSSL;
                // Credentials are set only when a user is configured, so without one the mail goes
                // out unauthenticated.
                if (!string.IsNullOrWhiteSpace(mailServerSettings.AuthenticationUser))
                    client.Credentials = new NetworkCredential(mailServerSettings.AuthenticationUser, mailServerSettings.GetUncryptedPassword());
                client.Send(message);
            }
        }
    }
}
