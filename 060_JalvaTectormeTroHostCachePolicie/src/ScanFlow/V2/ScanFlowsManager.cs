/*
 * Serves scan flow data to a device client and passes batch lifecycle calls on to domain services.
 * GetScanFlows normalises the caller's logon and domain and fetches that user's flows grouped by
 * name. It keeps only flows whose destination is a default folder, user folder, e-mail or FTP,
 * converts them to transport models, and returns them with the shared-folder settings, groups
 * sorted by name and the "@@OtherFlows" group last. The batch methods (start, save file, commit
 * files, cancel) each first validate their command with a FluentValidation validator and throw
 * BadRequest on failure, then map the command to a domain object and hand it to the batch service.
 * Beyond the three injected services the manager keeps no state between calls.
 */
using FluentValidation.Results;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Commands;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Exceptions.Errors;
using JalvaTec.tormeTro.Host.Domain.HttpModule;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2
{
    public class ScanFlowsManager
    {
        /// <summary>
        /// Matched case-insensitively by OrderScanFlowGroupModelList, which places the group with
        /// this name after all others whatever its alphabetical position.
        /// </summary>
        private const string OTHER_FLOWS_GROUP_NAME = "@@OtherFlows";
        /// <summary>
        /// GetScanFlows uses the flows service; the batch methods use the batch service;
        /// GetScanFlows and StartScanFlowBatch use the domain rules service to map domain names.
        /// </summary>
        private readonly IScanFlowsService _scanFlowsService;
        private readonly IScanFlowBatchesService _scanFlowBatchesService;
        private readonly IUserDomainRulesService _userDomainRulesService;

        public ScanFlowsManager(
            IScanFlowsService scanFlowsService,
            IScanFlowBatchesService scanFlowBatchesService,
            IUserDomainRulesService userDomainRulesService)
        {
            _userDomainRulesService = userDomainRulesService;
            _scanFlowsService = scanFlowsService;
            _scanFlowBatchesService = scanFlowBatchesService;
        }

        /// <summary>
        /// Mutates the credential passed in: afterwards its logon and domainName hold the
        /// decrypted, trimmed and rule-mapped values, so a caller reusing the object must not
        /// decrypt it again. Every exception in the body, including decryption errors and enum
        /// mapping failures, is rethrown as an ErrorException with InternalServerError and the
        /// original message.
        /// </summary>
        public ScanFlowDataModel GetScanFlows(AccessUserCredential userCredential)
        {
            try
            {
                // When the flag is set, both logon and domain arrive encrypted and must be
                // decrypted before trimming or mapping; otherwise they are used as sent.
                if (userCredential.encryptSerialization)
                {
                    userCredential.logon = CryptoRijndaelManagedHelper.Decrypt(userCredential.logon);
                    userCredential.domainName = CryptoRijndaelManagedHelper.Decrypt(userCredential.domainName);
                }

                // Trimming comes after decryption so it acts on the plain logon; a null logon
                // throws here and is reported as InternalServerError.
                userCredential.logon = userCredential.logon.Trim();
                // The domain name is replaced by the rules service's mapping before it is used to
                // look up flows.
                userCredential.domainName = _userDomainRulesService.GetRuleDomainName(userCredential.domainName);

                var scanFlows = _scanFlowsService.GetScanFlows(userCredential.domainName, userCredential.logon);
                var scanFlowsGroupedByGroupName = _scanFlowsService.GroupScanFlowsByGroupName(scanFlows);

                var scanFlowsListModel = new List<ScanFlowGroupModel>();

                // Each grouping's Key becomes the group name. A group left with no flows that pass
                // IsDestinationValid is not added, so the result never holds an empty group; e.g.
                // a group whose only flow goes to Api is dropped entirely.
                foreach (var scanFlowGroup in scanFlowsGroupedByGroupName)
                {
                    var scanFlowGroupModel = new ScanFlowGroupModel();

                    scanFlowGroupModel.GroupName = scanFlowGroup.Key;

                    foreach (var scanFlow in scanFlowGroup)
                    {
                        if (IsDestinationValid(scanFlow.Destination))
                        {
                            scanFlowGroupModel.ScanFlows.Add(ParseScanFlow(scanFlow));
                        }
                    }

                    if (scanFlowGroupModel.ScanFlows.Any())
                    {
                        scanFlowsListModel.Add(scanFlowGroupModel);
                    }
                }

                // Settings are read once per call and do not depend on the user.
                var scanFlowSettings = _scanFlowsService.GetScanFlowSettings();
                var scanFlowSettingsModel = ParseScanFlowSettings(scanFlowSettings);

                var scanFlowDataModel = new ScanFlowDataModel
                {
                    ScanFlowSettings = scanFlowSettingsModel
                };

                // Adds to the list created by the ScanFlowDataModel constructor, in the order
                // produced by OrderScanFlowGroupModelList.
                scanFlowDataModel.ScanFlowGroupModels.AddRange(OrderScanFlowGroupModelList(scanFlowsListModel));

                return scanFlowDataModel;
            }
            catch (Exception ex)
            {
                throw new ErrorException(ex.Message, ex, ErrorCode.InternalServerError);
            }
        }

        /// <summary>
        /// Validation runs before the try block, so an invalid command surfaces as BadRequest
        /// instead of being rewrapped. Failures in domain mapping, destination type conversion or
        /// the batch service become InternalServerError. Returns the ID the batch service assigns.
        /// </summary>
        public StartBatchModel StartScanFlowBatch(StartBatchCommand startBatchCommand)
        {
            var validation = new StartBatchCommandValidator().Validate(startBatchCommand);

            if (!validation.IsValid)
            {
                throw new ErrorException(validation.ToString(), ErrorCode.BadRequest);
            }

            try
            {
                // Overwrites DomainName on the caller's command, so ParseStartBatchCommand copies
                // the mapped name rather than the one sent.
                startBatchCommand.DomainName = _userDomainRulesService.GetRuleDomainName(startBatchCommand.DomainName);

                var scanFlowBatch = ParseStartBatchCommand(startBatchCommand);

                var scanFlowBatchID = _scanFlowBatchesService.StartScanFlowBatch(scanFlowBatch);

                return new StartBatchModel()
                {
                    ScanFlowBatchID = scanFlowBatchID
                };
            }
            catch (Exception ex)
            {
                throw new ErrorException(ex.Message, ex, ErrorCode.InternalServerError);
            }
        }

        /// <summary>
        /// Validates the command, maps the device and user details, and asks the batch service to
        /// commit files for the given batch and destination. There is no try block here, so
        /// exceptions from mapping or the service propagate as thrown rather than as
        /// InternalServerError.
        /// </summary>
        public void CommitScanFlowBatchFiles(FilesCommitedStatusBatchCommand filesCommitStatusBatchCommand)
        {
            var validation = new FilesCommitedStatusBatchCommandValidator().Validate(filesCommitStatusBatchCommand);

            if (!validation.IsValid)
            {
                throw new ErrorException(validation.ToString(), ErrorCode.BadRequest);
            }

            var device = ParseDevice(filesCommitStatusBatchCommand);

            _scanFlowBatchesService.CommitScanFlowBatchFiles(device, filesCommitStatusBatchCommand.ScanFlowBatchID, filesCommitStatusBatchCommand.Destination);
        }

        /// <summary>
        /// httpFile is optional and reaches the batch service as given, null included. The command
        /// supplies the batch ID, both file names and the file type. Service exceptions propagate
        /// unwrapped.
        /// </summary>
        public void SaveScanFlowFile(ScanFlowFileCommand scanFlowFileCommand, HttpFile httpFile = null)
        {
            var validation = new ScanFlowFileCommandValidator().Validate(scanFlowFileCommand);

            if (!validation.IsValid)
            {
                throw new ErrorException(validation.ToString(), ErrorCode.BadRequest);
            }

            var scanFlowFile = ParseNewScanFlowFile(scanFlowFileCommand);

            _scanFlowBatchesService.SaveFile(scanFlowFile, httpFile);
        }

        /// <summary>
        /// After validation the batch is cancelled by its ID alone; service exceptions propagate
        /// unwrapped.
        /// </summary>
        public void CancelScanFlowBatch(ScanFlowBatchCommand cancelScanFlowBatchCommand)
        {
            var validation = new ScanFlowBatchCommandValidator().Validate(cancelScanFlowBatchCommand);

            if (!validation.IsValid)
            {
                throw new ErrorException(validation.ToString(), ErrorCode.BadRequest);
            }

            _scanFlowBatchesService.CancelScanFlowBatch(cancelScanFlowBatchCommand.ScanFlowBatchID);
        }

        #region private methods
        
        /// <summary>
        /// Maps the command's destination enum to the batch domain enum member by member. Any value
        /// outside the five listed, such as an out-of-range integer cast to the enum, throws
        /// InvalidEnumArgumentException, which StartScanFlowBatch reports as InternalServerError.
        /// Unlike IsDestinationValid, this mapping accepts Api.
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

                case Commands.Enums.DestinationType.Api:
                    return BatchDestinationType.Api;

                case Commands.Enums.DestinationType.Ftp:
                    return BatchDestinationType.Ftp;

                default:
                    throw new InvalidEnumArgumentException("Invalid value on StartBatchCommand DestinationType");
            }
        }

        /// <summary>
        /// This mapping sets PrinterSerialNumber to an empty string instead of taking it from the
        /// command.
        /// </summary>
        private ScanFlowBatch ParseStartBatchCommand(StartBatchCommand startBatchCommand)
        {
            return new ScanFlowBatch
            {
                DomainName = startBatchCommand.DomainName,
                UserLogon = startBatchCommand.Logon,
                DestinationType = ParseDestinationType(startBatchCommand.DestinationType),
                ScanFlowID = startBatchCommand.ScanFlowID,
                PrinterSerialNumber = string.Empty
            };
        }

        private ScanFlowFile ParseNewScanFlowFile(ScanFlowFileCommand scanFlowFileCommand)
        {
            return new ScanFlowFile
            {
                ScanFlowBatchID = scanFlowFileCommand.ScanFlowBatchID,
                FileName = scanFlowFileCommand.FileName,
                DestinationFileName = scanFlowFileCommand.DestinationFileName,
                Type = scanFlowFileCommand.ScanFlowFileType
            };
        }

        /// <summary>
        /// Copies the device fields from the nested Device object, which throws if Device is null,
        /// and takes user identity from the command itself. DeviceType is converted by a cast that
        /// carries the numeric value across unchanged, so the two DeviceType enums must keep
        /// matching numbers.
        /// </summary>
        private ScanFlowDevice ParseDevice(FilesCommitedStatusBatchCommand filesCommitStatusBatchCommand)
        {
            return new ScanFlowDevice
            {
                AddressName = filesCommitStatusBatchCommand.Device.AddressName,
                SerialNumber = filesCommitStatusBatchCommand.Device.SerialNumber,
                Model = filesCommitStatusBatchCommand.Device.Model,
                Manufacturer = filesCommitStatusBatchCommand.Device.Manufacturer,
                DeviceType = (Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule.DeviceType)filesCommitStatusBatchCommand.Device.DeviceType,
                UserDomain = filesCommitStatusBatchCommand.UserDomain,
                UserLogon = filesCommitStatusBatchCommand.UserLogon
            };
        }

        /// <summary>
        /// Credentials come from GetEncryptedUser and GetEncryptedPassword only when
        /// UseAuthentication is true; otherwise both are empty strings, never null. The flag itself
        /// is copied into the model property UseAthentication.
        /// </summary>
        private ScanFlowSettingsModel ParseScanFlowSettings(ScanFlowSettings scanFlowSettings)
        {
            return new ScanFlowSettingsModel
            {
                SharedFolder = scanFlowSettings.SharedFolder,
                UseAthentication = scanFlowSettings.UseAuthentication,
                AuthenticationUser = scanFlowSettings.UseAuthentication ? scanFlowSettings.GetEncryptedUser() : String.Empty,
                AuthenticationPassword = scanFlowSettings.UseAuthentication ? scanFlowSettings.GetEncryptedPassword() : String.Empty
            };
        }

        /// <summary>
        /// ScanProperties, Destination and Destination.IntegrationBehavior are dereferenced
        /// directly, so a null in any of them throws, and GetScanFlows reports it as
        /// InternalServerError. Color mode, orientation and scan mode go through mappers that throw
        /// on unknown values. Destination enums are sent as their integer values, and XML tags and
        /// steps are converted by the helpers below.
        /// </summary>
        private ScanFlowModel ParseScanFlow(_360.Domain.ScanFlowModule.ScanFlow scanFlow)
        {
            return new ScanFlowModel
            {
                ScanFlowID = scanFlow.ScanFlowID,
                Name = scanFlow.Name,
                ScanProperties = new ScanPropertiesModel()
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
                Destination = new ScanFlowDestinationModel()
                {
                    DefaultFolderPath = scanFlow.Destination.DefaultFolderPath,
                    FtpFolderPath = scanFlow.Destination.FtpFolderPath,
                    DestinationType = (int)scanFlow.Destination.DestinationType,
                    IntegrationBehavior = new ScanFlowIntegrationBehaviorModel()
                    {
                        Enabled = scanFlow.Destination.IntegrationBehavior.Enabled,
                        IntegrationDestinationType = (int)scanFlow.Destination.IntegrationBehavior.IntegrationDestinationType,
                        IntegrationFolderPath = scanFlow.Destination.IntegrationBehavior.IntegrationFolderPath,
                        IntegrationFtpPath = scanFlow.Destination.IntegrationBehavior.IntegrationFtpFolderPath,
                        XMLTags = ParseXmlTags(scanFlow.Destination.IntegrationBehavior.XMLTags)
                    }
                },
                Steps = ParseScanFlowSteps(scanFlow.Steps)
            };
        }

        /// <summary>
        /// Always returns a list: null or empty input gives an empty list; otherwise there is one
        /// key/value model per tag, in input order.
        /// </summary>
        private List<ScanFlowTagModel> ParseXmlTags(List<ScanFlowXMLTag> xmlTags)
        {
            var tags = new List<ScanFlowTagModel>();

            if (xmlTags != null && xmlTags.Any())
            {
                foreach (var tag in xmlTags)
                {
                    tags.Add(new ScanFlowTagModel
                    {
                        Key = tag.Key,
                        Value = tag.Value
                    });
                }
            }

            return tags;
        }

        /// <summary>
        /// Maps Simplex and Duplex; any other value throws InvalidEnumArgumentException, which
        /// fails the whole GetScanFlows call.
        /// </summary>
        private Enums.ScanMode GetScanFlowPropertiesPrintMode(ScanMode printMode)
        {
            switch (printMode)
            {
                case ScanMode.Simplex:
                    return Enums.ScanMode.Simplex;

                case ScanMode.Duplex:
                    return Enums.ScanMode.Duplex;

                default:
                    throw new InvalidEnumArgumentException("Invalid value on scan flow PrintMode");
            }
        }

        /// <summary>
        /// Maps Portrait and Landscape; any other value throws InvalidEnumArgumentException.
        /// </summary>
        private Enums.Orientation GestScanFlowPropertiesOrientation(Orientation orientation)
        {
            switch (orientation)
            {
                case Orientation.Portrait:
                    return Enums.Orientation.Portrait;

                case Orientation.Landscape:
                    return Enums.Orientation.Landscape;

                default:
                    throw new InvalidEnumArgumentException("Invalid value on scan flow Orientation");
            }
        }

        /// <summary>
        /// Maps black-and-white, grayscale and color; any other value throws
        /// InvalidEnumArgumentException.
        /// </summary>
        private Enums.ColorMode GetScanFlowPropertiesColorMode(ColorMode colorMode)
        {
            switch (colorMode)
            {
                case ColorMode.BlackAndWhite:
                    return Enums.ColorMode.BlackAndWhite;
                case ColorMode.GrayScale:
                    return Enums.ColorMode.GrayScale;
                case ColorMode.Color:
                    return Enums.ColorMode.Color;
                default:
                    throw new InvalidEnumArgumentException("Invalid value on scan flow ColorMode");
            }
        }

        /// <summary>
        /// Flattens the step subclasses into one ScanFlowStepModel carrying a numeric Type code: 1
        /// for an instruction to the user, 2 for text, 3 for numeric, 4 for digitalization. Null or
        /// empty input yields an empty list.
        /// </summary>
        private List<ScanFlowStepModel> ParseScanFlowSteps(List<ScanFlowStep> stepsToParse)
        {
            var steps = new List<ScanFlowStepModel>();

            if (stepsToParse != null && stepsToParse.Any())
            {
                foreach (var step in stepsToParse)
                {
                    var stepModel = new ScanFlowStepModel();

                    // Only the instruction step carries Instruction; the other kinds carry title,
                    // identification and file-naming fields instead.
                    if (step is ScanFlowInstructionToUserStep)
                    {
                        var ScanFlowInstructionToUserStep = (ScanFlowInstructionToUserStep)step;
                        stepModel.Type = 1;
                        stepModel.Instruction = ScanFlowInstructionToUserStep.Instruction;
                    }
                    else if (step is ScanFlowTextStep)
                    {
                        ScanFlowTextStep ScanFlowTextStep = (ScanFlowTextStep)step;
                        stepModel.Type = 2;
                        stepModel.Title = ScanFlowTextStep.Title;
                        stepModel.Identification = ScanFlowTextStep.Identification;
                        stepModel.HasDigitalization = ScanFlowTextStep.HasDigitalization;
                        stepModel.AutomaticFileName = ScanFlowTextStep.AutomaticFileName;
                        stepModel.CustomFileName = ScanFlowTextStep.CustomFileName;
                    }
                    else if (step is ScanFlowNumericStep)
                    {
                        ScanFlowNumericStep ScanFlowNumericStep = (ScanFlowNumericStep)step;
                        stepModel.Type = 3;
                        stepModel.Title = ScanFlowNumericStep.Title;
                        stepModel.Identification = ScanFlowNumericStep.Identification;
                        stepModel.HasDigitalization = ScanFlowNumericStep.HasDigitalization;
                        stepModel.AutomaticFileName = ScanFlowNumericStep.AutomaticFileName;
                        stepModel.CustomFileName = ScanFlowNumericStep.CustomFileName;
                    }
                    else if (step is ScanFlowDigitalizationStep)
                    {
                        // HasDigitalization is not set for this kind, so it keeps the model's
                        // default value.
                        ScanFlowDigitalizationStep ScanFlowDigitalizationStep = (ScanFlowDigitalizationStep)step;
                        stepModel.Type = 4;
                        stepModel.Title = ScanFlowDigitalizationStep.Title;
                        stepModel.Identification = ScanFlowDigitalizationStep.Identification;
                        stepModel.AutomaticFileName = ScanFlowDigitalizationStep.AutomaticFileName;
                        stepModel.CustomFileName = ScanFlowDigitalizationStep.CustomFileName;
                    }

                    // A step matching none of the four checks is still added, with Type left at
                    // its default and only Order copied.
                    stepModel.Order = step.Order;

                    steps.Add(stepModel);
                }
            }

            // OrderBy is stable, so steps with equal Order keep their input order; e.g. Orders 3,
            // 1a, 1b come out as 1a, 1b, 3.
            return steps.OrderBy(s => s.Order).ToList();
        }

        /// <summary>
        /// Returns a new list and leaves the input list's order unchanged.
        /// </summary>
        private List<ScanFlowGroupModel> OrderScanFlowGroupModelList(List<ScanFlowGroupModel> scanFlowGroupModels)
        {
            // Sorts by GroupName with the default culture-sensitive string comparison; null names
            // sort first.
            var sortedScanFlowGroupModels = new List<ScanFlowGroupModel>(scanFlowGroupModels.OrderBy(sg => sg.GroupName));

            //Move "Other Flows" group to the end of the list
            var otherFlows = sortedScanFlowGroupModels.Find(sfg => string.Equals(sfg.GroupName, OTHER_FLOWS_GROUP_NAME, StringComparison.InvariantCultureIgnoreCase));

            // Find returns only the first match, so if two groups differ from the constant only by
            // case, only the first is moved. The other groups keep their sorted order and the
            // matched group goes last.
            if (otherFlows != null)
            {
                sortedScanFlowGroupModels.Remove(otherFlows);
                sortedScanFlowGroupModels.Add(otherFlows);
            }

            return sortedScanFlowGroupModels;
        }

        /// <summary>
        /// Accepts default folder, e-mail, user folder and FTP. Api and any other value return
        /// false, so such flows are hidden from GetScanFlows. A null destination throws.
        /// </summary>
        private bool IsDestinationValid(ScanFlowDestination destination)
        {
            return destination.DestinationType == DestinationType.DefaultFolder ||
                destination.DestinationType == DestinationType.Email ||
                destination.DestinationType == DestinationType.UserFolder ||
                destination.DestinationType == DestinationType.Ftp;
        }

        #endregion private methods
    }
}
