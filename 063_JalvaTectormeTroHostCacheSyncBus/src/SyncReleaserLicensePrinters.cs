/*
 * Pushes locally stored releaser-license printer counts to the DataCenter and deletes each record
 * the DataCenter accepts, so records that were not accepted stay queued for the next run. The
 * constructor reads the trace switch, creates the DataCenter client and the ADO repository, and
 * resolves the enterprise key once from the server type. SendReleaserLicensePrinters then reads
 * every stored record and sends each one with that key and the host ID. It removes each record the
 * DataCenter accepts by its ID. Every step is logged through WriteTrace, which appends timestamped
 * lines to an hourly file only when tracing is enabled.
 */
#region using
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
//Core
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.Licenses;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;
#endregion
namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public class SyncReleaserLicensePrinters : ISyncReleaserLicensePrinters
    {
         #region Atributes

        /// <summary>
        /// Copied from the settings once at construction, so changing the setting later does not
        /// affect an existing instance.
        /// </summary>
        private bool _activeTrace;
        private SyncReleaserLicenses _dcReleaserService;
        /// <summary>
        /// Resolved once by GetEnterpriseKey in the constructor and reused for every record sent.
        /// </summary>
        private string _enterpriseKey;
        private RepositorioAdoReleaserPrinters _repository;

        #endregion

        #region Constructor

        public SyncReleaserLicensePrinters()
        {
            _activeTrace = Cache.Business.Settings.ReleaserValidationTraceActive;
            _dcReleaserService = new SyncReleaserLicenses();
            _repository = new RepositorioAdoReleaserPrinters();
            _enterpriseKey = GetEnterpriseKey();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Cloud servers use the cloud key, and Hybrid servers use the 360 key only when
        /// IsUseEnterpriseKeyFor360 is set. Every other case, including Hybrid without that flag,
        /// returns an empty string, which is still passed to the DataCenter call.
        /// </summary>
        private string GetEnterpriseKey()
        {
            switch (Settings.ServerType)
            {
                case Host.Business.ServerSettings.ServerType.Cloud:
                    return CloudTormetro.EnterpriseKeyCloud;
                case Host.Business.ServerSettings.ServerType.Hybrid:
                    if (HybridTormetro.IsUseEnterpriseKeyFor360)
                        return HybridTormetro.EnterpriseKey360;
                    else
                        return string.Empty;
                default:
                    return string.Empty;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Method of Manager Console Sync Service, that send information of Releaser Server, that use License 
        /// for M360 that not use the DataCenter Credential an Enterprise Key.
        /// </summary>
        public void SendReleaserLicensePrinters()
        {
            WriteTrace("Início da rotina de envio de dados para o DataCenter.");

            // The repository read and the host-ID lookup sit outside any try, so a failure in them
            // propagates to the caller and ends the run. Failures inside the loop only skip the
            // record being processed.
            List<ReleaserLicensePrinters> licenses = _repository.RetrieveAll();

            // Only whether the key is empty is traced, never its value.
            WriteTrace("Host EnterpriseKey: " + (string.IsNullOrEmpty(_enterpriseKey) ? "<vazio>" : "<definido>"));
            int hostId = new SyncHostId().GetHostId();
            WriteTrace("Host ID: " + hostId.ToString());
            WriteTrace("ReleaserServer count: " + licenses.Count.ToString());

            foreach (ReleaserLicensePrinters license in licenses)
            {
                try
                {
                    WriteTrace(string.Format("Chamada com os dados:\tStrongName:{0} HostName:{1} PrintersCount:{2} LastDateSynced:{3}", license.StrongName, license.HostName, license.PrintersCount, license.LastDateSynced.ToString("yyyy/MM/dd")));
                    
                    // The date is sent as text in yyyy/MM/dd form; in a .NET custom format the '/'
                    // is replaced by the current culture's date separator. A true result is the
                    // only path that deletes the record. A false result or an exception leaves it
                    // in the database, so it is retried on the next run.
                    if (_dcReleaserService.SendReleaserPrintersData(_enterpriseKey, hostId, license.StrongName, license.HostName, license.PrintersCount, license.LastDateSynced.ToString("yyyy/MM/dd")))
                    {
                        WriteTrace("Chamada realizada com sucesso. Remover dados do DB.");
                        _repository.Delete(license.ReleaserLicensePrintersID);
                        WriteTrace("Dados removidos com sucesso.");
                    }
                    else
                    {
                        WriteTrace("Houve falha no processamento de dados no DC. Registro será enviado novamente na próxima rotina.");
                    }

                }
                catch (Exception ex)
                {
                    WriteTrace("Falha no envio de dados para o DataCenter: " + ex.Message);
                }
            }

            WriteTrace("Fim da rotina de envio de dados para o DataCenter.");
        }

        /// <summary>
        /// Any I/O error while tracing is swallowed and the message is dropped, so tracing never
        /// interrupts the send loop. The directory is created on demand, and the writer opens in
        /// append mode, so each call adds one line to the current hour's file.
        /// </summary>
        private void WriteTrace(string msg)
        {
            try
            {
                if (_activeTrace)
                {
                    string tracePath = Settings.WorkFolder + @"\Traces\ReleaserValidation\";
                    string fileName = GenerateFileName("SendReleaserLicensePrinters");
                    string message = PrepareteMessage(msg);

                    if (!Directory.Exists(tracePath))
                        Directory.CreateDirectory(tracePath);

                    StreamWriter sw = new StreamWriter(tracePath + "\\" + fileName, true);
                    sw.WriteLine(message);
                    sw.Close();
                }
            }
            catch
            {
                return;
            }
        }

        private string PrepareteMessage(string msg)
        {
            StringBuilder parameters = new StringBuilder();
            // The result has the shape '<dd/MM/yyyy HH:mm:ss> :: Host ID: 7' for the message 'Host
            // ID: 7'.
            parameters.Append(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss :: ")).Append(msg);
            return parameters.ToString();
        }

        private string GenerateFileName(string methodName)
        {
            StringBuilder sb = new StringBuilder();
            // The name holds the date and hour, so all traces in one hour share a file and a new
            // file starts each hour. 'yyy' prints the year with at least three digits, so
            // four-digit years appear in full. With currentThread fixed at 0, names take the shape
            // '<yyyy-MM-dd HH>-0-SendReleaserLicensePrinters.txt'.
            sb.Append(DateTime.Now.ToString("yyy-MM-dd HH") + "-");
            int currentThread = 0;
            sb.AppendFormat("{0}-", currentThread);
            sb.Append(methodName).Append(".txt");

            return sb.ToString();
        }
        #endregion
    }
}
