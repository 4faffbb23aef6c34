/*
 * Sends an HTML e-mail over SMTP using the server and login details given to the constructor. Each
 * SendEmail call builds a fresh MailMessage and SmtpClient, sends, and then disposes both, so one
 * instance can send several messages in turn.
 */
using JalvaTec.Core.Globalization;
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.tormeTro.Host.Business
{
    public class HostSendEmail
    {
        // Fields
        private string _emailFrom;
        private MailMessage _message;
        private string _pass;
        private string _serverAddress;
        private string _serverPort;
        private SmtpClient _smtpMail;
        private string _user;
        private bool _useSSL;

        public HostSendEmail(string emailFrom, string serverAddress, string serverPort, string userCredentials, string passCredentials, bool useSSL)
        {
            GlobalizationSettings.InitializeCulture();
            // ServicePointManager is process-wide, so this replaces the certificate check for
            // every connection in the process; a certificate passes only when there are no SSL
            // policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (s, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            this._emailFrom = emailFrom;
            this._serverAddress = serverAddress;
            this._serverPort = serverPort;
            this._user = userCredentials;
            this._pass = passCredentials;
            this._useSSL = useSSL;
        }

        private void CreateSmtpClient()
        {
            // The port text goes through Convert.ToInt32, so non-numeric text throws
            // FormatException here, at send time rather than at construction.
            this._smtpMail = new SmtpClient(this._serverAddress, Convert.ToInt32(this._serverPort));
            this._smtpMail.EnableSsl = this._useSSL;
            // An empty or null user name means the default credentials are used and the password
            // is ignored.
            if (String.IsNullOrEmpty(this._user))
            {

                this._smtpMail.UseDefaultCredentials = true;
            }
            else
            {
                // A name such as dom\name is split into domain dom and user name name. If a part
                // is empty, the domain stays empty or the user name stays the whole original text.
                // Parts after a second backslash are ignored.
                if (this._user.Contains(@"\"))
                {
                    string serverAddress = string.Empty, userName = this._user;
                    string[] treatFolders = this._user.Split('\\');

                    if (!String.IsNullOrEmpty(treatFolders[0]))
                    {
                        serverAddress = treatFolders[0];
                    }

                    if (!String.IsNullOrEmpty(treatFolders[1]))
                    {
                        userName = treatFolders[1];
                    }

                    this._smtpMail.Credentials = new NetworkCredential(userName, this._pass, serverAddress);
                }
                else
                {
                    this._smtpMail.Credentials = new NetworkCredential(this._user, this._pass);
                }
            }
        }

        public void SendEmail(string emailTo, string copyToEmail, string subject, string messageText, string imageBackgroundPath)
        {
            this._message = new MailMessage();

            this._message.From = new MailAddress(this._emailFrom);

            // MailAddressCollection.Add accepts several addresses separated by commas.
            this._message.To.Add(emailTo);

            if (!string.IsNullOrEmpty(copyToEmail))
                this._message.CC.Add(copyToEmail);

            this._message.Subject = subject;
            this._message.IsBodyHtml = true;
            this._message.Priority = MailPriority.High;

            string htmlMessage = string.Empty;

            // The body refers to the attached image by file name only; when the path is empty or
            // the file does not exist, no attachment is added.
            if (!String.IsNullOrEmpty(imageBackgroundPath) && File.Exists(imageBackgroundPath))
            {
                htmlMessage = "<body background='" + new FileInfo(imageBackgroundPath).Name + "' style='margin-left:26.5pt;margin-top:28.5pt'><font face='verdana' size='2'>";
                this._message.Attachments.Add(new Attachment(imageBackgroundPath));
            }

            // Line breaks written as CRLF become <BR>; other line endings are left as they are.
            this._message.Body = htmlMessage + messageText.Replace("\r\n", "<BR>");
            this._message.Body += "<BR><BR>";
            this._message.Body += "<font face='verdana' color='black' size='1'>" + ResourceHelper.GetString("AutomaticMessageEmail") + "</font>";
            this._message.Body += "</body></html>";
            this.CreateSmtpClient();

            this._smtpMail.Send(this._message);
            // Both objects are released after sending, so the next call starts from new ones.
            this.Dispose();
        }

        private void Dispose()
        {
            if (this._message != null)
            {
                this._message.Dispose();
            }
            this._message = null;
            if (this._smtpMail != null)
            {
                this._smtpMail.Dispose();
            }
            this._smtpMail = null;
        }
    }
}
