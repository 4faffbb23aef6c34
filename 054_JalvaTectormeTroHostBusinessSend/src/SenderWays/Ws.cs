/*
 * Uploads the files of an ObjectToSend to a SOAP FilesTransfer service as DIME attachments. Send
 * creates two service clients: NPA files go through the NPA client and every other file type
 * through the NSL client. For non-NPA uploads to Cloud, or to Hybrid with the enterprise key
 * enabled, Send first checks that the enterprise key exists, retrying on errors. It then loops: it
 * re-reads the pending files, takes a batch sized by requestSize, and calls SendToServer.
 * SendToServer attaches the batch, uploads it, asks the server which files failed and deletes the
 * rest from disk. _sendFilesErrorControl limits how many failures reach the event log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web.Services.Protocols;
using Microsoft.Web.Services2.Attachments;
using Microsoft.Web.Services2.Dime;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.Business.SendFile.SenderWays
{
    [Guid("A15B5302-401E-42A4-BCBF-5CE5F5CCEC0B")]
    public class Ws : SenderWay
    {
        /// <summary>
        /// This counter lives on the instance and is reset only after the key check. Up to six
        /// key-check failures and then up to six upload failures are written to the event log;
        /// later failures go only to the trace.
        /// </summary>
        private int _sendFilesErrorControl;

        public Ws(ObjectToSend objectToSend)
        {
            ObjectToSendInstance = objectToSend;

            // These ServicePointManager settings apply to the whole process, not just this sender.
            // The certificate callback accepts a server only when there are no SSL policy errors,
            // and each new Ws adds another handler.
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 100;
            ServicePointManager.ServerCertificateValidationCallback +=
                (c, e, f, i) => { return i == SslPolicyErrors.None; };
        }

        /// <summary>
        /// Any service failure is rethrown as a plain Exception that carries only the original
        /// message, plus ObjectToSendInstance.Enterprise and FullURL for context.
        /// </summary>
        private bool VerifyEnterpriseKey(string enterpriseKey)
        {
            try
            {
                return NslFilesTransfer.ExistsEnterprise(enterpriseKey);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao verificar existência de empresa. Enterprisekey: " +
                                     ObjectToSendInstance.Enterprise +
                                     " \r\nUrl: " + ObjectToSendInstance.FullURL + "\r\nDescription: " + e.Message);
            }
        }

        /// <summary>
        /// This needs the clients that Send creates, so it must run after them. Each client gets
        /// its own proxy object, but the URL is set only on the client that matches the file type.
        /// </summary>
        private void PrepareWebService()
        {
	        if (SendFileSettings.UseProxy)
	        {
		        NslFilesTransfer.Proxy = GetProxy();
		        NpaFilesTransfer.Proxy = GetProxy();
	        }

            if (ObjectToSendInstance.FileType == FileTypes.NPA)
                NpaFilesTransfer.Url = ObjectToSendInstance.FullURL;
            else
                NslFilesTransfer.Url = ObjectToSendInstance.FullURL;
        }

        public override void Send(bool raiseException, int retries)
        {
            // New clients on every call mean the URL, proxy, credentials and attachments from an
            // earlier call do not carry over.
            NslFilesTransfer = new WsNsl.FilesTransfer();
            NpaFilesTransfer = new WsNpa.FilesTransfer();

	        if (WindowsAuthentication.IsUseWindowsAuthentication)
	        {
		        NpaFilesTransfer.Credentials = WindowsAuthentication.NetworkCredentials;
		        NslFilesTransfer.Credentials = WindowsAuthentication.NetworkCredentials;
	        }
			
            try
            {
                PrepareWebService();
            }
            catch (Exception e)
            {
                throw new Exception("Falha ao construir WS para envio: " + e.Message);
            }

            // The same counter is used for the key check and then reset for the upload loop.
            var retriesCount = 0; //todas as comunicações 360 seguir o enterprisekey

            // NPA uploads and Local servers skip the enterprise check. In Hybrid mode the check
            // runs only when the enterprise key is used for 360.
            if (ObjectToSendInstance.FileType != FileTypes.NPA && Settings.ServerType != ServerSettings.ServerType.Local) //verifica se enviará para o 360
            {
                var isUse360 = true;
                if (Settings.ServerType == ServerSettings.ServerType.Hybrid)
                    isUse360 = HybridTormetro.IsUseEnterpriseKeyFor360;

                if (isUse360)
                {
                    //verifica se a empresa é valida
                    var resultEnterprise = false;
                    // The loop allows retries + 1 attempts, so retries = 2 gives 3 calls. A normal
                    // answer breaks out at once, even a false one. Only exceptions lead to another
                    // attempt.
                    while (retriesCount <= retries)
                    {
                        try
                        {
                            resultEnterprise = VerifyEnterpriseKey(ObjectToSendInstance.EnterpriseKey);
                        }
                        catch (Exception e)
                        {
                            ObjectToSendInstance.TraceHelper.Write("Falha ao verificar existencia da chave da empresa: " +
                                                                    e);
                            if (_sendFilesErrorControl < 6)
                            {
                                TraceHelper.WriteInEventVwr("Falha ao verificar existencia da chave da empresa: " + e.Message, EventLogEntryType.Error);
                                _sendFilesErrorControl++;
                                // The one-minute wait happens only while the event-log counter is
                                // below six. Once it reaches six, later failed attempts follow
                                // each other with no delay.
                                Thread.Sleep(TimeSpan.FromMinutes(1));
                            }

                            retriesCount++;

                            continue;
                        }

                        break;
                    }

                    // This is false either when the server says the key does not exist or when
                    // every attempt threw.
                    if (!resultEnterprise)
                    {
                        if (raiseException)
                            throw new Exception("Chave da empresa não existente no servidor.");
                        else
                            TraceHelper.WriteInEventVwr("Chave da empresa não existente no servidor.", EventLogEntryType.Error);

                        return;
                    }
                }
            }
            
            // Resetting the counter gives upload errors their own six event-log entries.
            _sendFilesErrorControl = 0;
            var requestSize = SendFileSettings.MaxRequestSize;
            retriesCount = 0;
            //envia
            List<string> filesToSend;
            // The file list is read again on every pass. Files deleted after a successful upload
            // drop out, while files the server reported as failed come back. The loop ends when no
            // files remain or requestSize reaches zero.
            while ((filesToSend = ObjectToSendInstance.GetArrayFilesToSend()).Count > 0 && requestSize > 0)
            {
                // This count goes up on every pass, successful or not. With retries = 3, two good
                // batches followed by one failure already reaches the limit.
                retriesCount++;

                var filesEnviar = GetFilesToSend(filesToSend, requestSize);
                try
                {
                    SendToServer(filesEnviar);
                    // A successful upload records the last-contact time for either 360 or MPS,
                    // depending on file type. If saving that time fails, it is only traced and the
                    // upload still counts as done.
                    switch (ObjectToSendInstance.FileType)
                    {
                        case FileTypes.NPL:
                        case FileTypes.QTD:
                        case FileTypes.ALD:
                        case FileTypes.NUI:
                        case FileTypes.NCI:
                            try
                            {
                                Settings.LastCommunication360 = DateTime.Now;
                            }
                            catch (Exception e)
                            {
                                ObjectToSendInstance.TraceHelper.Write("Erro ao salvar data da última comunicação com 360: " +
                                                                        e.Message);
                            }
                            break;

                        case FileTypes.NSL:
                        case FileTypes.NPA:
                        case FileTypes.NPH:
                            try
                            {
                                Settings.LastCommunicationMPS = DateTime.Now;
                            }
                            catch (Exception e)
                            {
                                ObjectToSendInstance.TraceHelper.Write("Erro ao salvar data da última comunicação com MPS: " +
                                                                        e.Message);
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    if (_sendFilesErrorControl < 6)
                    {
                        TraceHelper.WriteInEventVwr("Erro ao fazer upload de arquivos: " + e.Message, EventLogEntryType.Error);
                        _sendFilesErrorControl++;
                    }

                    ObjectToSendInstance.TraceHelper.Write("Erro ao fazer upload de arquivos: " + e.Message);
                    ObjectToSendInstance.TraceHelper.Write("Tentar enviar pacote menor: " + requestSize);

                    // Each failure shrinks the next batch limit by 5. For example, 20 goes to 15,
                    // 10, 5 and then 0, which stops the loop.
                    requestSize -= 5;

                    if (retriesCount >= retries)
                    {
                        // Once the limit is reached, the error is either rethrown or the method
                        // returns quietly, leaving the remaining files on disk.
                        if (raiseException)
                            throw new Exception("Erro ao fazer upload de arquivos: " + e.Message);
                        else
                            return;
                    }
                    // The one-minute wait happens only after a failure that still has retries
                    // left.
                    Thread.Sleep(TimeSpan.FromMinutes(1));
                }
            }

            ObjectToSendInstance.TraceHelper.Write("Finalizado o envio de arquivos para o servidor. req  = " + requestSize);
        }

        private WebProxy GetProxy()
        {
            // The second argument makes requests to local addresses skip the proxy.
            var proxyObj = new WebProxy(SendFileSettings.ProxyServer, true);

			if(SendFileSettings.UseCredentials)
				proxyObj.Credentials = new NetworkCredential(SendFileSettings.ProxyUser, SendFileSettings.ProxyPassword, SendFileSettings.ProxyDomain);

            return proxyObj;
        }

        private void SendToServer(ICollection<FileInfo> fInfos)
        {
            var files = new string[fInfos.Count];
            var contFiles = 0;
            // Attachments are cleared on both clients, so a retry or the next batch does not send
            // the previous batch again.
            NslFilesTransfer.RequestSoapContext.Attachments.Clear();
            NpaFilesTransfer.RequestSoapContext.Attachments.Clear();
            // The name array and the attachment list are filled in the same order, so the i-th
            // name belongs to the i-th attachment.
            foreach (var fi in fInfos)
            {
                //gravar arquivos
                files[contFiles] = fi.Name;
                var at = new DimeAttachment("text/plain", TypeFormat.MediaType, fi.FullName);
                if (ObjectToSendInstance.FileType == FileTypes.NPA)
                    NpaFilesTransfer.RequestSoapContext.Attachments.Add(at);
                else
                    NslFilesTransfer.RequestSoapContext.Attachments.Add(at);

                contFiles++;
            }

            bool returnValue;
            if (ObjectToSendInstance.FileType == FileTypes.NPA)
                returnValue = NpaFilesTransfer.UploadFilesToInput(files, ObjectToSendInstance.EnterpriseKey, ObjectToSendInstance.FileType.GetHashCode());
            else
                returnValue = NslFilesTransfer.UploadFilesToInput(files, ObjectToSendInstance.EnterpriseKey, ObjectToSendInstance.FileType.GetHashCode());

            // A false return becomes an exception. Send catches it, shrinks the batch and retries,
            // and no file is deleted.
            if (!returnValue)
                throw new Exception("Retorno de erro do WS ao salvar todos os arquivos no Banco de Dados Inputs");

            // The confirmation call returns the names the server could not store; an empty array
            // means every file in the batch was accepted.
            var filesErrors = ObjectToSendInstance.FileType == FileTypes.NPA
                ? NpaFilesTransfer.ConfirmUploadedFiles(files, ObjectToSendInstance.EnterpriseKey)
                : NslFilesTransfer.ConfirmUploadedFiles(files, ObjectToSendInstance.EnterpriseKey);

            if (filesErrors.Length == 0)
            {
                // With no errors reported, the whole batch is deleted and nothing is traced for
                // each file.
                foreach (var file in fInfos)
                    File.Delete(file.FullName);
            }
            else
            {
                // Server error entries are matched against the file names that were sent, ignoring
                // case, and any file that matches stays on disk for a later pass.
                var deletarArquivosSucesso = fInfos.Select(file => new {@file, foundFile = filesErrors.Any(fileNameError => String.Equals(file.Name, fileNameError, StringComparison.CurrentCultureIgnoreCase))}).Where(c => !c.foundFile).Select(c => c.file);

                foreach (var file in deletarArquivosSucesso)
                {
                    File.Delete(file.FullName);
                    ObjectToSendInstance.TraceHelper.Write("Arquivo enviado com sucesso " + file.FullName);
                }
            }
        }
    }
}
