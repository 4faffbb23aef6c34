/*
 * Registers this host with the MPS data center through IValidationDataCenterService: it obtains,
 * validates and removes a host key, checks the cloud MPS version and reports host details.
 * Identity data is gathered afresh on each call from EnvironmentUtils, Environment, MiscUtils and
 * Settings, with the enterprise key picked by Settings.ServerType and network addresses filtered
 * by GetServerIpAddresses. GetHostKey is the only method here that writes Settings.MPSHostKey,
 * while UpdateHostInfo and RemoveHostKey send whatever that setting holds, so a key must be stored
 * there first. Every public method rethrows failures as MPSValidationException with the original
 * exception kept as inner exception.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;

namespace JalvaTec.tormeTro.Host.MPS.Application.Sync
{
    public class ValidationSyncService : IValidationSyncService
    {
        /// <summary>
        /// Created once in the constructor with the tag "MPSValidationSyncService" and shared by
        /// every method for progress and failure messages.
        /// </summary>
        private readonly TraceHelper _trace;
        private readonly IValidationDataCenterService _validationDataCenterService;

        public ValidationSyncService(IValidationDataCenterService validationDataCenterService)
        {
            _validationDataCenterService = validationDataCenterService;
            _trace = new TraceHelper("MPSValidationSyncService");
        }

        /// <summary>
        /// Returns the stored key when present; otherwise asks the data center for a new one using
        /// machine identity and enterprise key, and stores it so later calls skip the request.
        /// </summary>
        public string GetHostKey()
        {
            _trace.Write("Início do processo de busca do HostKey.");
            try
            {
                var hostKey = Settings.MPSHostKey;
                // A blank or whitespace-only stored key counts as missing and triggers a new
                // request.
                if (string.IsNullOrWhiteSpace(hostKey))
                {
                    _trace.Write("Buscando EnterpriseKey no banco de dados");
                    var enterpriseKey = GetEnterpriseKey();

                    _trace.Write("Buscando StrongName da máquina");
                    var strongName = EnvironmentUtils.GetStrongName();

                    _trace.Write("Buscando nome da máquina");
                    var machineName = Environment.MachineName;

                    _trace.Write("Buscando IPAddress da máquina");
                    var ipAddress = JalvaTec.tormeTro.Host.Business.MiscUtils.LocalIPAddress();

                    _trace.Write("Buscando endereços de rede da máquina");
                    var serverIpAddresses = GetServerIpAddresses();

                    _trace.Write($"Chamando MPS para buscar chave. StrongName: {strongName}\tMachineName: {machineName}\tEnterpriseKey: {enterpriseKey}");
                    hostKey = _validationDataCenterService.GetHostKey(strongName, machineName, enterpriseKey, serverIpAddresses);

                    _trace.Write("Salvando nova chave");
                    // Persisting here is what lets the next call, UpdateHostInfo and RemoveHostKey
                    // reuse the key.
                    Settings.MPSHostKey = hostKey;
                }
                _trace.Write($"HostKey: {hostKey}");
                _trace.Write("Fim do processo de busca do HostKey.");
                return hostKey;
            }
            catch (Exception e)
            {
                // The full exception text, including stack trace, goes into the trace, the event
                // log and the new exception message.
                var msg = $"Falha ao buscar HostKey. Descrição: {e}";
                _trace.Write(msg);
                TraceHelper.WriteInEventVwr(msg, EventLogEntryType.Error);
                throw new MPSValidationException(msg, e);
            }
        }

        /// <summary>
        /// Passes both keys straight to the data center and returns its verdict; a failure is
        /// wrapped with only the inner exception's Message and is not written to the trace or event
        /// log.
        /// </summary>
        public bool ValidateHostKey(string hostKey, string enterpriseKey)
        {
            _trace.Write("Início do processo de validação do HostKey");
            try
            {
                _trace.Write($"Chamando MPS para validação do HostKey: {hostKey}\tEmpresa: {enterpriseKey}");
                var isValid = _validationDataCenterService.ValidateHostKey(hostKey, enterpriseKey);
                _trace.Write("Fim do processo de validação do HostKey");
                return isValid;
            }
            catch (Exception e)
            {
                throw new MPSValidationException("Falha na validação do HostKey: " + e.Message, e);
            }
        }

        /// <summary>
        /// Sends the stored host key as is, without calling GetHostKey, together with enterprise
        /// key, strong name, machine name, operating system, installed version and filtered network
        /// addresses.
        /// </summary>
        public void UpdateHostInfo()
        {
            _trace.Write("Início do processo de atualização de informações do Host no servidor");
            try
            {
                _trace.Write("Buscando HostKey");
                var hostKey = Settings.MPSHostKey;

                _trace.Write("Buscando EnterpriseKey no banco de dados");
                var enterpriseKey = GetEnterpriseKey();

                _trace.Write("Buscando StrongName da máquina");
                var strongName = EnvironmentUtils.GetStrongName();

                _trace.Write("Buscando nome da máquina");
                var machinewName = Environment.MachineName;

                _trace.Write("Buscando sistema operacional da máquina");
                var operationaSystemName = MiscUtils.GetOperatingSystem();

                _trace.Write("Buscando versão do tormeTro Host instalada");
                var version = Settings.Version;

                _trace.Write("Buscando endereços de rede da máquina");
                var serverIpAddresses = GetServerIpAddresses();

                _trace.Write($"Enviando informações para o MPS. StrongName: {strongName}\tMachineName: {machinewName}\tEnterpriseKey: {enterpriseKey}\tHostKey: {hostKey}\tOperatingSystem: {operationaSystemName}\tHostVersion: {version}");
                _validationDataCenterService.UpdateHostInfo(hostKey, enterpriseKey, strongName, machinewName, operationaSystemName, version, serverIpAddresses);

                _trace.Write("Fim do processo de atualização de informações do Host no servidor");
            }
            catch (Exception e)
            {
                var msg = $"Falha ao atualizar Host Info: {e}";
                _trace.Write(msg);
                TraceHelper.WriteInEventVwr(msg, EventLogEntryType.Error);
                throw new MPSValidationException(msg, e);
            }
        }

        /// <summary>
        /// Returns the data center's answer unchanged; the result is traced as "True" or "False"
        /// before returning.
        /// </summary>
        public bool ValidateHostCloudMpsVersion()
        {
            _trace.Write("Início do processo de validação da versão do MPS");
            try
            {
                _trace.Write("Efetuando chamada de validação da versão do MPS");
                var isValid = _validationDataCenterService.ValidateHostCloudMpsVersion();
                _trace.Write("Resultado da chamada: " + isValid.ToString());

                _trace.Write("Fim do processo de validação da versão do MPS");
                return isValid;
            }
            catch (Exception e)
            {
                // The thrown exception carries only the short Message, while the trace and event
                // log get the full exception text.
                var msg = $"Falha ao verificar versão do MPS: " + e.Message;
                var trace = $"Falha ao verificar versão do MPS: {e}";
                _trace.Write(trace);
                TraceHelper.WriteInEventVwr(trace, EventLogEntryType.Error);
                throw new MPSValidationException(msg, e);
            }
        }

        /// <summary>
        /// Asks the data center to remove the stored key for this machine and enterprise and
        /// returns its result; Settings.MPSHostKey is left unchanged, and no start or end progress
        /// is traced.
        /// </summary>
        public bool RemoveHostKey()
        {
            try
            {
                var hostKey = Settings.MPSHostKey;
                string strongName = EnvironmentUtils.GetStrongName();
                var enterpriseKey = GetEnterpriseKey();
                return _validationDataCenterService.RemoveHostKey(hostKey, strongName, enterpriseKey);
            }
            catch (Exception e)
            {
                var msg = $"Falha ao remover a HostKey{e}";
                _trace.Write(msg);
                TraceHelper.WriteInEventVwr(msg, EventLogEntryType.Error);
                throw new MPSValidationException(msg, e);
            }
        }

        #region Private Methods

        /// <summary>
        /// Pairs each address with its mask by index from the parallel arrays
        /// MiscUtils.GetServerAddress fills through ref, keeping only addresses that pass
        /// EnvironmentUtils.IPIsValid.
        /// </summary>
        private List<PrintHostServerIpAddress> GetServerIpAddresses()
        {
            string[] serverIpAddresses = null;
            string[] serverMasks = null;
            string[] networks = null;

            _trace.Write("Buscando IpAddress e Masks da máquina");
            MiscUtils.GetServerAddress(ref serverIpAddresses, ref serverMasks, ref networks);

            var serverIpAddressCollection = new List<PrintHostServerIpAddress>();

            // The loop assumes GetServerAddress set serverIpAddresses and a serverMasks array at
            // least as long; e.g. with three addresses where the second fails IPIsValid, the list
            // holds entries 0 and 2, each with the mask at its own index.
            for (var index = 0; index < serverIpAddresses.Length; index++)
            {
                if (EnvironmentUtils.IPIsValid(serverIpAddresses[index]))
                {
                    var ipAddress = new PrintHostServerIpAddress
                    {
                        IpAddress = serverIpAddresses[index],
                        IpAddressMask = serverMasks[index]
                    };
                    _trace.Write($"Adicionando informações de rede para  enviar ao MPS. IpAddress: {ipAddress.IpAddress}\tIpAddressMask: {ipAddress.IpAddressMask}");
                    serverIpAddressCollection.Add(ipAddress);
                }
            }
            return serverIpAddressCollection;
        }

        /// <summary>
        /// Cloud servers use EnterpriseKeyCloud and hybrid servers use EnterpriseKeyMPS; the value
        /// is read from ServerSettings on every call.
        /// </summary>
        private string GetEnterpriseKey()
        {
            switch (Settings.ServerType)
            {
                case Business.ServerSettings.ServerType.Cloud:
                    return Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                case Business.ServerSettings.ServerType.Hybrid:
                    return Business.ServerSettings.HybridTormetro.EnterpriseKeyMPS;
                default:
                    // Any other server type yields string.Empty, which callers then send to the
                    // data center as the enterprise key.
                    return string.Empty;
            }
        }
        #endregion
    }
}
