/*
 * Adapts the scan flow domain services to the V4 API models in both directions. It reads a user's
 * scan flows and the shared scan settings into grouped view models, and it turns incoming batch
 * commands into domain batches, files and devices before handing them to the batch service. Each
 * public command method first runs its FluentValidation validator and throws an ErrorException
 * with BadRequest if validation fails, so the services receive only validated commands.
 * GetScanFlows and StartScanFlowBatch resolve the domain name through the user domain rules
 * service before any lookup, and they wrap any later exception as InternalServerError. The private
 * helpers are plain mappings, except GetSharePointFolderPath, which may query the scan flows
 * service once for each flow.
 */
using FluentValidation.Results;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Exceptions.Errors;
using JalvaTec.tormeTro.Host.Domain.HttpModule;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ColorMode = JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Enums.ColorMode;
using DestinationType = JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands.Enums.DestinationType;
using Orientation = JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Enums.Orientation;
using ScanMode = JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Enums.ScanMode;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4 {
    /// <summary>
    ///     Use this class to access scan flow manager.
    /// </summary>
    public class ScanFlowsManager {
        private const string OTHER_FLOWS_GROUP_NAME = "@@OtherFlows";

        /// <summary>
        /// Supplies the flows, their grouping, the shared settings and the SharePoint settings that
        /// GetScanFlows and GetSharePointFolderPath read.
        /// </summary>
        private readonly IScanFlowsService _scanFlowsService;
        /// <summary>
        /// Receives every batch operation: start, save file, commit files and cancel.
        /// </summary>
        private readonly _360.Domain.ScanFlowModule.ScanFlowBatchModule.IScanFlowBatchesService _scanFlowBatchesService;
        /// <summary>
        /// Maps an incoming domain name to the rule domain name used for lookups and new batches.
        /// </summary>
        private readonly IUserDomainRulesService _userDomainRulesService;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="scanFlowsService">A IScanFlowsService instance.</param>
        public ScanFlowsManager(IScanFlowsService scanFlowsService, _360.Domain.ScanFlowModule.ScanFlowBatchModule.IScanFlowBatchesService scanFlowBatchesService, IUserDomainRulesService userDomainRulesService) {
            _userDomainRulesService = userDomainRulesService;
            _scanFlowsService = scanFlowsService;
            _scanFlowBatchesService = scanFlowBatchesService;
        }

        /// <summary>
        ///     Gets the complete set of scan flows and its destinations.
        /// </summary>
        /// <param name="userCredential">User credential for scan flow online verification.</param>
        /// <returns>
        ///     A ScanFlowDataModel instance containing a ScanFlowSettingsModel and a
        ///     ScanFlowGroupModel list instances with all scan flows settings.
        /// </returns>
        /// <exception cref="ErrorException">Error on get scan flows data.</exception>
        public ScanFlowDataModel GetScanFlows(AccessUserCredential userCredential) {
            // Everything in this block, including decryption, Trim on a null logon and an unknown
            // enum value in a flow, ends in the catch and is reported as InternalServerError.
            try {
                // The decrypted values are written back into the caller's credential object, so
                // the caller sees plain text after this call.
                if (userCredential.encryptSerialization) {
                    userCredential.logon = CryptoRijndaelManagedHelper.Decrypt(userCredential.logon);
                    userCredential.domainName = CryptoRijndaelManagedHelper.Decrypt(userCredential.domainName);
                }

                // Trimming runs after decryption so that whitespace inside a decrypted value is
                // also removed. The domain name is not trimmed here and goes to the rules service
                // as it is.
                userCredential.logon = userCredential.logon.Trim();
                userCredential.domainName = _userDomainRulesService.GetRuleDomainName(userCredential.domainName);

                // Flows are looked up with the rule domain name from the line above, not with the
                // name the client sent.
                var scanFlows = _scanFlowsService.GetScanFlows(userCredential.domainName, userCredential.logon);
                var gruopedScanFlows = _scanFlowsService.GroupScanFlowsByGroupName(scanFlows);

                var scanFlowGroupModels = new List<ScanFlowGroupModel>();

                // Each grouping becomes one group model named by its key. Its flows are mapped in
                // the order the grouping yields them.
                foreach (var scanFlowGroup in gruopedScanFlows) {
                    var scanFlowGroupModel = new ScanFlowGroupModel();
                    scanFlowGroupModel.GroupName = scanFlowGroup.Key;

                    foreach (var scanFlow in scanFlowGroup) {
                        // ParseScanFlow throws on an unmapped color mode, orientation or scan
                        // mode, so one bad flow fails the whole response and not just its group.
                        scanFlowGroupModel.ScanFlows.Add(ParseScanFlow(scanFlow));
                    }

                    scanFlowGroupModels.Add(scanFlowGroupModel);
                }

                // Settings are global and fetched once for each call, independent of the user's
                // flows.
                var result = _scanFlowsService.GetScanFlowSettings();
                var scanFlowSettings = ParseScanFlowSettings(result);

                var scanFlowDataModel = new ScanFlowDataModel() { ScanFlowSettings = scanFlowSettings };
                // Groups are added only after sorting, so the client gets them alphabetical with
                // the other-flows group last.
                scanFlowDataModel.ScanFlowGroupModels.AddRange(OrderScanFlowGroupModelList(scanFlowGroupModels));

                return scanFlowDataModel;
            } catch (Exception ex) {
                // The original exception is kept as the inner exception, and its message is passed
                // on as the error message.
                throw new ErrorException(ex.Message, ex, ErrorCode.InternalServerError);
            }
        }

        /// <summary>
        ///     Starts a scan flow batch
        /// </summary>
        /// <param name="startBatchCommand">The start scan flow batch command</param>
        /// <returns>
        ///     A StartBatchModel containning the batch ID
        /// </returns>
        /// <exception cref="ErrorException">
        ///     Error on start scan flow batch.
        /// </exception>
        public StartBatchModel StartScanFlowBatch(StartBatchCommand startBatchCommand) {
            // Validation runs outside the try block, so a BadRequest ErrorException reaches the
            // caller as is instead of being rewrapped as InternalServerError by the catch below.
            var validationResult = new StartBatchCommandValidator().Validate(startBatchCommand);

            if (!validationResult.IsValid) {
                throw new ErrorException(validationResult, ErrorCode.BadRequest);
            }

            try {
                // The command's DomainName is overwritten with the rule domain name, and this
                // replaced value is what ParseStartBatchCommand copies into the batch.
                startBatchCommand.DomainName = _userDomainRulesService.GetRuleDomainName(startBatchCommand.DomainName);
                var scanFlowBatch = ParseStartBatchCommand(startBatchCommand);

                // The returned ID is the handle the client later passes to save, commit and
                // cancel.
                var scanFlowBatchId = _scanFlowBatchesService.StartScanFlowBatch(scanFlowBatch);

                return new StartBatchModel {
                    ScanFlowBatchID = scanFlowBatchId
                };
            } catch (Exception ex) {
                throw new ErrorException(ex.Message, ex, ErrorCode.InternalServerError);
            }
        }

        /// <summary>
        ///     Commits a scan flow batch files
        /// </summary>
        /// <param name="filesCommitStatusBatchCommand">The files commit scan flow batch command</param>
        /// <exception cref="ErrorException">
        ///     Error on commit scan flow batch.
        /// </exception>
        public void CommitScanFlowBatchFiles(FilesCommitedStatusBatchCommand filesCommitStatusBatchCommand) {
            // There is no try/catch in this method, so exceptions from ParseDevice or the batch
            // service reach the caller as thrown.
            var validationResult = new FilesCommitedStatusBatchCommandValidator().Validate(filesCommitStatusBatchCommand);

            if (!validationResult.IsValid) {
                throw new ErrorException(validationResult, ErrorCode.BadRequest);
            }

            // The device also carries the user's domain and logon taken from the command's User.
            var scanFlowDevice = ParseDevice(filesCommitStatusBatchCommand);
            // The batch ID, destination and user e-mail are passed alongside the device rather
            // than inside it.
            _scanFlowBatchesService.CommitScanFlowBatchFiles(scanFlowDevice, filesCommitStatusBatchCommand.ScanFlowBatchID, filesCommitStatusBatchCommand.Destination, filesCommitStatusBatchCommand.User.Email);
        }

        /// <summary>
        ///     Saves a scan flow batch file
        /// </summary>
        /// <param name="scanFlowFileCommand">The scan flow batch file command</param>
        /// <exception cref="ErrorException">
        ///     Error on save scan flow batch file.
        /// </exception>
        public void SaveScanFlowFile(ScanFlowFileCommand scanFlowFileCommand, HttpFile httpFile = null) {
            // An invalid command stops here with BadRequest before any file is built or stored.
            var validationResult = new ScanFlowFileCommandValidator().Validate(scanFlowFileCommand);

            if (!validationResult.IsValid) {
                throw new ErrorException(validationResult, ErrorCode.BadRequest);
            }

            // httpFile defaults to null, and it is forwarded unchanged along with the parsed file.
            var scanFlowBatchFile = ParseNewScanFlowFile(scanFlowFileCommand);
            _scanFlowBatchesService.SaveFile(scanFlowBatchFile, httpFile);
        }

        /// <summary>
        ///     Cancels a scan flow batch
        /// </summary>
        /// <param name="cancelScanFlowBatchCommand">The cancel scan flow batch command</param>
        /// <exception cref="ErrorException">
        ///     Error on cancel scan flow batch.
        /// </exception>
        public void CancelScanFlowBatch(ScanFlowBatchCommand cancelScanFlowBatchCommand) {
            var validationResult = new ScanFlowBatchCommandValidator().Validate(cancelScanFlowBatchCommand);

            if (!validationResult.IsValid) {
                throw new ErrorException(validationResult, ErrorCode.BadRequest);
            }

            // Only the batch ID from the command is used to cancel.
            _scanFlowBatchesService.CancelScanFlowBatch(cancelScanFlowBatchCommand.ScanFlowBatchID);
        }

        #region private methods

        /// <summary>
        /// Converts the V4 command destination enum to the batch domain enum by matching names, one
        /// case for each destination. Any other value throws InvalidEnumArgumentException, which
        /// StartScanFlowBatch turns into InternalServerError.
        /// </summary>
        private BatchDestinationType ParseDestinationType(DestinationType destinationType) {
            switch (destinationType) {
                case DestinationType.DefaultFolder:
                    return BatchDestinationType.DefaultFolder;

                case DestinationType.UserFolder:
                    return BatchDestinationType.UserFolder;

                case DestinationType.Email:
                    return BatchDestinationType.Email;

                case DestinationType.Api:
                    return BatchDestinationType.Api;

                case DestinationType.Ftp:
                    return BatchDestinationType.Ftp;

                case DestinationType.SharePoint:
                    return BatchDestinationType.SharePoint;

                default:
                    throw new InvalidEnumArgumentException("Invalid value on StartBatchCommand DestinationType");
            }
        }

        /// <summary>
        /// Builds the domain batch from the already normalized command. PrinterSerialNumber is set
        /// to string.Empty here, not taken from the command.
        /// </summary>
        private ScanFlowBatch ParseStartBatchCommand(StartBatchCommand startBatchCommand) {
            return new ScanFlowBatch {
                DomainName = startBatchCommand.DomainName,
                UserLogon = startBatchCommand.Logon,
                DestinationType = ParseDestinationType(startBatchCommand.DestinationType),
                ScanFlowID = startBatchCommand.ScanFlowID,
                PrinterSerialNumber = string.Empty
            };
        }

        /// <summary>
        /// OCRLanguage is kept only when OCRIsRequired is true and is set to null otherwise, so a
        /// language sent without OCR is dropped.
        /// </summary>
        private ScanFlowFile ParseNewScanFlowFile(ScanFlowFileCommand scanFlowFileCommand) {
            return new ScanFlowFile {
                ScanFlowBatchID = scanFlowFileCommand.ScanFlowBatchID,
                FileName = scanFlowFileCommand.FileName,
                DestinationFileName = scanFlowFileCommand.DestinationFileName,
                Type = scanFlowFileCommand.ScanFlowFileType,
                OCRIsRequired = scanFlowFileCommand.OCRIsRequired,
                OCRLanguage = scanFlowFileCommand.OCRIsRequired ? scanFlowFileCommand.OCRLanguage : null
            };
        }

        /// <summary>
        /// DeviceType is cast from the command enum to the domain enum by numeric value, so both
        /// enums must use the same numbers for the same device types.
        /// </summary>
        private ScanFlowDevice ParseDevice(FilesCommitedStatusBatchCommand filesCommitStatusBatchCommand) {
            return new ScanFlowDevice() {
                AddressName = filesCommitStatusBatchCommand.Device.AddressName,
                SerialNumber = filesCommitStatusBatchCommand.Device.SerialNumber,
                Model = filesCommitStatusBatchCommand.Device.Model,
                Manufacturer = filesCommitStatusBatchCommand.Device.Manufacturer,
                DeviceType = (Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule.DeviceType)filesCommitStatusBatchCommand.Device.DeviceType,
                UserDomain = filesCommitStatusBatchCommand.User.Domain,
                UserLogon = filesCommitStatusBatchCommand.User.Logon
            };
        }

        /// <summary>
        /// Credentials are produced only when UseAuthentication is true. Otherwise both fields are
        /// string.Empty and the encrypted getters are not called.
        /// </summary>
        private ScanFlowSettingsModel ParseScanFlowSettings(Domain.ScanFlowModule.ScanFlowSettings scanFlowSettings) {
            return new ScanFlowSettingsModel() {
                SharedFolder = scanFlowSettings.SharedFolder,
                UseAthentication = scanFlowSettings.UseAuthentication,
                AuthenticationUser = scanFlowSettings.UseAuthentication ? scanFlowSettings.GetEncryptedUser() : string.Empty,
                AuthenticationPassword = scanFlowSettings.UseAuthentication ? scanFlowSettings.GetEncryptedPassword() : string.Empty
            };
        }

        /// <summary>
        /// Maps one domain flow to its API model, converting color mode, orientation and scan mode
        /// through the switch helpers below, which throw on values they don't know.
        /// </summary>
        private ScanFlowModel ParseScanFlow(_360.Domain.ScanFlowModule.ScanFlow scanFlow) {
            return new ScanFlowModel() {
                ScanFlowID = scanFlow.ScanFlowID,
                Name = scanFlow.Name,
                ScanProperties = new ScanPropertiesModel() {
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
                Destination = new ScanFlowDestinationModel() {
                    DefaultFolderPath = scanFlow.Destination.DefaultFolderPath,
                    FtpFolderPath = scanFlow.Destination.FtpFolderPath,
                    SharePointFolderPath = GetSharePointFolderPath(scanFlow),
                    DestinationType = scanFlow.Destination.DestinationType.GetHashCode(),
                    IntegrationBehavior = new ScanFlowIntegrationBehaviorModel() {
                        Enabled = scanFlow.Destination.IntegrationBehavior.Enabled,
                        IntegrationDestinationType = scanFlow.Destination.IntegrationBehavior.IntegrationDestinationType.GetHashCode(),
                        IntegrationFolderPath = scanFlow.Destination.IntegrationBehavior.IntegrationFolderPath,
                        IntegrationFtpPath = scanFlow.Destination.IntegrationBehavior.IntegrationFtpFolderPath,
                        XMLTags = ParseXmlTags(scanFlow.Destination.IntegrationBehavior.XMLTags)
                    }
                },
                Steps = ParseScanFlowSteps(scanFlow.Steps)
            };
        }

        /// <summary>
        /// When integration is disabled or the flow has no SharePoint settings ID, the client
        /// folder is returned as stored. Otherwise the path becomes server URL, then site, then
        /// library, then client folder. If the settings ID no longer resolves to settings, the
        /// result is an empty string.
        /// </summary>
        private string GetSharePointFolderPath(_360.Domain.ScanFlowModule.ScanFlow scanFlow) {
            if (!scanFlow.Destination.IntegrationBehavior.Enabled || !scanFlow.ScanFlowSharePointSettingsID.HasValue) {
                return scanFlow.Destination.SharePointProperties.ClientFolder;
            }

            var scanFlowSharePointSettings = _scanFlowsService.GetScanFlowSharePointSettings(scanFlow.ScanFlowSharePointSettingsID.Value);

            if (scanFlowSharePointSettings == null) {
                return string.Empty;
            }

            // Worked example: ServerUrl "srv/", Site "/sites/a", Library "Docs" and ClientFolder
            // "In" give UrlCombine "srv/sites/a/", then "srv/sites/a/Docs/In".
            return UrlCombine(scanFlowSharePointSettings.ServerUrl, scanFlow.Destination.SharePointProperties.Site) + scanFlow.Destination.SharePointProperties.Library + "/" + scanFlow.Destination.SharePointProperties.ClientFolder;
        }

        /// <summary>
        /// Joins two URL parts with exactly one '/' and a trailing '/': trailing slashes and
        /// backslashes are cut from url1 and leading ones from url2. A blank url2 returns url1
        /// unchanged, with no trailing slash added.
        /// </summary>
        private string UrlCombine(string url1, string url2) {
            if (string.IsNullOrWhiteSpace(url2)) {
                return url1;
            }

            url1 = url1.TrimEnd('/', '\\');
            url2 = url2.TrimStart('/', '\\');

            return string.Format("{0}/{1}/", url1, url2);
        }

        /// <summary>
        /// Always returns a list; a null or empty input gives an empty one. Tags keep their input
        /// order.
        /// </summary>
        private List<ScanFlowTagModel> ParseXmlTags(List<ScanFlowXMLTag> xmlTags) {
            var scanFlowTagModels = new List<ScanFlowTagModel>();

            if (xmlTags != null && xmlTags.Any()) {
                foreach (var xmlTag in xmlTags) {
                    scanFlowTagModels.Add(new ScanFlowTagModel() {
                        Key = xmlTag.Key,
                        Value = xmlTag.Value
                    });
                }
            }

            return scanFlowTagModels;
        }

        /// <summary>
        /// Maps the domain scan mode to the V4 enum; only Simplex and Duplex are accepted.
        /// </summary>
        private ScanMode GetScanFlowPropertiesPrintMode(_360.Domain.ScanFlowModule.ScanMode printMode) {
            switch (printMode) {
                case _360.Domain.ScanFlowModule.ScanMode.Simplex:
                    return ScanMode.Simplex;

                case _360.Domain.ScanFlowModule.ScanMode.Duplex:
                    return ScanMode.Duplex;

                default:
                    throw new InvalidEnumArgumentException("Invalid value on scan flow PrintMode");
            }
        }

        /// <summary>
        /// Maps portrait and landscape only; any other domain orientation throws.
        /// </summary>
        private Orientation GestScanFlowPropertiesOrientation(_360.Domain.ScanFlowModule.Orientation orientation) {
            switch (orientation) {
                case _360.Domain.ScanFlowModule.Orientation.Portrait:
                    return Orientation.Portrait;

                case _360.Domain.ScanFlowModule.Orientation.Landscape:
                    return Orientation.Landscape;

                default:
                    throw new InvalidEnumArgumentException("Invalid value on scan flow Orientation");
            }
        }

        /// <summary>
        /// Maps the three known color modes; any other value throws InvalidEnumArgumentException.
        /// </summary>
        private ColorMode GetScanFlowPropertiesColorMode(_360.Domain.ScanFlowModule.ColorMode colorMode) {
            switch (colorMode) {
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
        /// Turns polymorphic domain steps into one flat model, with Type telling the client which
        /// fields apply: 1 for instruction, 2 for text, 3 for numeric and 4 for digitalization
        /// steps. A null or empty input yields an empty list.
        /// </summary>
        private List<ScanFlowStepModel> ParseScanFlowSteps(List<ScanFlowStep> stepsToParse) {
            var scanFlowStepModels = new List<ScanFlowStepModel>();

            if (stepsToParse != null && stepsToParse.Any()) {
                foreach (var step in stepsToParse) {
                    var stepModel = new ScanFlowStepModel();
                    // The type tests run in a fixed order and the first match wins. If one step
                    // class derives from another, the checked-earlier type decides its Type.
                    var instructionStep = step as ScanFlowInstructionToUserStep;

                    if (instructionStep != null) {
                        stepModel.Type = 1;
                        stepModel.Instruction = instructionStep.Instruction;
                    } else {
                        var textStep = step as ScanFlowTextStep;

                        if (textStep != null) {
                            stepModel.Type = 2;
                            stepModel.Title = textStep.Title;
                            stepModel.Identification = textStep.Identification;
                            stepModel.HasDigitalization = textStep.HasDigitalization;
                            stepModel.AutomaticFileName = textStep.AutomaticFileName;
                            stepModel.CustomFileName = textStep.CustomFileName;
                            // The optional OCR type stays null when unset, thanks to the
                            // null-conditional operator.
                            stepModel.DigitalizationStepOcrType = textStep.DigitalizationStepOcrType?.GetHashCode();
                        } else {
                            var numericStep = step as ScanFlowNumericStep;

                            if (numericStep != null) {
                                stepModel.Type = 3;
                                stepModel.Title = numericStep.Title;
                                stepModel.Identification = numericStep.Identification;
                                stepModel.HasDigitalization = numericStep.HasDigitalization;
                                stepModel.AutomaticFileName = numericStep.AutomaticFileName;
                                stepModel.CustomFileName = numericStep.CustomFileName;
                                stepModel.DigitalizationStepOcrType = numericStep.DigitalizationStepOcrType?.GetHashCode();
                            } else {
                                var digitalizationStep = step as ScanFlowDigitalizationStep;

                                if (digitalizationStep != null) {
                                    // Unlike text and numeric steps, this branch sets no
                                    // HasDigitalization value, so the model keeps its default for
                                    // that field.
                                    stepModel.Type = 4;
                                    stepModel.Title = digitalizationStep.Title;
                                    stepModel.Identification = digitalizationStep.Identification;
                                    stepModel.AutomaticFileName = digitalizationStep.AutomaticFileName;
                                    stepModel.CustomFileName = digitalizationStep.CustomFileName;
                                    stepModel.DigitalizationStepOcrType = digitalizationStep.DigitalizationStepOcrType?.GetHashCode();
                                }
                            }
                        }
                    }

                    // Order is copied for every step, including one that matched none of the four
                    // types. Such a step is still added, with Type and the other fields left at
                    // their defaults.
                    stepModel.Order = step.Order;
                    scanFlowStepModels.Add(stepModel);
                }
            }

            // OrderBy is a stable sort, so steps with equal Order keep their input order. For
            // example, orders 2, 1, 2 come out as 1, then the first 2, then the second 2.
            return scanFlowStepModels.OrderBy(s => s.Order).ToList();
        }

        /// <summary>
        /// Order the group scanFlows list, grouping scanFlow by "@@OtherFlows"
        /// </summary>
        /// <param name="scanFlowGroupModels">The list model that will be ordered</param>
        /// <returns>The scanFlows group models list</returns>
        private List<ScanFlowGroupModel> OrderScanFlowGroupModelList(List<ScanFlowGroupModel> scanFlowGroupModels) {
            // Sorts a copy by GroupName with the default string comparer, so the caller's list
            // keeps its order.
            var scanFlowGroupModelSortedList = new List<ScanFlowGroupModel>(scanFlowGroupModels.OrderBy(sg => sg.GroupName));

            // Find returns the first group whose name matches. If two groups differ only in letter
            // case, only the first is moved to the end.
            var scanFlowGroupModel = scanFlowGroupModelSortedList.Find(sfg => string.Equals(sfg.GroupName, OTHER_FLOWS_GROUP_NAME, StringComparison.InvariantCultureIgnoreCase));

            if (scanFlowGroupModel != null) {
                // Removing the group and then adding it places it after all the alphabetical
                // groups. For example, sorted "@@OtherFlows", "A", "B" becomes "A", "B",
                // "@@OtherFlows".
                scanFlowGroupModelSortedList.Remove(scanFlowGroupModel);
                scanFlowGroupModelSortedList.Add(scanFlowGroupModel);
            }

            return scanFlowGroupModelSortedList;
        }

        #endregion private methods
    }
}
