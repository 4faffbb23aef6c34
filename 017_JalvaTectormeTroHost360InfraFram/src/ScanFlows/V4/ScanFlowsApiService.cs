/*
 * Fetches scan flows, scan flow members, FTP settings and SharePoint settings from the 360 API
 * through ScanFlowsApi, and converts each V4 transport model into the host's domain types. Each
 * public method calls one API endpoint, walks the returned ChangedItems and passes every item to a
 * private converter. Only the member query splits removed entries into a separate list of IDs.
 * GetScanFlow builds a ScanFlow from nested helpers: they translate enums, pick FTP and SharePoint
 * connection keys, and build steps and XML tags that point back to the new ScanFlow. Unmapped enum
 * values and malformed members or steps throw, and no method here catches them, so one bad item
 * fails the whole call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;
using ColorMode = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ColorMode;
using DestinationType = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.DestinationType;
using Orientation = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.Orientation;
using ScanFlowFtpEncryptionMode = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode;
using ScanMode = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanMode;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.ScanFlows.V4
{
    /// <summary>
    /// Implements IScanFlowsApiServiceV4. Its only state is the API client and the logger, so each
    /// call works only on the data that call fetched.
    /// </summary>
    public class ScanFlowsApiService : IScanFlowsApiServiceV4
    {
        /// <summary>
        /// Client used for every remote call. It is supplied through the constructor and never
        /// replaced.
        /// </summary>
        private readonly ScanFlowsApi _scanFlowsApi;
        private readonly Logger _logger;

        public ScanFlowsApiService(ScanFlowsApi scanFlowsApi)
        {
            _scanFlowsApi = scanFlowsApi;
            // The logger is taken from the Api log category rather than passed in, so every debug
            // line below goes to that category.
            _logger = Logger.GetLogger(LogType.Api);
        }

        /// <summary>
        /// Converts every entry in ChangedItems and filters none out. The result holds one settings
        /// object per returned item, in the order returned, and an empty ChangedItems gives an
        /// empty list.
        /// </summary>
        public IEnumerable<ScanFlowFtpSettings> GetScanFlowFtpSettings(string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de ScanFlowFtpSettings no portal 360.");
            var scanFlowFtpSettingsChanges = _scanFlowsApi.GetScanFlowFtpSettings(identityToken);
            var ftpSettings = new List<ScanFlowFtpSettings>();
            foreach (var model in scanFlowFtpSettingsChanges.ChangedItems)
            {
                var settings = GetScanFlowFtpSettings(model);
                ftpSettings.Add(settings);
            }

            return ftpSettings;
        }

        /// <summary>
        /// This is the only incremental query: lastSyncDate and syncPageSize go straight to the
        /// API. The report keeps deleted member IDs apart from updated members.
        /// </summary>
        public ServerChangesReport<ScanFlowMember, int> GetScanFlowMembers(DateTime lastSyncDate, int syncPageSize, string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de membros de ScanFlows no portal 360.");
            var membersChanges = _scanFlowsApi.GetScanFlowMembers(lastSyncDate, syncPageSize, identityToken);
            _logger.DebugFormat("Quantidade de membros de ScanFlows encontrados no servidor: {0}.", membersChanges.ChangedItems.Count);
            // ReportDate is the server's SyncDateTime converted with ToUniversalTime. A UTC-kind
            // value is unchanged, while a Local or Unspecified one is shifted by this machine's
            // offset.
            var parsedReport = new ServerChangesReport<ScanFlowMember, Int32>
            {
                ReportDate = membersChanges.SyncDateTime.ToUniversalTime(),
            };
            foreach (var model in membersChanges.ChangedItems)
            {
                // Removed members contribute only their ID and are never converted. So a removed
                // entry with both UserID and UserGroupID at 0 does not throw, while a non-removed
                // one does, inside GetScanFlowMember.
                if (model.Removed)
                {
                    _logger.Info(string.Format("Adicionado scanFlowMemberId: {0} na lista de itens removidos.", model.ID));
                    parsedReport.RemovedItems.Add(model.ID);
                }
                else
                {
                    var member = GetScanFlowMember(model);
                    parsedReport.ChangedItems.Add(member);
                }
            }

            return parsedReport;
        }

        /// <summary>
        /// Returns a concrete List, unlike the two settings queries. Each ScanFlowModel is
        /// converted by GetScanFlow, and an exception from any one conversion stops the whole list.
        /// </summary>
        public List<ScanFlow> GetScanFlows(string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de ScanFlows no portal 360.");
            var scanFlowsChanges = _scanFlowsApi.GetScanFlows(identityToken);
            _logger.DebugFormat("Quantidade de ScanFlows encontrados no servidor: {0}.", scanFlowsChanges.ChangedItems.Count);
            var scanFlows = new List<ScanFlow>();
            foreach (var scanFlowModelToParse in scanFlowsChanges.ChangedItems)
            {
                var scanFlow = GetScanFlow(scanFlowModelToParse);
                scanFlows.Add(scanFlow);
            }

            return scanFlows;
        }

        /// <summary>
        /// Same shape as the FTP settings query: every changed item becomes a
        /// ScanFlowSharePointSettings and nothing is filtered.
        /// </summary>
        public IEnumerable<ScanFlowSharePointSettings> GetScanFlowSharePointSettings(string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de ScanFlowSharePointSettings no portal 360.");
            var scanFlowFtpSettingsChanges = _scanFlowsApi.GetScanFlowSharePointSettings(identityToken);
            var sharePointSettings = new List<ScanFlowSharePointSettings>();
            foreach (var model in scanFlowFtpSettingsChanges.ChangedItems)
            {
                var settings = GetScanFlowSharePointSettings(model);
                sharePointSettings.Add(settings);
            }

            return sharePointSettings;
        }

        /// <summary>
        /// Copies the model field by field, with ID going to PrimaryKeyDC and User to Login.
        /// IsOnline is always set to true, and the password goes into the domain object unchanged.
        /// </summary>
        private ScanFlowSharePointSettings GetScanFlowSharePointSettings(ScanFlowSharePointSettingsModel scanFlowSharePointSettingModel)
        {
            _logger.Debug(string.Format("{0}: {1}", nameof(scanFlowSharePointSettingModel.ID), scanFlowSharePointSettingModel.ID));
            _logger.Debug("ServerUrl: " + scanFlowSharePointSettingModel.ServerUrl);
            _logger.Debug("User: " + scanFlowSharePointSettingModel.User);
            // For a non-empty password only asterisks are logged; for an empty or null one,
            // nothing follows the label.
            _logger.Debug("Password: " + (string.IsNullOrEmpty(scanFlowSharePointSettingModel.Password) ? string.Empty : "******"));

            return new ScanFlowSharePointSettings()
            {
                PrimaryKeyDC = scanFlowSharePointSettingModel.ID,
                ServerUrl = scanFlowSharePointSettingModel.ServerUrl,
                Login = scanFlowSharePointSettingModel.User,
                Password = scanFlowSharePointSettingModel.Password,
                IsOnline = true
            };
        }

        /// <summary>
        /// Converts one FTP settings model. The encryption mode goes through
        /// GetScanFlowFtpEncryptionMode, which throws for an unknown value, so one bad mode makes
        /// the public FTP query fail.
        /// </summary>
        private ScanFlowFtpSettings GetScanFlowFtpSettings(ScanFlowFtpSettingsModel scanFlowFtpSettingModel)
        {
            _logger.Debug(string.Format("{0}: {1}", nameof(scanFlowFtpSettingModel.ID), scanFlowFtpSettingModel.ID));
            _logger.Debug("Address: " + scanFlowFtpSettingModel.Address);
            _logger.Debug("Domain: " + scanFlowFtpSettingModel.Domain);
            _logger.Debug("User: " + scanFlowFtpSettingModel.User);
            // Masked the same way as the SharePoint password.
            _logger.Debug("Password: " + (string.IsNullOrEmpty(scanFlowFtpSettingModel.Password) ? string.Empty : "******"));
            _logger.Debug(string.Format("{0}: {1}", nameof(scanFlowFtpSettingModel.Port), scanFlowFtpSettingModel.Port));
            _logger.Debug(string.Format("{0}: {1}", nameof(scanFlowFtpSettingModel.UseAnonymousUser), scanFlowFtpSettingModel.UseAnonymousUser));
            _logger.Debug(string.Format("{0}: {1}", nameof(scanFlowFtpSettingModel.EncryptionMode), scanFlowFtpSettingModel.EncryptionMode));

            return new ScanFlowFtpSettings()
            {
                PrimaryKeyDC = scanFlowFtpSettingModel.ID,
                Address = scanFlowFtpSettingModel.Address,
                Domain = scanFlowFtpSettingModel.Domain,
                User = scanFlowFtpSettingModel.User,
                Password = scanFlowFtpSettingModel.Password,
                UseAnonymousUser = scanFlowFtpSettingModel.UseAnonymousUser,
                Port = scanFlowFtpSettingModel.Port,
                EncryptionMode = GetScanFlowFtpEncryptionMode(scanFlowFtpSettingModel.EncryptionMode)
            };
        }

        /// <summary>
        /// ExplicitAutomatic becomes Auto, and Explicit, Implicit and None keep their names. Any
        /// other value, such as an integer cast outside the enum, reaches the default branch and
        /// throws ArgumentException.
        /// </summary>
        private ScanFlowFtpEncryptionMode GetScanFlowFtpEncryptionMode(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ScanFlowFtpEncryptionMode scanFlowFtpEncryptionMode)
        {
            switch (scanFlowFtpEncryptionMode)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ScanFlowFtpEncryptionMode.ExplicitAutomatic:
                    return ScanFlowFtpEncryptionMode.Auto;

                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ScanFlowFtpEncryptionMode.Explicit:
                    return ScanFlowFtpEncryptionMode.Explicit;

                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ScanFlowFtpEncryptionMode.Implicit:
                    return ScanFlowFtpEncryptionMode.Implicit;

                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ScanFlowFtpEncryptionMode.None:
                    return ScanFlowFtpEncryptionMode.None;

                default:
                    throw new ArgumentException($"Unknown {nameof(ScanFlowFtpEncryptionMode)}");
            }
        }

        /// <summary>
        /// A member is either a user or a user group, and the model marks which by a non-zero ID.
        /// The User or UserGroup created here carries only its key.
        /// </summary>
        private ScanFlowMember GetScanFlowMember(ScanFlowMemberModel scanFlowMemberModel)
        {
            _logger.Debug($"Efetuando parse de membro.");
            _logger.Debug($"ID: {scanFlowMemberModel.ID}.");
            _logger.Debug($"ScanFlowId: {scanFlowMemberModel.ScanFlowID}.");
            _logger.Debug($"UserId: {scanFlowMemberModel.UserID}.");
            _logger.Debug($"UserGroupId: {scanFlowMemberModel.UserGroupID}.");
            _logger.Debug($"Removed: {scanFlowMemberModel.Removed}.");

            ScanFlowMember parsedMember = null;
            // UserID is tested first. A model with both IDs non-zero, e.g. UserID 5 and
            // UserGroupID 9, becomes a user member for user 5, and the group ID is dropped.
            if (scanFlowMemberModel.UserID != 0)
            {
                parsedMember = new UserScanFlowMember { User = new User { PrimaryKeyDC = scanFlowMemberModel.UserID } };
            }
            else if (scanFlowMemberModel.UserGroupID != 0)
            {
                // Reached only when UserID is 0. For example, UserGroupID 9 gives a
                // UserGroupScanFlowMember whose UserGroup has PrimaryKeyDC 9.
                parsedMember = new UserGroupScanFlowMember { UserGroup = new UserGroup { PrimaryKeyDC = scanFlowMemberModel.UserGroupID } };
            }

            // If both IDs are zero, parsedMember is still null and an exception is thrown.
            // Otherwise the scan flow key and the member's own key are copied onto whichever
            // subtype was built.
            if (parsedMember != null)
            {
                parsedMember.ScanFlowPrimarykeyDC = scanFlowMemberModel.ScanFlowID;
                parsedMember.PrimaryKeyDC = scanFlowMemberModel.ID;
            }
            else
            {
                throw new ArgumentException("Unknown ScanFlowMemberType.");
            }

            return parsedMember;
        }

        /// <summary>
        /// Builds the domain ScanFlow in one object initializer. The model's ScanProperties,
        /// Destination and Destination.IntegrationBehavior are dereferenced directly, so each must
        /// be non-null or a NullReferenceException escapes.
        /// </summary>
        private ScanFlow GetScanFlow(ScanFlowModel scanFlowModelToParse)
        {
            _logger.DebugFormat("Realizando parse do ScanFlow: {0}.", scanFlowModelToParse.Name);
            _logger.DebugFormat("PrimaryKeyDC: {0}.", scanFlowModelToParse.ID);
            _logger.DebugFormat("Nome do grupo: {0}.", scanFlowModelToParse.ScanFlowGroupName);
            _logger.DebugFormat("ApplicableToAll: {0}.", scanFlowModelToParse.ApplicableToAll);
            // ScanFlowFtpSettings and ScanFlowSharePointSettings are both derived from the same
            // Destination model and hold only primary keys, not addresses or credentials.
            // IntegrationDestinationType gets the Enabled flag so that disabled integrations map
            // to NotApply.
            var parsedScanFlow = new ScanFlow
            {
                PrimaryKeyDC = scanFlowModelToParse.ID,
                Name = scanFlowModelToParse.Name,
                ScanFlowGroupName = scanFlowModelToParse.ScanFlowGroupName,
                ApplicableToAll = scanFlowModelToParse.ApplicableToAll,
                ScanFlowFtpSettings = ParseScanFlowFtpSettings(scanFlowModelToParse.Destination),
                ScanFlowSharePointSettings = ParseScanFlowSharePointSettings(scanFlowModelToParse.Destination),
                ScanProperties = new ScanProperties
                {
                    ColorMode = ParseColorMode(scanFlowModelToParse.ScanProperties.ColorMode),
                    ChangeableColorMode = scanFlowModelToParse.ScanProperties.ChangeableColorMode,
                    DigitalizationQuality = scanFlowModelToParse.ScanProperties.DigitalizationQuality,
                    ChangeableDigitalizationQuality = scanFlowModelToParse.ScanProperties.ChangeableDigitalizationQuality,
                    Orientation = ParseOrientation(scanFlowModelToParse.ScanProperties.Orientation),
                    ChangeableOrientation = scanFlowModelToParse.ScanProperties.ChangeableOrientation,
                    PaperSize = scanFlowModelToParse.ScanProperties.PaperSize,
                    ChangeablePaperSize = scanFlowModelToParse.ScanProperties.ChangeablePaperSize,
                    KeepBlankPages = scanFlowModelToParse.ScanProperties.KeepBlankPages,
                    ChangeableKeepBlankPages = scanFlowModelToParse.ScanProperties.ChangeableKeepBlankPages,
                    ScanMode = ParseScanMode(scanFlowModelToParse.ScanProperties.ScanMode),
                    ChangeableScanMode = scanFlowModelToParse.ScanProperties.ChangeableScanMode,
                },
                Destination = new ScanFlowDestination
                {
                    DefaultFolderPath = scanFlowModelToParse.Destination.DefaultFolderPath,
                    FtpFolderPath = scanFlowModelToParse.Destination.FtpFolderPath,
                    DestinationType = ParseDestinationType(scanFlowModelToParse.Destination.Destination),
                    SharePointProperties = ParseDestinationSharePointProperties(scanFlowModelToParse.Destination.SharePointDestinationProperties),
                    IntegrationBehavior = new ScanFlowIntegrationBehavior
                    {
                        Enabled = scanFlowModelToParse.Destination.IntegrationBehavior.Enabled,
                        IntegrationFtpFolderPath = scanFlowModelToParse.Destination.IntegrationBehavior.FtpFolderPath,
                        IntegrationFolderPath = scanFlowModelToParse.Destination.IntegrationBehavior.BatchDestinationPath,
                        IntegrationDestinationType = ParseIntegrationDestinationType(scanFlowModelToParse.Destination.IntegrationBehavior.Enabled,
                            scanFlowModelToParse.Destination.IntegrationBehavior.IntegrationType)
                    }
                }
            };

            // Tags and steps are set after the object exists because each one stores a reference
            // to parsedScanFlow, which the initializer cannot pass to itself.
            parsedScanFlow.Destination.IntegrationBehavior.XMLTags = ParseScanFlowXmlTags(scanFlowModelToParse.Destination.IntegrationBehavior.Tags, parsedScanFlow);
            parsedScanFlow.Steps = ParseScanFlowSteps(scanFlowModelToParse.Steps, parsedScanFlow);

            return parsedScanFlow;
        }

        /// <summary>
        /// A null model yields an empty SharePointDestinationProperties rather than null, so this
        /// method never leaves Destination.SharePointProperties null.
        /// </summary>
        private SharePointDestinationProperties ParseDestinationSharePointProperties(
            ISharePointDestinationProperties sharePointDestinationProperties)
        {
            var destinationSharePointProperties = new SharePointDestinationProperties();
            if (sharePointDestinationProperties != null)
            {
                destinationSharePointProperties.Site = sharePointDestinationProperties.Site;
                destinationSharePointProperties.Library = sharePointDestinationProperties.Library;
                destinationSharePointProperties.ClientFolder = sharePointDestinationProperties.ClientFolder;
            }

            return destinationSharePointProperties;
        }

        /// <summary>
        /// Maps the three transport color modes one to one. Any undefined value throws
        /// InvalidEnumArgumentException.
        /// </summary>
        private ColorMode ParseColorMode(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ColorMode colorMode)
        {
            switch (colorMode)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ColorMode.Color:
                    return ColorMode.Color;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ColorMode.BlackAndWhite:
                    return ColorMode.BlackAndWhite;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ColorMode.GrayScale:
                    return ColorMode.GrayScale;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on ScanFlow ColorMode");
            }
        }

        /// <summary>
        /// Returns a ScanFlowFtpSettings holding only a key, preferring the integration's FTP
        /// setting over the destination's own FTP connection.
        /// </summary>
        private ScanFlowFtpSettings ParseScanFlowFtpSettings(IDestination scanFlowDestinationModel)
        {
            //First we check if it's integration and if it has specific FTPSettings on integration.
            if (scanFlowDestinationModel.IntegrationBehavior.Enabled
                    && scanFlowDestinationModel.IntegrationBehavior.FtpSettingID.HasValue)
            {
                // Example: integration enabled with FtpSettingID 3 and FtpConnectionID 8 gives key
                // 3. With integration disabled, the same model gives key 8, because FtpSettingID
                // is ignored when Enabled is false.
                return new ScanFlowFtpSettings { PrimaryKeyDC = scanFlowDestinationModel.IntegrationBehavior.FtpSettingID.Value };
            }

            //If we don't have integration ftp settings, we check for destination ftp settings.
            if (scanFlowDestinationModel.FtpConnectionID.HasValue)
            {
                return new ScanFlowFtpSettings() { PrimaryKeyDC = scanFlowDestinationModel.FtpConnectionID.Value };
            }

            // Null means no FTP connection is attached. The destination type is not checked, so a
            // non-FTP destination that still carries FtpConnectionID gets a key.
            return null;
        }

        /// <summary>
        /// Gives a SharePoint setting holding only a key, and only when the destination type is
        /// SharePoint and a connection ID is set. Any other destination type returns null, even if
        /// an ID is present.
        /// </summary>
        private ScanFlowSharePointSettings ParseScanFlowSharePointSettings(IDestination scanFlowDestinationModel)
        {
            if (scanFlowDestinationModel.Destination == tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.DestinationType.SharePoint
                && scanFlowDestinationModel.SharePointDestinationProperties.SharePointConnectionID.HasValue)
            {
                return new ScanFlowSharePointSettings() { PrimaryKeyDC = scanFlowDestinationModel.SharePointDestinationProperties.SharePointConnectionID.Value };
            }
            return null;
        }

        /// <summary>
        /// Portrait and Landscape map by name; any other value throws.
        /// </summary>
        private Orientation ParseOrientation(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.Orientation orientation)
        {
            switch (orientation)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.Orientation.Portrait:
                    return Orientation.Portrait;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.Orientation.Landscape:
                    return Orientation.Landscape;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on ScanFlow Orientation");
            }
        }

        /// <summary>
        /// Bilateral maps to Duplex and Unilateral to Simplex; any other value throws.
        /// </summary>
        private ScanMode ParseScanMode(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ScanMode scanMode)
        {
            switch (scanMode)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ScanMode.Bilateral:
                    return ScanMode.Duplex;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.ScanMode.Unilateral:
                    return ScanMode.Simplex;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on ScanFlow ScanMode");
            }
        }

        /// <summary>
        /// Some names differ between the two enums: Other becomes None, Printer becomes UserFolder
        /// and ToPasta becomes DefaultFolder. Email, FTP and SharePoint map to their namesakes, and
        /// an unlisted value throws.
        /// </summary>
        private DestinationType ParseDestinationType(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.DestinationType destination)
        {
            switch (destination)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.DestinationType.Email:
                    return DestinationType.Email;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.DestinationType.FTP:
                    return DestinationType.Ftp;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.DestinationType.Other:
                    return DestinationType.None;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.DestinationType.Printer:
                    return DestinationType.UserFolder;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.DestinationType.ToPasta:
                    return DestinationType.DefaultFolder;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4.DestinationType.SharePoint:
                    return DestinationType.SharePoint;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on ScanFlow DestinationType");
            }
        }

        /// <summary>
        /// When integration is disabled the result is NotApply whatever integrationType holds. So
        /// an undefined integration type throws only when integration is enabled.
        /// </summary>
        private IntegrationDestinationType ParseIntegrationDestinationType(bool integrationEnabled, IntegrationType integrationType)
        {
            if (!integrationEnabled)
            {
                return IntegrationDestinationType.NotApply;
            }

            switch (integrationType)
            {
                case IntegrationType.Folder:
                    return IntegrationDestinationType.Folder;
                case IntegrationType.Ftp:
                    return IntegrationDestinationType.Ftp;
                case IntegrationType.Api:
                    return IntegrationDestinationType.Api;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on ScanFlow IntegrationType");
            }
        }

        /// <summary>
        /// Null input gives an empty list. OfType keeps only items that are TagModel instances,
        /// skipping null entries and other ITag implementations, so the result can be shorter than
        /// the input.
        /// </summary>
        private List<ScanFlowXMLTag> ParseScanFlowXmlTags(IEnumerable<ITag> tagsToParse, ScanFlow scanFlow)
        {
            var tags = new List<ScanFlowXMLTag>();
            if (tagsToParse != null)
            {
                foreach (var tag in tagsToParse.OfType<TagModel>())
                {
                    tags.Add(new ScanFlowXMLTag { Key = tag.Key, Value = tag.Value, ScanFlow = scanFlow });
                }
            }

            return tags;
        }

        /// <summary>
        /// Converts each step according to its Type. The list keeps input order with no sorting,
        /// and each step keeps the Order value from its model. Null input gives an empty list.
        /// </summary>
        private List<ScanFlowStep> ParseScanFlowSteps(IEnumerable<IStep> stepsToParse, ScanFlow scanFlow)
        {
            var steps = new List<ScanFlowStep>();
            if (stepsToParse != null)
            {
                foreach (var step in stepsToParse)
                {
                    switch (step.Type)
                    {
                        case StepTypes.Instruction:
                            // Instruction steps carry only the instruction text, key and order,
                            // with no title, identification or file settings.
                            steps.Add(new ScanFlowInstructionToUserStep
                            {
                                PrimaryKeyDC = step.ID,
                                Instruction = step.Instruction,
                                Order = step.Order,
                                ScanFlow = scanFlow,
                            });
                            break;
                        case StepTypes.Text:
                            // For text steps, file settings are optional. When
                            // DigitalizationFileSettings is missing, HasDigitalization and
                            // AutomaticFileName are false and CustomFileName is empty.
                            steps.Add(new ScanFlowTextStep
                            {
                                PrimaryKeyDC = step.ID,
                                Title = step.Title,
                                Identification = step.Identification,
                                HasDigitalization = step.DigitalizationFileSettings != null,
                                AutomaticFileName = step.DigitalizationFileSettings != null && step.DigitalizationFileSettings.AutomaticFileName,
                                CustomFileName = step.DigitalizationFileSettings != null ? step.DigitalizationFileSettings.CustomFileName : string.Empty,
                                Order = step.Order,
                                ScanFlow = scanFlow,
                            });
                            break;
                        case StepTypes.Numeric:
                            // Same rules as the text step, producing a ScanFlowNumericStep
                            // instead.
                            steps.Add(new ScanFlowNumericStep
                            {
                                PrimaryKeyDC = step.ID,
                                Title = step.Title,
                                Identification = step.Identification,
                                HasDigitalization = step.DigitalizationFileSettings != null,
                                AutomaticFileName = step.DigitalizationFileSettings != null && step.DigitalizationFileSettings.AutomaticFileName,
                                CustomFileName = step.DigitalizationFileSettings != null ? step.DigitalizationFileSettings.CustomFileName : string.Empty,
                                Order = step.Order,
                                ScanFlow = scanFlow,
                            });
                            break;
                        case StepTypes.Digitalization:
                            // Unlike text and numeric steps, a digitalization step must carry file
                            // settings. If they are missing it throws ArgumentNullException, which
                            // aborts the whole GetScanFlows call.
                            if (step.DigitalizationFileSettings == null)
                            {
                                throw new ArgumentNullException("stepsToParse.DigitalizationFileSettings",
                                    $"{nameof(ScanFlowDigitalizationStep)} must have valid digitalization settings");
                            }

                            steps.Add(new ScanFlowDigitalizationStep
                            {
                                PrimaryKeyDC = step.ID,
                                Title = step.Title,
                                Identification = step.Identification,
                                AutomaticFileName = step.DigitalizationFileSettings.AutomaticFileName,
                                CustomFileName = step.DigitalizationFileSettings.CustomFileName,
                                Order = step.Order,
                                ScanFlow = scanFlow,
                            });
                            break;
                        default:
                            // Any step type outside the four handled cases throws, so one
                            // unsupported step fails its scan flow and the whole GetScanFlows
                            // result.
                            throw new System.ComponentModel.InvalidEnumArgumentException("Invalid ScanFlowStep Type");
                    }
                }
            }

            return steps;
        }
    }
}
