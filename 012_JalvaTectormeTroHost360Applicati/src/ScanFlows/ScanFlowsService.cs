/*
 * Reads scan flows and their settings through the 360 unit of work and reads host parameters
 * through the host unit of work. GetScanFlows for a user joins the flows applicable to all with
 * the flows linked to the user directly or through the user's groups. The server's
 * ScanToFlowEnabled setting turns that per-user lookup off. Other methods filter flows by
 * integration destination type, list API group names, or load scan-flow settings. If the stored
 * settings are blank or have no shared folder, defaults built from the work folder are used. Every
 * method creates its own unit of work for its call.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Application.ScanFlows
{
    public class ScanFlowsService : IScanFlowsService
    {
        private readonly Infra.Framework.Logger.Logger _logger;

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;

        private readonly IServerSettingsService _serverSettingsService;


        public ScanFlowsService(
            IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
            IHostUnitOfWorkFactory hostUnitOfWorkFactory,
            IServerSettingsService serverSettingsService
            )
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _hostUnitOfWorkFactory = hostUnitOfWorkFactory;
            _serverSettingsService = serverSettingsService;
            _logger = Infra.Framework.Logger.Logger.GetLogger();
        }

        /// <summary>
        /// Returns an empty list for a null or empty input. Otherwise it returns a GroupBy on
        /// ScanFlowGroupName, which is deferred, so it reflects the list as it is when the result
        /// is enumerated.
        /// </summary>
        public IEnumerable<IGrouping<string, ScanFlow>> GroupScanFlowsByGroupName(List<ScanFlow> scanFlows)
        {

            IEnumerable<IGrouping<string, ScanFlow>> groupingScanFlows = new List<IGrouping<string, ScanFlow>>();


            if (scanFlows != null && scanFlows.Any())
            {
                groupingScanFlows = scanFlows.GroupBy(s => s.ScanFlowGroupName);
            }

            return groupingScanFlows;

        }

        /// <summary>
        /// The result lists the flows applicable to all first, then the flows the user reaches as a
        /// member. When the feature is disabled, an empty list is returned before any database
        /// access.
        /// </summary>
        public List<ScanFlow> GetScanFlows(string domainName, string logonName)
        {
            _logger.Info("Iniciando busca de ScanFlows para o usuário " + logonName + " do domínio " + domainName + ".");

            if (!_serverSettingsService.RetrieveServerSettings().ScanToFlowEnabled)
            {
                return new List<ScanFlow>();
            }

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                var scanFlows = new List<ScanFlow>();

                _logger.Info("Buscando ScanFlows aplicaveis para todos");
                var applicableToAllScanFlows = unitOfWork.ScanFlows.RetrieveApplicableToAll();
                _logger.Info($"Número de ScanFlows aplicaveis para todos encontrados: {applicableToAllScanFlows.Count}");

                scanFlows.AddRange(applicableToAllScanFlows);

                _logger.Info("Buscando usuário no banco de dados");
                var user = unitOfWork.Users.RetrieveByLogonNameAndDomain(logonName, domainName);
                
                // A user not found in the database still receives the flows applicable to all.
                if (user !=null)
                {
                    _logger.Info("Buscando grupos em que o usuário é membro no banco de dados");
                    var userGroups = unitOfWork.UserGroups.RetrieveManyByUserID(user.UserID).ToList();
                    _logger.Info($"Número de grupos encontrados: {userGroups.Count}");

                    _logger.Debug("Buscando lista de IDs de ScanFlows do usuário");
                    var scanFlowMembers = unitOfWork.ScanFlowMembers.RetrieveManyByUserID(user.UserID).ToList();
                    _logger.Debug($"Número de IDs de ScanFlows encontrados: {scanFlowMembers.Count}");

                    // The group-based lookup runs only when the user belongs to at least one
                    // group, so it is never called with an empty ID list.
                    if (userGroups.Any())
                    {
                        _logger.Debug("Buscando lista de IDs de ScanFlows de grupos de usuário em que o usuário é membro");
                        var scanFlowMembersInUserGroup = unitOfWork.ScanFlowMembers.RetrieveManyByUserGroupIDs(userGroups.Select(ug => ug.UserGroupID).ToList());
                        _logger.Debug($"Número de IDs ScanFlows encontrados: {scanFlowMembersInUserGroup.Count()}");

                        scanFlowMembers.AddRange(scanFlowMembersInUserGroup);
                    }
                    
                    // Membership can repeat a flow; for example, direct membership of flow 5 plus
                    // a group linked to flows 5 and 7 gives 5, 5, 7, which Distinct reduces to 5,
                    // 7 before the retrieve.
                    var memberScanFlowIds = scanFlowMembers.Select(sm => sm.ScanFlowID).Distinct().ToList();

                    _logger.Info("Buscando ScanFlows do usuário");

                    scanFlows.AddRange(unitOfWork.ScanFlows.RetrieveManyByIDs(memberScanFlowIds));
                }
                else
                {
                    _logger.Info("Usuário " + domainName + "\\" + logonName + " não localizado");
                }
                
                _logger.Info($"Enviando {scanFlows.Count} ScanFlows para o usuário {domainName}\\{logonName}");

                return scanFlows;
            }
        }

        public List<ScanFlow> GetScanFlows(IntegrationDestinationType destinationType)
        {
            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                return unitOfWork.ScanFlows.RetrieveAllByIntegrationDestinationType(destinationType);
            }
        }

        /// <summary>
        /// The value is stored as a JSON parameter. Defaults replace it when the value is blank,
        /// when it deserializes to null, or when SharedFolder is blank. In that last case the other
        /// stored fields, such as the authentication user, are dropped too.
        /// </summary>
        public ScanFlowSettings GetScanFlowSettings()
        {
            _logger.Info("Buscando configurações do ScanFlow no banco de dados");
            var scanFlowSettingsParameter = _hostUnitOfWorkFactory.Create().Parameters.Retrieve(ParameterType.ScanFlowSettings);
            ScanFlowSettings scanFlowSettings = null;
            if (!string.IsNullOrWhiteSpace(scanFlowSettingsParameter.ParameterValue))
            {
                scanFlowSettings = JsonHelper.Deserialize<ScanFlowSettings>(scanFlowSettingsParameter.ParameterValue);
            }
            
            if (scanFlowSettings == null || string.IsNullOrWhiteSpace(scanFlowSettings.SharedFolder))
            {
                scanFlowSettings = ScanFlowSettings.CreateDefaultSettings(Settings.ScanToFlowWorkFolder);
            }

            _logger.Debug("Configurações do ScanFlow carregadas. Pasta compartilhada: " + scanFlowSettings.SharedFolder);
            return scanFlowSettings;
        }

        public List<string> GetApiScanFlowGroups()
        {
            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                // Returns each group name used by API-destination flows once; a null group name
                // also counts as one entry.
                return unitOfWork.ScanFlows.RetrieveAllByIntegrationDestinationType(IntegrationDestinationType.Api).Select(x=>x.ScanFlowGroupName).Distinct().ToList();
            }
        }

        public List<ScanFlow> GetScanFlows()
        {
            // ToList reads all flows at once, so the caller gets a complete list.
            return _host360UnitOfWorkFactory.Create().ScanFlows.RetrieveAll().ToList();
        }

        public ScanFlowSharePointSettings GetScanFlowSharePointSettings(int scanFlowSharePointSettingsId)
        {
            return _host360UnitOfWorkFactory.Create().ScanFlowSharePointSettings.Retrieve(scanFlowSharePointSettingsId);
        }
    }
}
