/*
 * Turns the ServerType parameter and the parameters tied to that type into a ServerSettings
 * object. GetServerSettings parses the type, then reads only the parameters for the Local, Cloud
 * or Hybrid branch within one unit of work. It passes them to the matching ServerSettings factory
 * method. The Cloud and Hybrid branches also map the configured NPL server host name to a
 * datacenter region through a private lookup. GetServerType parses the same parameter in a
 * separate unit of work.
 */
using JalvaTec.tormeTro.Host.Application.Interfaces;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule;
using System;

namespace JalvaTec.tormeTro.Host.Application
{
    public class ServerConfigurationService : IServerConfigurationService
    {
        #region Constantes

        //Endereço utilizado para comunicação MPS com a NPL
        private const string URI_DATACENTER_NPL_SERVER_EU = "npl-eu.example";
        /// <summary>
        /// Host names matched exactly against the UriDatacenterJalvaTecNplServer parameter to pick a datacenter
        /// region.
        /// </summary>
        private const string URI_DATACENTER_NPL_SERVER_US = "npl-us.example";
        private const string URI_DATACENTER_NPL_SERVER_BR2 = "npl-br2.example";
        private const string URI_DATACENTER_NPL_SERVER_GLOBAL = "npl.example";

        #endregion Constantes

        /// <summary>
        /// Each public method creates and disposes its own unit of work from this factory; none is
        /// kept between calls.
        /// </summary>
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
                Parameter parameter = hostUnitOfWork.Parameters.Retrieve(ParameterType.ServerType);
                // Enum.Parse is case-sensitive here and throws ArgumentException for a name it
                // does not know. A numeric text such as "99" still parses, giving a value with no
                // named member that reaches the default case.
                var serverType = (ServerType)Enum.Parse(typeof(ServerType), parameter.ParameterValue);

                switch (serverType)
                {
                    case ServerType.Local:
                        // Convert.ToBoolean accepts "True" or "false" in any casing and throws
                        // FormatException on other text, so a malformed flag aborts the whole
                        // read.
                        var useHttps = Convert.ToBoolean(hostUnitOfWork.Parameters.Retrieve(ParameterType.LocalUseHTTPS).ParameterValue);
                        var localAddress = hostUnitOfWork.Parameters.Retrieve(ParameterType.LocalServerAddress).ParameterValue;
                        return ServerSettings.GetLocalInstance(useHttps, localAddress);

                    case ServerType.Cloud:
                        string serverAddressCloud = hostUnitOfWork.Parameters
                            .Retrieve(ParameterType.CloudOtherAddress).ParameterValue;
                        bool useSSLCloud = Convert.ToBoolean(hostUnitOfWork
                            .Parameters.Retrieve(ParameterType.CloudUseHTTPS).ParameterValue);
                        bool isClouPremiseEnabled = Convert.ToBoolean(hostUnitOfWork
                            .Parameters.Retrieve(ParameterType.CloudIsDatacenterJalvaTec).ParameterValue);
                        string enterpriseKeyCloud = hostUnitOfWork.Parameters
                            .Retrieve(ParameterType.CloudEnterpriseKey).ParameterValue;
                        string nplServeAddresRegionCloud = hostUnitOfWork.Parameters
                           .Retrieve(ParameterType.UriDatacenterJalvaTecNplServer).ParameterValue;
                        
                        // Cloud and Hybrid read the same UriDatacenterJalvaTecNplServer parameter,
                        // so both resolve the region in the same way.
                        DatacenterRegion regionCloud = GetJalvaTecDatacenterRegion(nplServeAddresRegionCloud);

                        return ServerSettings.GetCloudInstance(enterpriseKeyCloud, useSSLCloud, isClouPremiseEnabled, regionCloud, serverAddressCloud);

                    case ServerType.Hybrid:
                        // The Hybrid branch reads eight parameters, or nine when the flag below
                        // says the 360 enterprise key is in use.
                        string enterpriseKeyMPS = hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridEnterpriseKeyMPS).ParameterValue;
                        bool useNPLHybrid = Convert.ToBoolean(hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridUseEnterpriseKeyFor360).ParameterValue);
                        // The 360 enterprise key is read only when it is used for 360. Otherwise it is
                        // passed as an empty string, never null.
                        string enterpriseKey360 = useNPLHybrid ? hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridEnterpriseKey360).ParameterValue : string.Empty;
                        bool useHttpsMPS = Convert.ToBoolean(hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridUseHTTPSMPS).ParameterValue);
                        bool useSSLNPL = Convert.ToBoolean(hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridUseHTTPS360).ParameterValue);
                        bool isHybridCluodPremiseEnable = Convert.ToBoolean(hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridIsDatacenterJalvaTecMPS).ParameterValue);
                        string serverAddressMPS = hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridOtherAddressMPS).ParameterValue;
                        string serverAddress360 = hostUnitOfWork.Parameters.Retrieve(ParameterType.HybridOtherAddress360).ParameterValue;
                        string nplServeAddresHybrid = hostUnitOfWork.Parameters
                           .Retrieve(ParameterType.UriDatacenterJalvaTecNplServer).ParameterValue;
                        DatacenterRegion regionHybrid = GetJalvaTecDatacenterRegion(nplServeAddresHybrid);

                        return ServerSettings.GetHybridInstance(enterpriseKeyMPS, enterpriseKey360, useSSLNPL, useHttpsMPS,
                            isHybridCluodPremiseEnable, regionHybrid, serverAddressMPS, serverAddress360);

                    default:
                        // Reached by any parsed value other than Local, Cloud and Hybrid, such as
                        // a numeric text with no named member. The unit of work is still disposed
                        // as the exception leaves the using block.
                        throw new InvalidServerTypeException($"Unexpected server type value provided: {serverType.ToString()}");
                }
            }
        }

        /// <summary>
        /// Reads the same ServerType parameter as GetServerSettings, with the same parsing rules,
        /// in its own unit of work.
        /// </summary>
        public ServerType GetServerType()
        {
            using (IHostUnitOfWork hostUnitOfWork = _hostUnitOfWorkFactory.Create())
            {
                Parameter parameter = hostUnitOfWork.Parameters.Retrieve(ParameterType.ServerType);
                return (ServerType)Enum.Parse(typeof(ServerType), parameter.ParameterValue);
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
            // A C# string switch compares ordinally and case-sensitively, and a null address
            // matches no case. The global host breaks out instead of returning, so it shares the
            // fallback below with every unmatched value.
            switch (nplServerAddress)
            {
                case URI_DATACENTER_NPL_SERVER_GLOBAL:
                    break;

                case URI_DATACENTER_NPL_SERVER_EU:
                    return DatacenterRegion.EU;

                case URI_DATACENTER_NPL_SERVER_US:
                    return DatacenterRegion.US;

                case URI_DATACENTER_NPL_SERVER_BR2:
                    return DatacenterRegion.BR2;
            }            

            // Example: "npl-us.example" returns US, while "NPL-US.example", "npl-us.example/" or
            // an empty value falls through to GLOBAL.
            return DatacenterRegion.GLOBAL;
        }
    }
}
