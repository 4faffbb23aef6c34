/*
 * Connects incoming scan requests to the domain services. It builds the JSON list of scan flows a
 * user may run, and passes batch start, cancel, commit and file-save requests on to the batch
 * service. To build the list, it decrypts the credentials when they are flagged as encrypted,
 * trims the logon and remaps the domain through the domain rules. It then fetches and groups the
 * flows, drops flows with unsupported destinations or integration, drops groups left empty, and
 * sorts the groups with the catch-all group last. Private Parse and Get helpers turn domain types
 * into this layer's models, and their enum switches throw on unknown values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands.Enums;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Enums;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models;
using JalvaTec.tormeTro.Host.Domain.HttpModule;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using ColorMode = JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Enums.ColorMode;
using ScanMode = JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Enums.ScanMode;
using Orientation = JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Enums.Orientation;
using DestinationType = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.DestinationType;
using ScanFlowBatch = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.ScanFlowBatch;
using ScanFlowBatchFile = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.ScanFlowFile;
using IScanFlowBatchesService = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.IScanFlowBatchesService;
using IntegrationDestinationType = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.IntegrationDestinationType;
using BatchDestinationType = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.BatchDestinationType;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1
{
    public class ScanFlowsManager
    {
        /// <summary>
        /// Compared without regard to case in OrderScanFlowGroupModelList; the group with this name
        /// is always moved to the end of the list.
        /// </summary>
        private const string OTHER_FLOWS_GROUP_NAME = @"@@OtherFlows";

        /// <summary>
        /// The three services come from the constructor and are never reassigned; the manager keeps
        /// no other state between calls.
        /// </summary>
        private readonly IScanFlowsService _scanFlowsService;
        private readonly IScanFlowBatchesService _scanFlowBatchesService;
        private readonly IUserDomainRulesService _userDomainRulesService;

        public ScanFlowsManager(IScanFlowsService scanFlowsService,
            tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.IScanFlowBatchesService scanFlowBatchesService,
            IUserDomainRulesService userDomainRulesService)
        {
            _userDomainRulesService = userDomainRulesService;
            _scanFlowsService = scanFlowsService;
            _scanFlowBatchesService = scanFlowBatchesService;
        }

        /// <summary>
        /// Returns the serialized ScanFlowDataModel for one user. It changes the passed credential
        /// in place (decrypted, trimmed, domain remapped), so the caller sees the changed values
        /// afterwards.
        /// </summary>
        public string GetScanFlows(AccessUserCredential userCredential)
        {
            //decriptografar dados recebidos do jobTicket
            if(userCredential.encryptSerialization)
            { 
                // Decryption runs first so that the trim and the domain rule that follow work on
                // plain text rather than on the encrypted strings.
                userCredential.logon = CryptoRijndaelManagedHelper.Decrypt(userCredential.logon);
                userCredential.domainName = CryptoRijndaelManagedHelper.Decrypt(userCredential.domainName);
            }

            // Only the logon is trimmed, not the domain name; a null logon throws here.
            userCredential.logon = userCredential.logon.Trim();

            //aplicar reegras de alteração de domínios
            userCredential.domainName = this._userDomainRulesService.GetRuleDomainName(userCredential.domainName);

            // Flows are looked up with the domain name after the domain rule has remapped it and
            // with the trimmed logon, so both earlier steps decide which flows come back.
            var scanFlows = this._scanFlowsService.GetScanFlows(userCredential.domainName, userCredential.logon);
            // Each grouping's Key becomes the GroupName of one output group.
            var groupedScanflowsEnumerable = this._scanFlowsService.GroupScanFlowsByGroupName(scanFlows);
            var scanFlowGroupModelList = new List<ScanFlowGroupModel>();

            foreach (var orderedScanFlowByGroupName in groupedScanflowsEnumerable)
            {
                var scanFlowGroupModel = new ScanFlowGroupModel();
                scanFlowGroupModel.GroupName = orderedScanFlowByGroupName.Key;

                foreach (var scanFlow in orderedScanFlowByGroupName)
                {
                    // A flow is kept only if its destination type is DefaultFolder, Email or
                    // UserFolder and its integration is off or targets a folder; other flows are
                    // skipped without notice. Because of &&, the integration check runs only for
                    // valid destinations.
                    if (this.IsDestinationValid(scanFlow.Destination) && this.IsIntegrationValid(scanFlow.Destination.IntegrationBehavior))
                    {
                        scanFlowGroupModel.ScanFlows.Add(this.ParseScanFlow(scanFlow));
                    }
                }

                // A group whose flows were all filtered out is not added, so the client never
                // receives an empty group.
                if (scanFlowGroupModel.ScanFlows.Any())
                {
                    scanFlowGroupModelList.Add(scanFlowGroupModel);
                }
            }

            // Settings are read once per call and do not depend on the user.
            var scanFlowSettings = this._scanFlowsService.GetScanFlowSettings();
            var scanFlowSettingsModel = this.ParseScanFlowSettings(scanFlowSettings);

            var scanFlowDataModel = new ScanFlowDataModel { ScanFlowSettings = scanFlowSettingsModel };
            // Groups are added only after sorting, so the JSON lists them by name with the
            // catch-all group last.
            scanFlowDataModel.ScanFlowGroupModels.AddRange(this.OrderScanFlowGroupModelList(scanFlowGroupModelList));

            return JsonConvert.SerializeObject(scanFlowDataModel);
        }

        /// <summary>
        /// Remaps the command's domain name in place, converts the command into a domain batch,
        /// starts it, and returns the new batch ID wrapped in a StartBatchModel as JSON.
        /// </summary>
        public string StartScanFlowBatch(StartBatchCommand startBatchCommand)
        {
            //aplicar reegras de alteração de domínios
            startBatchCommand.DomainName = this._userDomainRulesService.GetRuleDomainName(startBatchCommand.DomainName);

            // If the destination value is unknown, ParseDestinationType throws
            // InvalidEnumArgumentException before the batch service is called, so no batch is
            // started.
            ScanFlowBatch scanFlowBatch = ParseStartBatchCommand(startBatchCommand);
            Guid startBatchCommandId = this._scanFlowBatchesService.StartScanFlowBatch(scanFlowBatch);

            StartBatchModel startBatchModel = new StartBatchModel { ScanFlowBatchID = startBatchCommandId };
            return JsonConvert.SerializeObject(startBatchModel);
        }

        public void CancelScanFlowBatch(Commands.ScanFlowBatchCommand cancelScanFlowBatchCommand)
        {
            this._scanFlowBatchesService.CancelScanFlowBatch(cancelScanFlowBatchCommand.ScanFlowBatchID);
        }

        public void CommitScanFlowBatchFiles(Commands.FilesCommitedStatusBatchCommand filesCommitStatusBatchCommand)
        {
            // Only the batch ID and the destination come from the command; the last two arguments
            // are always empty strings here.
            this._scanFlowBatchesService.CommitScanFlowBatchFiles(filesCommitStatusBatchCommand.ScanFlowBatchID, filesCommitStatusBatchCommand.Destination, "", "");
        }

        /// <summary>
        /// The command is first turned into a domain file record; httpFile defaults to null and is
        /// passed on unchanged.
        /// </summary>
        public void SaveScanFlowFile(ScanFlowFileCommand scanFlowFileCommand, HttpFile httpFile = null)
        {
            ScanFlowBatchFile scanFlowFile = ParseNewScanFlowFile(scanFlowFileCommand);
            this._scanFlowBatchesService.SaveFile(scanFlowFile, httpFile);
        }

        /// <summary>
        /// Maps each of the three command destination values one-to-one onto the batch enum; any
        /// other value, such as an out-of-range integer cast to the enum, throws.
        /// </summary>
        private BatchDestinationType ParseDestinationType(Commands.Enums.DestinationType destinationType)
        {
            switch (destinationType)
            {
                case Commands.Enums.DestinationType.DefaultFolder:
                    return BatchDestinationType.DefaultFolder;
                case Commands.Enums.DestinationType.UserFolder:
                    return BatchDestinationType.UserFolder;
                case Commands.Enums.DestinationType.Email:
                    return BatchDestinationType.Email;
                default:
                    throw new InvalidEnumArgumentException("Invalid value on StartBatchCommand DestinationType");
            }
        }

        /// <summary>
        /// Copies the command fields straight across. The domain name should already be remapped,
        /// which StartScanFlowBatch does before calling this.
        /// </summary>
        private ScanFlowBatch ParseStartBatchCommand(StartBatchCommand startBatchCommand)
        {
            return new ScanFlowBatch
            {
                DomainName = startBatchCommand.DomainName,
                UserLogon = startBatchCommand.Logon,
                DestinationType = ParseDestinationType(startBatchCommand.DestinationType),
                ScanFlowID = startBatchCommand.ScanFlowID,
                PrinterSerialNumber = startBatchCommand.PrinterSerialNumber
            };
        }

        /// <summary>
        /// User and password come from the settings' encrypted getters only when authentication is
        /// on; otherwise both are empty strings, and the getters are not called.
        /// </summary>
        private ScanFlowSettingsModel ParseScanFlowSettings(ScanFlowSettings scanFlowSettings)
        {
            return new ScanFlowSettingsModel
            {
                SharedFolder = scanFlowSettings.SharedFolder,
                UseAthentication = scanFlowSettings.UseAuthentication,
                AuthenticationUser = scanFlowSettings.UseAuthentication ? scanFlowSettings.GetEncryptedUser() : string.Empty,
                AuthenticationPassword = scanFlowSettings.UseAuthentication ? scanFlowSettings.GetEncryptedPassword() : string.Empty
            };
        }

        /// <summary>
        /// Copies a domain flow into the client model. It reads ScanProperties, Destination and
        /// IntegrationBehavior without null checks, and an enum value the helpers do not map throws
        /// and ends the whole GetScanFlows call.
        /// </summary>
        private ScanFlowModel ParseScanFlow(_360.Domain.ScanFlowModule.ScanFlow scanFlow)
        {
            // DestinationType is sent as an int through GetHashCode, which for an int-backed enum
            // gives its underlying value. XML tags and steps go through helpers that return an
            // empty list for null input.
            return new ScanFlowModel
            {
                ScanFlowID = scanFlow.ScanFlowID,
                Name = scanFlow.Name,
                ScanProperties = new ScanPropertiesModel
                {
                    ColorMode = GetScanFlowPropertiesColorMode(scanFlow.ScanProperties.ColorMode),
                    ChangeableColorMode = scanFlow.ScanProperties.ChangeableColorMode,
                    DigitalizationQuality = scanFlow.ScanProperties.DigitalizationQuality,
                    ChangeableDigitalizationQuality = scanFlow.ScanProperties.ChangeableDigitalizationQuality,
                    Orientation = GestScanFlowPropertiesOrientation(scanFlow.ScanProperties.Orientation),
                    ChangeableOrientation = scanFlow.ScanProperties.ChangeableOrientation,
                    PaperSize = scanFlow.ScanProperties.PaperSize,
                    ChangeablePaperSize = scanFlow.ScanProperties.ChangeablePaperSize,
                    KeepBlankPages = scanFlow.ScanProperties.KeepBlankPages,
                    ChangeableKeepBlankPages = scanFlow.ScanProperties.ChangeableKeepBlankPages,
                    ScanMode = GetScanFlowPropertiesPrintMode(scanFlow.ScanProperties.ScanMode),
                    ChangeableScanMode = scanFlow.ScanProperties.ChangeableScanMode
                },
                Destination = new ScanFlowDestinationModel
                {
                    DefaultFolderPath = scanFlow.Destination.DefaultFolderPath,
                    DestinationType = scanFlow.Destination.DestinationType.GetHashCode(),
                    IntegrationBehavior = new ScanFlowIntegrationBehaviorModel
                    {
                        GenerateXML = scanFlow.Destination.IntegrationBehavior.Enabled,
                        XMLDestinationPath = scanFlow.Destination.IntegrationBehavior.IntegrationFolderPath,
                        XMLTags = ParseXmlTags(scanFlow.Destination.IntegrationBehavior.XMLTags)
                    }
                },
                Steps = ParseScanFlowSteps(scanFlow.Steps)
            };
        }

        /// <summary>
        /// Maps Simplex and Duplex only; any other value throws rather than skipping the flow, so
        /// one bad flow makes GetScanFlows fail for that user.
        /// </summary>
        private ScanMode GetScanFlowPropertiesPrintMode(_360.Domain.ScanFlowModule.ScanMode printMode)
        {
            switch (printMode)
            {
                case _360.Domain.ScanFlowModule.ScanMode.Simplex:
                    return ScanMode.Simplex;
                case _360.Domain.ScanFlowModule.ScanMode.Duplex:
                    return ScanMode.Duplex;
                default:
                    throw new InvalidEnumArgumentException("Invalid value on scan flow PrintMode");
            }
        }

        /// <summary>
        /// Maps Portrait and Landscape only; any other value throws and stops the whole flow
        /// listing.
        /// </summary>
        private Orientation GestScanFlowPropertiesOrientation(_360.Domain.ScanFlowModule.Orientation orientation)
        {
            switch (orientation)
            {
                case _360.Domain.ScanFlowModule.Orientation.Portrait:
                    return Orientation.Portrait;
                case _360.Domain.ScanFlowModule.Orientation.Landscape:
                    return Orientation.Landscape;
                default:
                    throw new InvalidEnumArgumentException("Invalid value on scan flow Orientation");
            }
        }

        /// <summary>
        /// Maps the three color modes one-to-one; any other value throws and stops the whole flow
        /// listing.
        /// </summary>
        private ColorMode GetScanFlowPropertiesColorMode(_360.Domain.ScanFlowModule.ColorMode colorMode)
        {
            switch (colorMode)
            {
                case _360.Domain.ScanFlowModule.ColorMode.BlackAndWhite:
                    return ColorMode.BlackAndWhite;
                case _360.Domain.ScanFlowModule.ColorMode.GrayScale:
                    return ColorMode.GrayScale;
                case _360.Domain.ScanFlowModule.ColorMode.Color:
                    return ColorMode.Color;
                default:
                    throw new InvalidEnumArgumentException("Invalid value on scan flow ColorMode");
            }
        }

        /// <summary>
        /// Converts each domain step by checking its runtime type in a fixed order (instruction,
        /// text, numeric, digitalization) and sets Type to 1 through 4. Null or empty input gives
        /// an empty list, never null.
        /// </summary>
        private List<ScanFlowStepModel> ParseScanFlowSteps(List<ScanFlowStep> stepsToParse)
        {
            var steps = new List<ScanFlowStepModel>();

            if (stepsToParse != null && stepsToParse.Any())
            {
                foreach (var scanFlowBatchServiceStep in stepsToParse)
                {
                    var scanFlowControllerStep = new ScanFlowStepModel();

                    // The checks run in this order, so a step object that matches an earlier type
                    // never reaches the later checks.
                    ScanFlowInstructionToUserStep instructionStep = scanFlowBatchServiceStep as ScanFlowInstructionToUserStep;
                    if (instructionStep != null)
                    {
                        scanFlowControllerStep.Type = 1;
                        scanFlowControllerStep.Instruction = instructionStep.Instruction;
                    }
                    else
                    {
                        ScanFlowTextStep textStep = scanFlowBatchServiceStep as ScanFlowTextStep;

                        if (textStep != null)
                        {
                            scanFlowControllerStep.Type = 2;
                            scanFlowControllerStep.Title = textStep.Title;
                            scanFlowControllerStep.Identification = textStep.Identification;
                            scanFlowControllerStep.HasDigitalization = textStep.HasDigitalization;
                            scanFlowControllerStep.AutomaticFileName = textStep.AutomaticFileName;
                            scanFlowControllerStep.CustomFileName = textStep.CustomFileName;
                        }
                        else
                        {
                            ScanFlowNumericStep numericStep = scanFlowBatchServiceStep as ScanFlowNumericStep;
                            if (numericStep != null)
                            {
                                scanFlowControllerStep.Type = 3;
                                scanFlowControllerStep.Title = numericStep.Title;
                                scanFlowControllerStep.Identification = numericStep.Identification;
                                scanFlowControllerStep.HasDigitalization = numericStep.HasDigitalization;
                                scanFlowControllerStep.AutomaticFileName = numericStep.AutomaticFileName;
                                scanFlowControllerStep.CustomFileName = numericStep.CustomFileName;
                            }
                            else
                            {
                                // A step that matches none of the four types is still added, with
                                // Type 0, no text fields and only Order set.
                                ScanFlowDigitalizationStep digitalizationStep = scanFlowBatchServiceStep as ScanFlowDigitalizationStep;
                                if (digitalizationStep != null)
                                {
                                    // Digitalization steps leave HasDigitalization at false; with
                                    // Type 4 the field is also not serialized.
                                    scanFlowControllerStep.Type = 4;
                                    scanFlowControllerStep.Title = digitalizationStep.Title;
                                    scanFlowControllerStep.Identification = digitalizationStep.Identification;

                                    scanFlowControllerStep.AutomaticFileName = digitalizationStep.AutomaticFileName;
                                    scanFlowControllerStep.CustomFileName = digitalizationStep.CustomFileName;
                                }
                            }
                        }
                    }

                    // Order is copied for every step, including unmatched ones, because the list
                    // is sorted on it below.
                    scanFlowControllerStep.Order = scanFlowBatchServiceStep.Order;
                    steps.Add(scanFlowControllerStep);
                }
            }

            // OrderBy is a stable sort, so steps with equal Order keep their input order; for
            // example, orders 2, 1, 2 come out as 1, 2, 2, with the two 2s in their original
            // order.
            return steps.OrderBy(s => s.Order).ToList();
        }

        /// <summary>
        /// Copies each key/value pair. Null or empty input gives an empty list, so XMLTags in the
        /// output is never null.
        /// </summary>
        private List<ScanFlowTagModel> ParseXmlTags(List<ScanFlowXMLTag> xmlTags)
        {
            var tags = new List<ScanFlowTagModel>();
            if (xmlTags != null && xmlTags.Any())
            {
                foreach (ScanFlowXMLTag tagBatchService in xmlTags)
                {
                    tags.Add(new ScanFlowTagModel { Key = tagBatchService.Key, Value = tagBatchService.Value });
                }
            }

            return tags;
        }

        /// <summary>
        /// DestinationFileName starts out equal to FileName; the batch ID and file type are copied
        /// straight from the command.
        /// </summary>
        private ScanFlowBatchFile ParseNewScanFlowFile(ScanFlowFileCommand scanFlowFileCommand)
        {
            var file = new ScanFlowBatchFile
            {
                ScanFlowBatchID = scanFlowFileCommand.ScanFlowBatchID,
                FileName = scanFlowFileCommand.FileName,
                DestinationFileName = scanFlowFileCommand.FileName,
                Type = scanFlowFileCommand.FileType                
            };
            return file;
        }

        private List<ScanFlowGroupModel> OrderScanFlowGroupModelList(List<ScanFlowGroupModel> scanFlowGroupModels)
        {
            var groupModelList = new List<ScanFlowGroupModel>(scanFlowGroupModels.OrderBy(sg => sg.GroupName));

            // Find returns only the first match, so when several groups' names match the constant
            // while ignoring case, only one of them is moved.
            var otherFlowsGroupModel = groupModelList.Find(sfg => string.Equals(sfg.GroupName, OTHER_FLOWS_GROUP_NAME, StringComparison.InvariantCultureIgnoreCase));
            if (otherFlowsGroupModel != null)
            {
                groupModelList.Remove(otherFlowsGroupModel);
                groupModelList.Add(otherFlowsGroupModel);
            }
            return groupModelList;
        }

        /// <summary>
        /// Any destination type other than these three makes the flow invisible to the client; a
        /// null destination throws.
        /// </summary>
        private bool IsDestinationValid(ScanFlowDestination destination)
        {
            return destination.DestinationType == DestinationType.DefaultFolder || destination.DestinationType == DestinationType.Email || destination.DestinationType == DestinationType.UserFolder;
        }

        /// <summary>
        /// Called only after IsDestinationValid has passed; a null integrationBehavior throws here.
        /// </summary>
        private bool IsIntegrationValid(ScanFlowIntegrationBehavior integrationBehavior)
        {
            // Integration is accepted when disabled, or when enabled with a (Samba) folder target.
            return !integrationBehavior.Enabled || (integrationBehavior.Enabled && integrationBehavior.IntegrationDestinationType == IntegrationDestinationType.Folder);
        }
    }
}
