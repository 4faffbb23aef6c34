/*
 * Collects users' physical-access cards flagged as not yet synced, turns the valid ones into
 * permanent credentials, and hands them to the file sender for delivery to the DataCenter.
 * SyncUserPhysicalAccess drives the whole flow, getting card records and users through
 * repositories from the legacy IoC container. It deletes cards whose code fails the card-format
 * regex and builds a credential list from the rest. It then resolves the enterprise key from the
 * server type. Only when at least one credential exists does it write the credentials file under
 * WorkFolder\Sync\Credentials and trigger a send.
 */
#region using
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using JalvaTec.tormeTro.Host.Business.ServerSettings;

using JalvaTec.tormeTro.Common.Metadata.CredentialsImporter;
using JalvaTec.tormeTro.Common.Metadata.General;

using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;

using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Formatting;
#endregion
namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    #region Class SyncUsersPhysicalAccess
    /// <summary>
    /// Business to Sync the information of User Physical Access
    /// </summary>
    public class SyncUsersPhysicalAccess : ISyncUsersPhysicalAccess
    {
        #region Public Methods
        /// <summary>
        /// Method of Sync Service, that Sync the Users Physical Access
        /// </summary>
        public void SyncUserPhysicalAccess()
        {
            GlobalizationSettings.InitializeCulture();
            Logger.Debug("SyncUserPhysicalAccess Incio");

            var userRepository = CacheRepositoryIoC.GetInstance().Get<IRepositorioUser>();
            var userPhysicalAccessRepository = CacheRepositoryIoC.GetInstance().Get<IRepositorioUserPhysicalAccess>();

            var credentialsFile = userPhysicalAccessRepository.RetrieveAll();

            List<Credential> credentialList = new List<Credential>();
            // A null or empty result skips everything, including file-name generation and folder
            // creation. A non-empty result with no valid unsynced cards still does both, but
            // writes and sends nothing.
            if (credentialsFile != null && credentialsFile.Count > 0)
            {
                foreach (var userPhysicalAccess in credentialsFile)
                {
                    // Records whose UnSyncCard flag is false are skipped without validation or
                    // removal.
                    if (userPhysicalAccess.UnSyncCard)
                    {
                        //Verificar se o cartão Possui formato válido.
                        if (ValidatePhysicalAccess(userPhysicalAccess.RawDataCode))
                        {
                            var user = userRepository.Retrieve(userPhysicalAccess.UserID);
                            string userLogin = string.Format("{0}\\{1}", user.Domain.Name, user.LogonName);

                            Credential credential = new Credential
                            {
                                UserLogin = userLogin,
                                PhysicalAccess = userPhysicalAccess.RawDataCode,
                                PhysicalAccessType = PhysicalAccessType.Permanent,
                                UserEmail = user.Email,
                                UserFullName = user.FullName
                            };

                            credentialList.Add(credential);
                        }
                        else
                        {
                            // A card code that fails RegExPatterns.ValidCard is deleted by card
                            // number, so it is dropped rather than retried on a later run.
                            userPhysicalAccessRepository.RemoveByCardNumber(userPhysicalAccess.RawDataCode);
                        }

                    }
                }

                //Gerar aqui o arquivo e enviar para o DC.
                string fileName = new FileLogInfo().Generate("013.013.013.013", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged);
                CreateFolder();


                var enterpriseKey = "";
                // Cloud uses the cloud key, and Hybrid uses the 360 key only when
                // IsUseEnterpriseKeyFor360 is set. Local, or any unlisted server type, keeps the
                // empty string set above.
                switch (Host.Business.Settings.ServerType)
                {
                    case Host.Business.ServerSettings.ServerType.Cloud:
                        enterpriseKey = CloudTormetro.EnterpriseKeyCloud;
                        break;
                    case Host.Business.ServerSettings.ServerType.Hybrid:
                        enterpriseKey = HybridTormetro.IsUseEnterpriseKeyFor360 ? HybridTormetro.EnterpriseKey360 : string.Empty;
                        break;
                    case Host.Business.ServerSettings.ServerType.Local:
                        enterpriseKey = String.Empty;
                        break;
                }


                LogsManager logsManager = new LogsManager()
                {
                    IsSyncPhysicalAccess = true,
                    EnterpriseKey = enterpriseKey,
                    Filename = fileName,
                    Folder = @Host.Business.Settings.WorkFolder + @"\Sync\Credentials",
                    CredentialList = credentialList                    
                };

                // The file is written only when at least one credential was built, and the send
                // for the Credential file type is triggered right after writing it.
                if (credentialList.Count > 0)
                {
                    logsManager.WriteFile();
                    SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(FileTypes.Credential, true)).Send(true, 1);
                }
            }

            Logger.Debug("SyncUserPhysicalAccess Final");
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// A failure to create the folder is reported to the Windows event log and not thrown, so
        /// the run continues past it.
        /// </summary>
        private void CreateFolder()
        {
            string folder = Host.Business.Settings.WorkFolder + @"\Sync\Credentials";

            try
            {
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host Sync", ResourceHelper.GetString("SyncUserPhysicalCreateFolderError") + ": " + ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// A new Regex is built from RegExPatterns.ValidCard on each call. Regex.IsMatch throws
        /// ArgumentNullException for a null code, which would end the run.
        /// </summary>
        private bool ValidatePhysicalAccess(string cardNumber)
        {
            return new Regex(RegExPatterns.ValidCard).IsMatch(cardNumber);
        }
        #endregion
    }
    #endregion
}
