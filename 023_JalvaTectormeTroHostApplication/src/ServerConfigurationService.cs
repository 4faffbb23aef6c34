using JalvaTec.tormeTro.Host.Application.Interfaces;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule;
using System;

namespace JalvaTec.tormeTro.Host.Application
{
    /// <summary>
    /// Reads the server mode and its mode-specific parameters from the HOST parameter table.
    /// </summary>
    public class ServerConfigurationService : IServerConfigurationService
    {
        #region Constantes

        //Endereço utilizado para comunicação MPS com a NPL
        private const string URI_DATACENTER_NPL_SERVER_EU = "npl-eu.example";
        /// <summary>
        /// Host names matched exactly against the NplServerAddress parameter to pick a datacenter
        /// region.
        /// </summary>
        private const string URI_DATACENTER_NPL_SERVER_US = "npl-us.example";
        private const string URI_DATACENTER_NPL_SERVER_BR2 = "npl-br2.example";
        private const string URI_DATACENTER_NPL_SERVER_GLOBAL = "npl.example";

        #endregion Constantes

        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;

        public ServerConfigurationService(IHostUnitOfWorkFactory hostUnitOfWorkFactory)
        {
            _hostUnitOfWorkFactory = hostUnitOfWorkFactory;
        }

        /// <summary>
        /// Obtém as configurações de servidor da instalação HOST de acordo com o tipo configurado na base de dados
        /// do HOST
        /// </summary>
        public ServerSettings GetServerSettings()
        {
            using (IHostUnitOfWork hostUnitOfWork = _hostUnitOfWorkFactory.Create())
            {
                Parameter parameter = hostUnitOfWork.Parameters.Retrieve(ParameterType.HostServerType);
                // Enum.Parse is case-sensitive here and throws if the stored value is null, empty
                // or not a ServerType name. A numeric string parses even when it matches no named
                // member, which then reaches the default branch.
                var serverType = (ServerType)Enum.Parse(typeof(ServerType), parameter.ParameterValue);

                switch (serverType)
                {
                    case ServerType.Local:
                        // Convert.ToBoolean throws on any text other than "True" or "False",
                        // ignoring case. A null value gives false.
                        var useClustering = Convert.ToBoolean(hostUnitOfWork.Parameters.Retrieve(ParameterType.LocalUseClustering).ParameterValue);
                        var localAddress = hostUnitOfWork.Parameters.Retrieve(ParameterType.LocalAddress).ParameterValue;
                        return ServerSettings.GetLocalInstance(useClustering, localAddress);

                    case ServerType.Cloud:
                        string address140Cloud = hostUnitOfWork.Parameters
                            .Retrieve(ParameterType.CloudAddress).ParameterValue;
                        bool useSSLCloud = Convert.ToBoolean(hostUnitOfWork
                            .Parameters.Retrieve(ParameterType.CloudUseSSL).ParameterValue);
                        bool isClouPremiseEnabled = Convert.ToBoolean(hostUnitOfWork
                            .Parameters.Retrieve(ParameterType.IsCloudPremisePrintingEnabled).ParameterValue);
                        string tokenAuthCloud = hostUnitOfWork.Parameters
                            .Retrieve(ParameterType.TokenAuthCloud).ParameterValue;
                        string nplServeAddresRegionCloud = hostUnitOfWork.Parameters
                           .Retrieve(ParameterType.NplServerAddress).ParameterValue;
                        
                        DatacenterRegion regionCloud = GetJalvaTecDatacenterRegion(nplServeAddresRegionCloud);

                        return ServerSettings.GetCloudInstance(address140Cloud, useSSLCloud, isClouPremiseEnabled, regionCloud, tokenAuthCloud);

                    case ServerType.Hybrid:
                        string address140Hybrid = hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridAddress).ParameterValue;
                        bool useNPLHybrid = Convert.ToBoolean(hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridUseNPL).ParameterValue);
                        // The on-premise address is read only when NPL is enabled. Otherwise it is
                        // passed as an empty string, never null.
                        string address90 = useNPLHybrid ? hostUnitOfWork.Parameters.Retrieve(ParameterType.OnPremiseNPLAddress).ParameterValue : string.Empty;
                        bool connectedToInternet = Convert.ToBoolean(hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridConnectedToInternet).ParameterValue);
                        bool useSSLNPL = Convert.ToBoolean(hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridNPLUseSSL).ParameterValue);
                        bool isHybridCluodPremiseEnable = Convert.ToBoolean(hostUnitOfWork.Parameters.Retrieve(ParameterType.IsHybridCloudPremisePrintingEnabled).ParameterValue);
                        string wsAuthTokenNPL = hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridWSAuthToken).ParameterValue;
                        string identityAuthTokenNPL = hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridIdentityAuthToken).ParameterValue;
                        string nplServeAddresHybrid = hostUnitOfWork.Parameters
                           .Retrieve(ParameterType.NplServerAddress).ParameterValue;
                        DatacenterRegion regionHybrid = GetJalvaTecDatacenterRegion(nplServeAddresHybrid);

                        return ServerSettings.GetHybridInstance(address140Hybrid, address90, useSSLNPL, connectedToInternet,
                            isHybridCluodPremiseEnable, regionHybrid, wsAuthTokenNPL, identityAuthTokenNPL);

                    // Reached only when the parsed value is none of Local, Cloud or Hybrid.
                    default:
                        throw new InvalidServerTypeException($"Unexpected server type value provided: {serverType.ToString()}");
                }
            }
        }

        public ServerType GetServerType()
        {
            using (IHostUnitOfWork hostUnitOfWork = _hostUnitOfWorkFactory.Create())
            {
                Parameter parameter = hostUnitOfWork.Parameters.Retrieve(ParameterType.HostServerType);
                var serverType = (ServerType)Enum.Parse(typeof(ServerType), parameter.ParameterValue);
                return serverType;
            }
        }

        /// <summary>
        /// Identifica a partir do endereço do servidor NPL, a região que a instância NPL pertence.
        /// </summary>
        /// <param name="nplServerAddress">Endereço do servidor NPL configurado no parâmetro</param>
        /// <remarks>
        /// Caso seja informado um endereço inexistente, é retornado as configurações globais.
        /// </remarks>
        /// <returns>Região do Datacenter. Em caso de URL inválido retorna a instância Global</returns>
        private DatacenterRegion GetJalvaTecDatacenterRegion(string nplServerAddress)
        {
            // The comparison is exact and case-sensitive. "NPL-EU.example" or a trailing slash
            // falls through to Global.
            switch (nplServerAddress)
            {
                // The global host breaks out of the switch and shares the Global result with
                // unknown addresses.
                case URI_DATACENTER_NPL_SERVER_GLOBAL:
                    break;

                case URI_DATACENTER_NPL_SERVER_EU:
                    return DatacenterRegion.Europe;

                case URI_DATACENTER_NPL_SERVER_US:
                    return DatacenterRegion.NorthAmerica;

                case URI_DATACENTER_NPL_SERVER_BR2:
                    return DatacenterRegion.SouthAmerica;
            }            

            return DatacenterRegion.Global;
        }
    }
}
