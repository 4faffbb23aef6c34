/*
 * Converts the portal's V3 scan-flow API responses into the host's domain objects, and host
 * devices into portal device models for upload. Each public method makes one call through the
 * injected API client, then walks the returned ChangedItems and passes each item to a private Get
 * or Parse helper that copies fields and converts enums value by value. The enum helpers throw on
 * any value they do not map, and nothing here catches those exceptions, so one bad item aborts the
 * whole call and no partial list is returned. Member sync splits the response into removed IDs and
 * changed members, stamped with the server's sync time in UTC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro360.Common.Sync.Domain.DevicesModule.Models.V3;
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3;
using ScanFlowBatchModule = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using ScanFlowFtpSettingsModule = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using ScanFlowMembersModule = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using ScanFlowStepsModule = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using ColorMode = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ColorMode;
using ScanMode = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanMode;
using Orientation = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.Orientation;
using DestinationType = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.DestinationType;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.ScanFlows.V3
{
    /// <summary>
    /// Implements the host's V3 scan-flow service contract as a stateless mapper over the API
    /// client. Apart from logging, its only state is the two readonly fields set in the
    /// constructor.
    /// </summary>
    public class ScanFlowsApiService : Domain.ScanFlowModule.IScanFlowsApiServiceV3
    {
        /// <summary>
        /// Every remote call goes through this client. It is supplied by the caller and never
        /// replaced.
        /// </summary>
        private readonly ScanFlowsApi _scanFlowsApi;
        /// <summary>
        /// Shared by every method for debug tracing of requests and of each converted item,
        /// including field values.
        /// </summary>
        private readonly Logger _logger;

        /// <summary>
        /// Takes the API client from the caller but obtains its own logger of the Api log type, so
        /// all output from this class lands in that log category.
        /// </summary>
        public ScanFlowsApiService(ScanFlowsApi scanFlowsApi)
        {
            _scanFlowsApi = scanFlowsApi;
            _logger = Logger.GetLogger(LogType.Api);
        }

        /// <summary>
        /// Returns one domain ScanFlow per item in the response's ChangedItems, in response order.
        /// Unlike member sync, no item is checked for removal here, so every item returned by the
        /// server is converted.
        /// </summary>
        public List<ScanFlow> GetScanFlows(string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de ScanFlows no portal 360.");
            var response = _scanFlowsApi.GetScanFlows(identityToken);
            // The count is logged before any conversion. If the log shows N flows followed by an
            // exception, the failure happened partway through the list, and the caller receives
            // nothing.
            _logger.DebugFormat("Quantidade de ScanFlows encontrados no servidor: {0}.", response.ChangedItems.Count);

            var scanFlows = new List<ScanFlow>();
            foreach (var scanFlowModel in response.ChangedItems)
            {
                var scanFlow = GetScanFlow(scanFlowModel);
                scanFlows.Add(scanFlow);
            }
            return scanFlows;
        }

        /// <summary>
        /// The devices are converted before the API call. A device with an unmapped DeviceType
        /// therefore throws in GetDeviceModels, and nothing at all is sent to the portal.
        /// </summary>
        public void SendLicenseDevices(string identityToken, List<ScanFlowBatchModule.DevicesModule.ScanFlowDevice> devicesToSend)
        {
            var deviceModels = GetDeviceModels(devicesToSend);
            _logger.Debug("Efetuando chamada de envio de dipositivos de licenciamento do ScanFlows para portal 360.");
            _scanFlowsApi.SendLicenseDevices(identityToken, deviceModels);
        }

        /// <summary>
        /// Same pattern as GetScanFlows, but without a count log. Each returned item becomes a full
        /// settings object, including credentials. In contrast, a flow's own FtpSettings reference
        /// carries only an ID (see ParseScanFlowFtpSettings).
        /// </summary>
        public IEnumerable<ScanFlowFtpSettingsModule.ScanFlowFtpSettings> GetScanFlowFtpSettings(string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de ScanFlowFtpSettings no portal 360.");
            var response = _scanFlowsApi.GetScanFlowFtpSettings(identityToken);

            var scanFlowFtpSettings = new List<ScanFlowFtpSettingsModule.ScanFlowFtpSettings>();
            foreach (var scanFlowFtpSettingModel in response.ChangedItems)
            {
                var scanFlowFtpSetting = GetScanFlowFtpSettings(scanFlowFtpSettingModel);
                scanFlowFtpSettings.Add(scanFlowFtpSetting);
            }

            return scanFlowFtpSettings;
        }

        /// <summary>
        /// lastSyncDate, syncPageSize and the token are passed to the client unchanged. Any paging
        /// or filtering happens on the server side. The result separates removed member IDs from
        /// changed members, keyed by int ID.
        /// </summary>
        public Domain.ServerSyncModule.ServerChangesReport<ScanFlowMembersModule.ScanFlowMember, int> GetScanFlowMembers(DateTime lastSyncDate, int syncPageSize, string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de membros de ScanFlows no portal 360.");
            var response = _scanFlowsApi.GetScanFlowMembers(lastSyncDate, syncPageSize, identityToken);
            _logger.DebugFormat("Quantidade de membros de ScanFlows encontrados no servidor: {0}.", response.ChangedItems.Count);

            // ToUniversalTime treats a DateTime whose Kind is Unspecified as local time. The
            // stored ReportDate therefore depends on the Kind the client sets on SyncDateTime.
            var serverChangesReport = new Domain.ServerSyncModule.ServerChangesReport<ScanFlowMembersModule.ScanFlowMember, int>
            {
                ReportDate = response.SyncDateTime.ToUniversalTime()
            };

            foreach (var scanFlowMemberModel in response.ChangedItems)
            {
                // A removed member contributes only its ID. Because GetScanFlowMember is skipped
                // for it, a removed row whose UserID and UserGroupID are both zero does not throw.
                if (scanFlowMemberModel.Removed)
                {
                    _logger.Info($"Adicionado scanFlowMemberId: {scanFlowMemberModel.ID} na lista de itens removidos.");
                    serverChangesReport.RemovedItems.Add(scanFlowMemberModel.ID);
                }
                else
                {
                    var scanFlowMember = GetScanFlowMember(scanFlowMemberModel);
                    serverChangesReport.ChangedItems.Add(scanFlowMember);
                }
            }

            return serverChangesReport;
        }

        /// <summary>
        /// Logs every field at debug level except the password, which is masked with a fixed
        /// string. The real password is still copied into the returned object. The ID becomes
        /// PrimaryKeyDC, and the other fields keep their names.
        /// </summary>
        private ScanFlowFtpSettingsModule.ScanFlowFtpSettings GetScanFlowFtpSettings(ScanFlowFtpSettingsModel scanFlowFtpSettingModel)
        {
            _logger.Debug($"{"ID"}: {scanFlowFtpSettingModel.ID}");
            _logger.Debug("Address: " + scanFlowFtpSettingModel.Address);
            _logger.Debug("Domain: " + scanFlowFtpSettingModel.Domain);
            _logger.Debug("User: " + scanFlowFtpSettingModel.User);
            _logger.Debug("Password: ******");
            _logger.Debug($"{"Port"}: {scanFlowFtpSettingModel.Port}");
            _logger.Debug($"{"UseAnonymousUser"}: {scanFlowFtpSettingModel.UseAnonymousUser}");
            _logger.Debug($"{"EncryptionMode"}: {scanFlowFtpSettingModel.EncryptionMode}");

            // EncryptionMode is the only field that is converted rather than copied. An unmapped
            // mode throws ArgumentException, which aborts the whole GetScanFlowFtpSettings call.
            return new ScanFlowFtpSettingsModule.ScanFlowFtpSettings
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
        /// Builds one DeviceModel per device in input order. The user's domain and logon are nested
        /// into a UserDeviceModel, and the other fields are copied under portal names (for example,
        /// Manufacturer becomes ManufacturerName and EntryDateTime becomes EntryDate).
        /// </summary>
        private List<DeviceModel> GetDeviceModels(List<ScanFlowBatchModule.DevicesModule.ScanFlowDevice> devicesToSend)
        {
            var deviceModelList = new List<DeviceModel>();
            foreach (var deviceToSend in devicesToSend)
            {
                var deviceModel = new DeviceModel
                {
                    UserDevice = new UserDeviceModel
                        {
                            DomainName = deviceToSend.UserDomain,
                            LogonName = deviceToSend.UserLogon
                        },
                    AddressName = deviceToSend.AddressName,
                    DeviceType = GetDeviceType(deviceToSend.DeviceType),
                    DeviceUseCount = deviceToSend.DeviceUseCount,
                    EntryDate = deviceToSend.EntryDateTime,
                    ManufacturerName = deviceToSend.Manufacturer,
                    ModelName = deviceToSend.Model,
                    SerialNumber = deviceToSend.SerialNumber
                };

                deviceModelList.Add(deviceModel);
            }
            return deviceModelList;
        }

        /// <summary>
        /// Maps only Printer, Android and iOS. Any other value, including an undefined numeric
        /// cast, reaches default and throws ArgumentException.
        /// </summary>
        private tormeTro360.Common.Sync.Domain.DevicesModule.Models.V3.DeviceType GetDeviceType(ScanFlowBatchModule.DevicesModule.DeviceType deviceType)
        {
            switch (deviceType)
            {
                case ScanFlowBatchModule.DevicesModule.DeviceType.Printer:
                    return tormeTro360.Common.Sync.Domain.DevicesModule.Models.V3.DeviceType.Printer;
                case ScanFlowBatchModule.DevicesModule.DeviceType.Android:
                    return tormeTro360.Common.Sync.Domain.DevicesModule.Models.V3.DeviceType.Android;
                case ScanFlowBatchModule.DevicesModule.DeviceType.iOS:
                    return tormeTro360.Common.Sync.Domain.DevicesModule.Models.V3.DeviceType.iOS;
                default:
                    throw new ArgumentException("Unknown DeviceType");
            }
        }

        /// <summary>
        /// Chooses the member subtype from whichever ID is non-zero. The new User or UserGroup
        /// carries only its PrimaryKeyDC, so it acts as a reference that the caller must resolve.
        /// </summary>
        private ScanFlowMembersModule.ScanFlowMember GetScanFlowMember(ScanFlowMemberModel scanFlowMemberModel)
        {
            _logger.Debug("Efetuando parse de membro.");
            _logger.Debug($"ID: {scanFlowMemberModel.ID}.");
            _logger.Debug($"ScanFlowId: {scanFlowMemberModel.ScanFlowID}.");
            _logger.Debug($"UserId: {scanFlowMemberModel.UserID}.");
            _logger.Debug($"UserGroupId: {scanFlowMemberModel.UserGroupID}.");
            _logger.Debug($"Removed: {scanFlowMemberModel.Removed}.");

            ScanFlowMembersModule.ScanFlowMember scanFlowMember = null;
            // UserID is tested first and so wins when both IDs are set. For example, UserID 12
            // with UserGroupID 4 gives a UserScanFlowMember for user 12, and the group ID is
            // dropped. UserID 0 with UserGroupID 4 gives a group member.
            if (scanFlowMemberModel.UserID != 0)
            {
                scanFlowMember = new ScanFlowMembersModule.UserScanFlowMember
                {
                    User = new User { PrimaryKeyDC = scanFlowMemberModel.UserID }
                };
            }
            else if (scanFlowMemberModel.UserGroupID != 0)
            {
                scanFlowMember = new ScanFlowMembersModule.UserGroupScanFlowMember
                {
                    UserGroup = new UserGroup { PrimaryKeyDC = scanFlowMemberModel.UserGroupID }
                };
            }

            // The ScanFlow link and the member's own ID are set on either subtype after the
            // branch. This avoids repeating them in each initializer.
            if (scanFlowMember != null)
            {
                scanFlowMember.ScanFlowPrimarykeyDC = scanFlowMemberModel.ScanFlowID;
                scanFlowMember.PrimaryKeyDC = scanFlowMemberModel.ID;
            }
            else
            {
                // Reached only when both UserID and UserGroupID are zero. No member can be built
                // without one of them.
                throw new ArgumentException("Unknown ScanFlowMemberType.");
            }

            return scanFlowMember;
        }

        /// <summary>
        /// Builds a full ScanFlow, including scan properties, destination and integration behavior,
        /// from one portal model. ScanProperties, Destination and Destination.IntegrationBehavior
        /// must not be null, because the initializer dereferences each of them directly.
        /// </summary>
        private ScanFlow GetScanFlow(ScanFlowModel scanFlowModelToParse)
        {
            _logger.DebugFormat("Realizando parse do ScanFlow: {0}.", scanFlowModelToParse.Name);
            _logger.DebugFormat("PrimaryKeyDC: {0}.", scanFlowModelToParse.ID);
            _logger.DebugFormat("Nome do grupo: {0}.", scanFlowModelToParse.ScanFlowGroupName);
            _logger.DebugFormat("ApplicableToAll: {0}.", scanFlowModelToParse.ApplicableToAll);

            // FTP settings are resolved from the destination before the destination itself is
            // built. Both read the same Destination model, so the order of these initializers does
            // not change the result.
            var scanFlow = new ScanFlow
            {
                PrimaryKeyDC = scanFlowModelToParse.ID,
                Name = scanFlowModelToParse.Name,
                ScanFlowGroupName = scanFlowModelToParse.ScanFlowGroupName,
                ApplicableToAll = scanFlowModelToParse.ApplicableToAll,
                ScanFlowFtpSettings = ParseScanFlowFtpSettings(scanFlowModelToParse.Destination),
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
                    ChangeableScanMode = scanFlowModelToParse.ScanProperties.ChangeableScanMode
                },
                Destination = new ScanFlowDestination
                {
                    DefaultFolderPath = scanFlowModelToParse.Destination.DefaultFolderPath,
                    FtpFolderPath = scanFlowModelToParse.Destination.FtpFolderPath,
                    DestinationType = ParseDestinationType(scanFlowModelToParse.Destination.Destination),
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

            // Tags and steps need a back-reference to the finished ScanFlow. They can only be
            // attached after the object initializer completes, so they cannot be set inside it.
            scanFlow.Destination.IntegrationBehavior.XMLTags = ParseScanFlowXmlTags(scanFlowModelToParse.Destination.IntegrationBehavior.Tags, scanFlow);
            scanFlow.Steps = ParseScanFlowSteps(scanFlowModelToParse.Steps, scanFlow);
            return scanFlow;
        }

        /// <summary>
        /// Disabled integration always maps to NotApply, whatever IntegrationType says. This way a
        /// leftover type on a disabled flow cannot throw.
        /// </summary>
        private IntegrationDestinationType ParseIntegrationDestinationType(bool integrationEnabled, IntegrationType integrationType)
        {
            if (!integrationEnabled)
            {
                return IntegrationDestinationType.NotApply;
            }

            // Reached only when integration is enabled. Folder, Ftp and Api map to the same-named
            // values, and any other type throws InvalidEnumArgumentException.
            switch (integrationType)
            {
                case IntegrationType.Folder:
                    return IntegrationDestinationType.Folder;
                case IntegrationType.Ftp:
                    return IntegrationDestinationType.Ftp;
                case IntegrationType.Api:
                    return IntegrationDestinationType.Api;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException(
                        "Invalid value on ScanFlow IntegrationType");
            }
        }

        /// <summary>
        /// Converts each portal step into the matching domain subtype, in input order, and keeps
        /// the portal's Order value rather than renumbering. Every step points back to the given
        /// ScanFlow.
        /// </summary>
        private List<ScanFlowStepsModule.ScanFlowStep> ParseScanFlowSteps(IEnumerable<IStep> stepsToParse, ScanFlow scanFlow)
        {
            var stepList = new List<ScanFlowStepsModule.ScanFlowStep>();
            // A null step collection yields an empty list rather than an error, so a flow without
            // steps still parses.
            if (stepsToParse != null)
            {
                foreach (var stepToParse in stepsToParse)
                {
                    // An instruction step carries only its text and order. Title, Identification
                    // and file-name settings are not read for this type.
                    if (stepToParse.Type == StepTypes.Instruction)
                    {
                        stepList.Add(new ScanFlowStepsModule.ScanFlowInstructionToUserStep
                        {
                            PrimaryKeyDC = stepToParse.ID,
                            Instruction = stepToParse.Instruction,
                            Order = stepToParse.Order,
                            ScanFlow = scanFlow
                        });
                    }
                    else if (stepToParse.Type == StepTypes.Text)
                    {
                        // For text steps, HasDigitalization is true exactly when
                        // DigitalizationFileSettings exists. Without settings, AutomaticFileName
                        // is false and CustomFileName is the empty string, so neither field is
                        // left null.
                        stepList.Add(new ScanFlowStepsModule.ScanFlowTextStep
                        {
                            PrimaryKeyDC = stepToParse.ID,
                            Title = stepToParse.Title,
                            Identification = stepToParse.Identification,
                            HasDigitalization = stepToParse.DigitalizationFileSettings != null,
                            AutomaticFileName = stepToParse.DigitalizationFileSettings != null && stepToParse.DigitalizationFileSettings.AutomaticFileName,
                            CustomFileName = stepToParse.DigitalizationFileSettings != null ? stepToParse.DigitalizationFileSettings.CustomFileName : string.Empty,
                            Order = stepToParse.Order,
                            ScanFlow = scanFlow
                        });
                    }
                    else if (stepToParse.Type == StepTypes.Numeric)
                    {
                        // Numeric steps follow the same digitalization rules as text steps. Only
                        // the created subtype differs.
                        stepList.Add(new ScanFlowStepsModule.ScanFlowNumericStep
                        {
                            PrimaryKeyDC = stepToParse.ID,
                            Title = stepToParse.Title,
                            Identification = stepToParse.Identification,
                            HasDigitalization = stepToParse.DigitalizationFileSettings != null,
                            AutomaticFileName = stepToParse.DigitalizationFileSettings != null && stepToParse.DigitalizationFileSettings.AutomaticFileName,
                            CustomFileName = stepToParse.DigitalizationFileSettings != null ? stepToParse.DigitalizationFileSettings.CustomFileName : string.Empty,
                            Order = stepToParse.Order,
                            ScanFlow = scanFlow
                        });
                    }
                    else if (stepToParse.Type == StepTypes.Digitalization)
                    {
                        // A digitalization step, unlike text and numeric steps, requires file
                        // settings. A missing settings object throws ArgumentNullException, which
                        // aborts the whole flow and therefore the whole GetScanFlows call.
                        if (stepToParse.DigitalizationFileSettings == null)
                        {
                            throw new ArgumentNullException("stepsToParse.DigitalizationFileSettings",
                                $"{"ScanFlowDigitalizationStep must have valid digitalization settings"}");
                        }

                        stepList.Add(new ScanFlowStepsModule.ScanFlowDigitalizationStep
                        {
                            PrimaryKeyDC = stepToParse.ID,
                            Title = stepToParse.Title,
                            Identification = stepToParse.Identification,
                            AutomaticFileName = stepToParse.DigitalizationFileSettings.AutomaticFileName,
                            CustomFileName = stepToParse.DigitalizationFileSettings.CustomFileName,
                            Order = stepToParse.Order,
                            ScanFlow = scanFlow
                        });
                    }
                    else
                    {
                        // Any step type other than the four handled above stops parsing with
                        // InvalidEnumArgumentException. Steps are never silently skipped.
                        throw new System.ComponentModel.InvalidEnumArgumentException("Invalid ScanFlowStep Type");
                    }
                }
            }
            return stepList;
        }

        /// <summary>
        /// Returns an empty list for null input. Each tag keeps its Key and Value and points back
        /// to the owning ScanFlow.
        /// </summary>
        private List<ScanFlowXMLTag> ParseScanFlowXmlTags(IEnumerable<ITag> tagsToParse, ScanFlow scanFlow)
        {
            var tagList = new List<ScanFlowXMLTag>();
            if (tagsToParse != null)
            {
                // OfType keeps only elements that are TagModel instances. Elements of any other
                // ITag implementation, and null elements, are dropped without error, so the result
                // can be shorter than the input.
                foreach (var tagToParse in tagsToParse.OfType<TagModel>())
                {
                    tagList.Add(new ScanFlowXMLTag
                    {
                        Key = tagToParse.Key,
                        Value = tagToParse.Value,
                        ScanFlow = scanFlow
                    });
                }
            }
            return tagList;
        }

        /// <summary>
        /// Maps the five portal destination types one to one by name.
        /// </summary>
        private DestinationType ParseDestinationType(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.DestinationType destination)
        {
            switch (destination)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.DestinationType.DefaultFolder:
                    return DestinationType.DefaultFolder;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.DestinationType.Ftp:
                    return DestinationType.Ftp;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.DestinationType.UserFolder:
                    return DestinationType.UserFolder;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.DestinationType.Email:
                    return DestinationType.Email;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.DestinationType.None:
                    return DestinationType.None;
            }

            // The throw sits after the switch, so it catches both unlisted enum members and
            // undefined numeric values cast to the enum.
            throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on ScanFlow DestinationType");
        }

        /// <summary>
        /// Converts the portal color mode by name. An unmapped value falls through to the throw
        /// below.
        /// </summary>
        private ColorMode ParseColorMode(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ColorMode colorMode)
        {
            switch (colorMode)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ColorMode.BlackAndWhite:
                    return ColorMode.BlackAndWhite;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ColorMode.Grayscale:
                    // The names differ only in casing: the portal's Grayscale maps to the domain's
                    // GrayScale.
                    return ColorMode.GrayScale;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ColorMode.Color:
                    return ColorMode.Color;
            }

            throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on ScanFlow ColorMode");
        }

        /// <summary>
        /// Only Duplex and Simplex are mapped. Any other value falls through to the throw.
        /// </summary>
        private ScanMode ParseScanMode(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ScanMode scanMode)
        {
            switch (scanMode)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ScanMode.Duplex:
                    return ScanMode.Duplex;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ScanMode.Simplex:
                    return ScanMode.Simplex;
            }

            throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on ScanFlow ScanMode");
        }

        /// <summary>
        /// Only Portrait and Landscape are mapped. Any other portal orientation reaching here
        /// throws.
        /// </summary>
        private Orientation ParseOrientation(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.Orientation orientation)
        {
            switch (orientation)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.Orientation.Portrait:
                    return Orientation.Portrait;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.Orientation.Landscape:
                    return Orientation.Landscape;
            }

            throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on ScanFlow Orientation");
        }

        /// <summary>
        /// Translates the portal's FTP encryption names into the domain's names. Two of the names
        /// change.
        /// </summary>
        private ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode GetScanFlowFtpEncryptionMode(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ScanFlowFtpEncryptionMode scanFlowFtpEncryptionMode)
        {
            switch (scanFlowFtpEncryptionMode)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ScanFlowFtpEncryptionMode.Auto:
                    return ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode.Auto;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ScanFlowFtpEncryptionMode.Ssl:
                    // Ssl maps to Implicit and Tls maps to Explicit. Auto and None keep their
                    // names.
                    return ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode.Implicit;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ScanFlowFtpEncryptionMode.Tls:
                    return ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode.Explicit;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3.ScanFlowFtpEncryptionMode.None:
                    return ScanFlowFtpSettingsModule.ScanFlowFtpEncryptionMode.None;
            }

            throw new ArgumentException("Unknown ScanFlowFtpEncryptionMode");
        }

        /// <summary>
        /// Returns a settings object carrying only PrimaryKeyDC, as a reference to FTP settings
        /// that are fetched separately through GetScanFlowFtpSettings. Returns null when the flow
        /// references no FTP settings.
        /// </summary>
        private ScanFlowFtpSettingsModule.ScanFlowFtpSettings ParseScanFlowFtpSettings(IDestination scanFlowDestinationModel)
        {
            // An enabled integration with an FtpSettingID takes priority over the destination's
            // FtpConnectionID. For example, Enabled with FtpSettingID 7 and FtpConnectionID 3
            // gives 7. Disabled with the same IDs gives 3.
            if (scanFlowDestinationModel.IntegrationBehavior.Enabled)
            {
                if (scanFlowDestinationModel.IntegrationBehavior.FtpSettingID.HasValue)
                {
                    return new ScanFlowFtpSettingsModule.ScanFlowFtpSettings
                    {
                        PrimaryKeyDC = scanFlowDestinationModel.IntegrationBehavior.FtpSettingID.Value
                    };
                }
            }

            // Reached when integration is disabled, or when it is enabled but has no FtpSettingID.
            if (scanFlowDestinationModel.FtpConnectionID.HasValue)
            {
                return new ScanFlowFtpSettingsModule.ScanFlowFtpSettings
                {
                    PrimaryKeyDC = scanFlowDestinationModel.FtpConnectionID.Value
                };
            }
            // Neither ID is present, so the flow has no FTP settings reference.
            return null;
        }
    }
}
