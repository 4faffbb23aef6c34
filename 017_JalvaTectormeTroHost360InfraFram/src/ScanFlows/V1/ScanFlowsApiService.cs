/*
 * Turns scan-flow data returned by ScanFlowsApi into the host's domain objects. GetScanFlows
 * fetches the whole list and sends each model through GetScanFlow, which builds properties and
 * destination, then attaches XML tags and steps that point back to the new flow.
 * GetScanFlowMembers fetches member changes since a date, keeps removed IDs apart from changed
 * members, and turns each changed entry into a user or user-group member. Small switch helpers
 * translate the API enums and throw on any value they do not map, so one bad item ends the whole
 * call. The only shared state is the injected API client and a flow logger set in the constructor.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.ScanFlows.V1
{
    /// <summary>
    /// Keeps no state between calls beyond its two readonly fields, so each result depends only on
    /// the arguments and the API response.
    /// </summary>
    public class ScanFlowsApiService : IScanFlowsApiServiceV1
    {
        /// <summary>
        /// Client that performs the server calls; set once in the constructor and never replaced.
        /// </summary>
        private readonly ScanFlowsApi _scanFlowsApi;
        private readonly Logger _logger;

        public ScanFlowsApiService(ScanFlowsApi scanFlowsApi)
        {
            _scanFlowsApi = scanFlowsApi;
            // Uses the LogType.Flow logger, so every debug and info message in this class goes to
            // that category.
            _logger = Logger.GetLogger(LogType.Flow);
        }

        /// <summary>
        /// Maps every entry in ChangedItems one-to-one, in server order. Unlike member sync, no
        /// date or page size is sent and no removed flag is checked here.
        /// </summary>
        public List<ScanFlow> GetScanFlows(string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de ScanFlows no portal 360.");

            // The identity token goes to the API unchanged.
            ServerChangesReportModel<ScanFlowModel> scanFlowsReportApiModel = _scanFlowsApi.GetScanFlows(identityToken);

            // Reading ChangedItems.Count needs a non-null response and list; a null response
            // throws here, before any mapping.
            _logger.DebugFormat("Quantidade de ScanFlows encontrados no servidor: {0}.", scanFlowsReportApiModel.ChangedItems.Count);

            var scanFlowList = new List<ScanFlow>();

            // Exceptions from GetScanFlow (an unmapped enum, or a digitalization step without
            // settings) are not caught, so one bad flow ends the call and no partial list is
            // returned.
            foreach (var scanflowToParse in scanFlowsReportApiModel.ChangedItems)
            {
                ScanFlow scanFlow = GetScanFlow(scanflowToParse);

                scanFlowList.Add(scanFlow);
            }

            return scanFlowList;
        }        

        /// <summary>
        /// Delta sync: it passes lastSyncDate and syncPageSize to the API and returns a report with
        /// the server's sync time, the changed members and the removed member IDs.
        /// </summary>
        public ServerChangesReport<ScanFlowMember, int> GetScanFlowMembers(DateTime lastSyncDate, int syncPageSize, String identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de membros de ScanFlows no portal 360.");

            ServerChangesReportModel<ScanFlowMemberModel> membersReportApiModel = _scanFlowsApi.GetScanFlowMembers(lastSyncDate, syncPageSize, identityToken);

            _logger.DebugFormat("Quantidade de membros de ScanFlows encontrados no servidor: {0}.", membersReportApiModel.ChangedItems.Count);

            // ToUniversalTime treats Local and Unspecified kinds as local time. For example, 12:00
            // with Local kind on a UTC-3 machine becomes 15:00 UTC, while a Utc-kind value is kept
            // as is.
            ServerChangesReport<ScanFlowMember, int> scanFlowMembersReport = new ServerChangesReport<ScanFlowMember, int>()
            {
                ReportDate = membersReportApiModel.SyncDateTime.ToUniversalTime()
            };

            foreach (var scanFlowMemberModel in membersReportApiModel.ChangedItems)
            {
                
                // A removed entry adds only its ID and skips parsing, so it never reaches the
                // ArgumentException, even when both its user and group IDs are zero.
                if (scanFlowMemberModel.Removed)
                {
                    _logger.Info(String.Format("Adicionado scanFlowMemberId: {0} na lista de itens removidos.", scanFlowMemberModel.ID));
                    scanFlowMembersReport.RemovedItems.Add(scanFlowMemberModel.ID);
                    continue;
                }

                // A non-removed entry with both IDs zero throws here, and the whole report is
                // lost.
                ScanFlowMember scanFlowMember = GetScanFlowMember(scanFlowMemberModel);
                scanFlowMembersReport.ChangedItems.Add(scanFlowMember);
            }

            return scanFlowMembersReport;
        }

        /// <summary>
        /// Picks the member subtype by the first non-zero ID, checking the user first. For example,
        /// UserID 5 with UserGroupID 9 gives a UserScanFlowMember with user key 5, and the group ID
        /// is ignored.
        /// </summary>
        private ScanFlowMember GetScanFlowMember(ScanFlowMemberModel scanFlowMemberModel)
        {
            _logger.Debug("Efetuando parse de membro.");
            _logger.Debug(String.Format("ID: {0}.", scanFlowMemberModel.ID));
            _logger.Debug(String.Format("ScanFlowId: {0}.", scanFlowMemberModel.ScanFlowID));
            _logger.Debug(String.Format("UserId: {0}.", scanFlowMemberModel.UserID));
            _logger.Debug(String.Format("UserGroupId: {0}.", scanFlowMemberModel.UserGroupID));
            _logger.Debug(String.Format("Removed: {0}.", scanFlowMemberModel.Removed));

            ScanFlowMember scanFlowMember = null;
            
            if (scanFlowMemberModel.UserID != 0)
            {
                // The User stub carries only PrimaryKeyDC; no other user data is filled in from
                // the model.
                scanFlowMember = new UserScanFlowMember()
                {
                    User = new JalvaTec.tormeTro.Host._360.Domain.UsersModule.User()
                    {
                        PrimaryKeyDC = scanFlowMemberModel.UserID
                    }
                };
            }
            else if (scanFlowMemberModel.UserGroupID != 0)
            {
                scanFlowMember = new UserGroupScanFlowMember()
                {
                    UserGroup = new JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule.UserGroup()
                    {
                        PrimaryKeyDC = scanFlowMemberModel.UserGroupID
                    }
                };
            }

            // A null here means both UserID and UserGroupID were zero.
            if (scanFlowMember != null)
            {
                // The flow key and the member's own key are set after the subtype is chosen, so
                // both subtypes get them the same way.
                scanFlowMember.ScanFlowPrimarykeyDC = scanFlowMemberModel.ScanFlowID;
                scanFlowMember.PrimaryKeyDC = scanFlowMemberModel.ID;
            }
            else
            {
                throw new ArgumentException("Unknown ScanFlowMemberType.");
            }

            return scanFlowMember;
        }

        /// <summary>
        /// Reads ScanProperties, Destination and IntegrationBehavior from the model directly, so
        /// each must be non-null or a NullReferenceException ends the call.
        /// </summary>
        private ScanFlow GetScanFlow(ScanFlowModel scanFlowModelToParse)
        {
            _logger.DebugFormat("Realizando parse do ScanFlow: {0}.", scanFlowModelToParse.Name);
            _logger.DebugFormat("PrimaryKeyDC: {0}.", scanFlowModelToParse.ID);
            _logger.DebugFormat("Nome do grupo: {0}.", scanFlowModelToParse.ScanFlowGroupName);
            _logger.DebugFormat("ApplicableToAll: {0}.", scanFlowModelToParse.ApplicableToAll);

            // ScanFlowFtpSettings, FtpFolderPath and IntegrationFtpFolderPath are always left null
            // or empty, and IntegrationDestinationType is always Folder, whatever DestinationType
            // the model maps to.
            ScanFlow scanFlow = new ScanFlow()
            {
                PrimaryKeyDC = scanFlowModelToParse.ID,
                Name = scanFlowModelToParse.Name,
                ScanFlowGroupName = scanFlowModelToParse.ScanFlowGroupName,
                ApplicableToAll = scanFlowModelToParse.ApplicableToAll,
                ScanFlowFtpSettings = null,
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
                    DestinationType = ParseDestinationType(scanFlowModelToParse.Destination.Destination),
                    FtpFolderPath = String.Empty,
                    IntegrationBehavior = new ScanFlowIntegrationBehavior
                    {
                        Enabled = scanFlowModelToParse.Destination.IntegrationBehavior.Enabled,
                        IntegrationFolderPath = scanFlowModelToParse.Destination.IntegrationBehavior.BatchDestinationPath,
                        IntegrationFtpFolderPath = String.Empty,
                        IntegrationDestinationType = IntegrationDestinationType.Folder,
                    }
                }
            };

            // Tags and steps are parsed after the initializer because they point back to scanFlow,
            // and the variable cannot be used inside its own object initializer.
            scanFlow.Destination.IntegrationBehavior.XMLTags = ParseScanFlowXmlTags(scanFlowModelToParse.Destination.IntegrationBehavior.Tags, scanFlow);
            scanFlow.Steps = ParseScanFlowSteps(scanFlowModelToParse.Steps, scanFlow);

            return scanFlow;
        }

        /// <summary>
        /// Builds one step subtype per input step, chosen by Type. Input order is kept, and Order
        /// is copied, not recomputed. A null sequence gives an empty list.
        /// </summary>
        private List<ScanFlowStep> ParseScanFlowSteps(IEnumerable<tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.IStep> stepsToParse, ScanFlow scanFlow)
        {
            List<ScanFlowStep> scanFlowsSteps = new List<ScanFlowStep>();

            if (stepsToParse != null)
            {
                foreach (tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.IStep stepToCast in stepsToParse)
                {

                    if (stepToCast.Type == tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.StepTypes.InstructionToUser)
                    {
                        scanFlowsSteps.Add(new ScanFlowInstructionToUserStep()
                        {
                            PrimaryKeyDC = stepToCast.ID,
                            Instruction = stepToCast.Instruction,
                            Order = stepToCast.Order,
                            ScanFlow = scanFlow
                        });
                    }
                    else if (stepToCast.Type == tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.StepTypes.Text)
                    {
                        // For text and numeric steps, HasDigitalization is true exactly when
                        // DigitalizationFileSettings is present. When it is absent,
                        // AutomaticFileName becomes false and CustomFileName becomes empty.
                        scanFlowsSteps.Add(new ScanFlowTextStep()
                        {
                            PrimaryKeyDC = stepToCast.ID,
                            Title = stepToCast.Title,
                            Identification = stepToCast.Identification,
                            HasDigitalization = stepToCast.DigitalizationFileSettings != null ? true : false,
                            AutomaticFileName = stepToCast.DigitalizationFileSettings != null ? stepToCast.DigitalizationFileSettings.AutomaticFileName : false,
                            CustomFileName = stepToCast.DigitalizationFileSettings != null ? stepToCast.DigitalizationFileSettings.CustomFileName : String.Empty,
                            Order = stepToCast.Order,
                            ScanFlow = scanFlow
                        });
                    }
                    else if (stepToCast.Type == tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.StepTypes.Numeric)
                    {
                        // Numeric steps are built the same way as text steps; only the concrete
                        // type differs.
                        scanFlowsSteps.Add(new ScanFlowNumericStep()
                        {
                            PrimaryKeyDC = stepToCast.ID,
                            Title = stepToCast.Title,
                            Identification = stepToCast.Identification,
                            HasDigitalization = stepToCast.DigitalizationFileSettings != null ? true : false,
                            AutomaticFileName = stepToCast.DigitalizationFileSettings != null ? stepToCast.DigitalizationFileSettings.AutomaticFileName : false,
                            CustomFileName = stepToCast.DigitalizationFileSettings != null ? stepToCast.DigitalizationFileSettings.CustomFileName : String.Empty,
                            Order = stepToCast.Order,
                            ScanFlow = scanFlow
                        });
                    }
                    else if (stepToCast.Type == tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.StepTypes.Digitalization)
                    {
                        // A digitalization step must have file settings. Without them it throws
                        // ArgumentNullException, which ends the whole flow and, through
                        // GetScanFlows, the whole list.
                        if (stepToCast.DigitalizationFileSettings == null)
                        {
                            throw new ArgumentNullException("DigitalizationFileSettings", "ScanFlowDigitalizationStep must have valid digitalization settings");
                        }
                        scanFlowsSteps.Add(new ScanFlowDigitalizationStep()
                        {
                            PrimaryKeyDC = stepToCast.ID,
                            Title = stepToCast.Title,
                            Identification = stepToCast.Identification,
                            AutomaticFileName = stepToCast.DigitalizationFileSettings.AutomaticFileName,
                            CustomFileName = stepToCast.DigitalizationFileSettings.CustomFileName,
                            Order = stepToCast.Order,
                            ScanFlow = scanFlow
                        });
                    }
                    else {
                        // Any Type other than the four handled above throws, so a new server step
                        // type cannot be skipped silently.
                        throw new InvalidEnumArgumentException("Invalid ScanFlowStep Type");
                    }
                }
            }

            return scanFlowsSteps;
        }

        /// <summary>
        /// Each tag is cast to the concrete TagModel, so an ITag of another type throws
        /// InvalidCastException. A null sequence gives an empty list, and every tag keeps a
        /// back-reference to the flow.
        /// </summary>
        private List<ScanFlowXMLTag> ParseScanFlowXmlTags(IEnumerable<tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.ITag> tagsToParse, ScanFlow scanFlow)
        {
            List<ScanFlowXMLTag> scanFlowTags = new List<ScanFlowXMLTag>();

            if (tagsToParse != null)
            {
                foreach (var tagToParse in tagsToParse)
                {
                    var castedTag = (TagModel)tagToParse;

                    scanFlowTags.Add(new ScanFlowXMLTag()
                    {
                        Key = castedTag.Key,
                        Value = castedTag.Value,
                        ScanFlow = scanFlow
                    });
                }
            }

            return scanFlowTags;
        }

        /// <summary>
        /// Maps by name: Ftp to Ftp, Local to DefaultFolder and SemDestino to None. Any other
        /// value, including an undefined number, throws.
        /// </summary>
        private DestinationType ParseDestinationType(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.DestinationTypes destination)
        {
            switch (destination)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.DestinationTypes.Ftp:
                    return DestinationType.Ftp;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.DestinationTypes.Local:
                    return DestinationType.DefaultFolder;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.DestinationTypes.SemDestino:
                    return DestinationType.None;
                default:
                    throw new InvalidEnumArgumentException("Invalid value on ScanFlow DestinationType");
            }
        }

        /// <summary>
        /// The two enums use different names (Black_White to BlackAndWhite, GreyScale to GrayScale,
        /// Colored to Color), so the switch translates by name instead of casting numeric values.
        /// </summary>
        private ColorMode ParseColorMode(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.ColorMode colorMode)
        {
            switch (colorMode)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.ColorMode.Black_White:
                    return ColorMode.BlackAndWhite;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.ColorMode.GreyScale:
                    return ColorMode.GrayScale;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.ColorMode.Colored:
                    return ColorMode.Color;
                default:
                    throw new InvalidEnumArgumentException("Invalid value on ScanFlow ColorMode");
            }
        }

        /// <summary>
        /// Only Simplex and Duplex are mapped; any other value throws and ends the parse of the
        /// flow.
        /// </summary>
        private ScanMode ParseScanMode(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.ScanMode scanMode)
        {
            switch (scanMode)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.ScanMode.Simplex:
                    return ScanMode.Simplex;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.ScanMode.Duplex:
                    return ScanMode.Duplex;
                default:
                    throw new InvalidEnumArgumentException("Invalid value on ScanFlow ScanMode");
            }
        }

        /// <summary>
        /// Only Portrait and Landscape are mapped; any other value throws.
        /// </summary>
        private Orientation ParseOrientation(tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.Orientation orientation)
        {
            switch (orientation)
            {
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.Orientation.Portrait:
                    return Orientation.Portrait;
                case tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.Orientation.Landscape:
                    return Orientation.Landscape;
                default:
                    throw new InvalidEnumArgumentException("Invalid value on ScanFlow Orientation");
            }
        }
    }
}
