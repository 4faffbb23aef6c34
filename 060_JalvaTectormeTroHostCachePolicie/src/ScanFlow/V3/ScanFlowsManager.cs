/*
 * Turns domain scan flows into the V3 response models and passes batch commands on to the batch
 * service. GetScanFlows resolves the caller's logon and domain, fetches and groups that user's
 * flows, and converts each flow through ParseScanFlow and its enum, tag, step and SharePoint
 * helpers. It then adds the global settings and returns the groups sorted by name, with the
 * other-flows group last. Each batch method first validates its command and throws a BadRequest
 * ErrorException if validation fails. It then builds a domain object and calls the batch service.
 * Only GetScanFlows and StartScanFlowBatch rewrap unexpected exceptions as InternalServerError.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Exceptions.Errors;
using JalvaTec.tormeTro.Host.Domain.HttpModule;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3
{
    public class ScanFlowsManager
    {
        /// <summary>
        /// OrderScanFlowGroupModelList matches this group name case-insensitively and always moves
        /// that group to the end of the list.
        /// </summary>
        private const string OTHER_FLOWS_GROUP_NAME = "@@OtherFlows";
        private readonly IScanFlowsService _scanFlowsService;
        private readonly IScanFlowBatchesService _scanFlowBatchesService;
        private readonly IUserDomainRulesService _userDomainRulesService;

        public ScanFlowsManager(IScanFlowsService scanFlowsService, IScanFlowBatchesService scanFlowBatchesService, IUserDomainRulesService userDomainRulesService)
        {
            _userDomainRulesService = userDomainRulesService;
            _scanFlowsService = scanFlowsService;
            _scanFlowBatchesService = scanFlowBatchesService;
        }

        /// <summary>
        /// Changes the passed credential in place: after the call, logon and domainName hold the
        /// decrypted, trimmed and rule-resolved values. Every exception raised inside, including an
        /// ErrorException from a service, comes out as a new ErrorException with
        /// InternalServerError.
        /// </summary>
        public ScanFlowDataModel GetScanFlows(AccessUserCredential userCredential)
        {
            try
            {
                // Decryption has to come before the trim and the domain-rule lookup, because those
                // steps work on the plain text.
                if (userCredential.encryptSerialization)
                {
                    userCredential.logon = CryptoRijndaelManagedHelper.Decrypt(userCredential.logon);
                    userCredential.domainName = CryptoRijndaelManagedHelper.Decrypt(userCredential.domainName);
                }

                // A null logon throws here, and the catch below reports it as InternalServerError.
                userCredential.logon = userCredential.logon.Trim();
                // The domain name is replaced by the one the domain rules give back, so the flow
                // lookup below uses the resolved domain, not the raw input.
                userCredential.domainName = _userDomainRulesService.GetRuleDomainName(userCredential.domainName);

                var scanFlowsList = _scanFlowsService.GetScanFlows(userCredential.domainName, userCredential.logon);
                // Each group yields a Key, used as GroupName, and the flows it contains. A single
                // flow that fails conversion in ParseScanFlow aborts the whole call.
                var scanFlowsGroups = _scanFlowsService.GroupScanFlowsByGroupName(scanFlowsList);
                var scanFlowGroupsList = new List<ScanFlowGroupModel>();

                foreach (var scanFlowsGroup in scanFlowsGroups)
                {
                    var scanFlowGroupModel = new ScanFlowGroupModel();

                    scanFlowGroupModel.GroupName = scanFlowsGroup.Key;
                    foreach (var scanFlow in scanFlowsGroup)
                    {
                        scanFlowGroupModel.ScanFlows.Add(ParseScanFlow(scanFlow));
                    }

                    scanFlowGroupsList.Add(scanFlowGroupModel);
                }

                // The settings are fetched once for all groups and do not depend on the user.
                var scanFlowSettings = _scanFlowsService.GetScanFlowSettings();

                var scanFlowSettingsModel = ParseScanFlowSettings(scanFlowSettings);

                ScanFlowDataModel flowDataModel = new ScanFlowDataModel()
                {
                    ScanFlowSettings = scanFlowSettingsModel
                };

                // Groups are added only after sorting. See OrderScanFlowGroupModelList for the
                // rule that puts the other-flows group last.
                flowDataModel.ScanFlowGroupModels.AddRange(OrderScanFlowGroupModelList(scanFlowGroupsList));

                return flowDataModel;
            }
            catch (Exception ex)
            {
                // Only ex.Message is carried over as the message. The original exception stays
                // available as the inner exception.
                throw new ErrorException(ex.Message, ex, ErrorCode.InternalServerError);
            }

        }

        /// <summary>
        /// Validation runs outside the try block, so a BadRequest from an invalid command reaches
        /// the caller unchanged. Failures after validation become InternalServerError.
        /// </summary>
        public StartBatchModel StartScanFlowBatch(StartBatchCommand startBatchCommand)
        {
            var commandValidation = new StartBatchCommandValidator().Validate(startBatchCommand);
            if (!commandValidation.IsValid)
            {
                throw new ErrorException(commandValidation, ErrorCode.BadRequest);
            }

            try
            {
                // The command's DomainName is overwritten before the batch is built, so the batch
                // stores the rule-resolved domain.
                startBatchCommand.DomainName = _userDomainRulesService.GetRuleDomainName(startBatchCommand.DomainName);
                // An unmapped DestinationType throws InvalidEnumArgumentException in
                // ParseDestinationType. The catch below then reports it as InternalServerError.
                var scanFlowBatch = ParseStartBatchCommand(startBatchCommand);
                var scanFlowBatchID = _scanFlowBatchesService.StartScanFlowBatch(scanFlowBatch);
                return new StartBatchModel() { ScanFlowBatchID = scanFlowBatchID };
            }
            catch (Exception ex)
            {
                throw new ErrorException(ex.Message, ex, ErrorCode.InternalServerError);
            }

        }

        /// <summary>
        /// Exceptions from the device mapping or the batch service are not caught here and reach
        /// the caller as they are.
        /// </summary>
        public void CommitScanFlowBatchFiles(FilesCommitedStatusBatchCommand filesCommitStatusBatchCommand)
        {
            var commandValidation = new FilesCommitedStatusBatchCommandValidator().Validate(filesCommitStatusBatchCommand);
            if (!commandValidation.IsValid)
            {
                throw new ErrorException(commandValidation, ErrorCode.BadRequest);
            }

            // ParseDevice reads Device and User from the command. The validator is expected to
            // have rejected commands where either is null.
            var device = ParseDevice(filesCommitStatusBatchCommand);
            _scanFlowBatchesService.CommitScanFlowBatchFiles(device, filesCommitStatusBatchCommand.ScanFlowBatchID, filesCommitStatusBatchCommand.Destination, filesCommitStatusBatchCommand.User.Email);
        }

        /// <summary>
        /// httpFile is optional and goes to SaveFile as it is, so this method may forward null to
        /// the service.
        /// </summary>
        public void SaveScanFlowFile(ScanFlowFileCommand scanFlowFileCommand, HttpFile httpFile = null)
        {
            var commandValidation = new ScanFlowFileCommandValidator().Validate(scanFlowFileCommand);
            if (!commandValidation.IsValid)
            {
                throw new ErrorException(commandValidation, ErrorCode.BadRequest);
            }

            var newScanFlowFile = ParseNewScanFlowFile(scanFlowFileCommand);
            _scanFlowBatchesService.SaveFile(newScanFlowFile, httpFile);
        }

        /// <summary>
        /// After validation, only the batch ID is used. The service decides what cancelling means.
        /// </summary>
        public void CancelScanFlowBatch(ScanFlowBatchCommand cancelScanFlowBatchCommand)
        {
            var commandVlidation = new ScanFlowBatchCommandValidator().Validate(cancelScanFlowBatchCommand);
            if (!commandVlidation.IsValid)
            {
                throw new ErrorException(commandVlidation, ErrorCode.BadRequest);
            }

            _scanFlowBatchesService.CancelScanFlowBatch(cancelScanFlowBatchCommand.ScanFlowBatchID);
        }

        /// <summary>
        /// Maps each command destination to the domain batch destination by name, one case per
        /// member. Any other value, such as an integer cast to the enum, throws instead of passing
        /// through.
        /// </summary>
        private BatchDestinationType ParseDestinationType(Commands.Enums.DestinationType destinationType)
        {
            switch (destinationType)
            {
                case Commands.Enums.DestinationType.DefaultFolder: return BatchDestinationType.DefaultFolder;
                case Commands.Enums.DestinationType.UserFolder: return BatchDestinationType.UserFolder;
                case Commands.Enums.DestinationType.Email: return BatchDestinationType.Email;
                case Commands.Enums.DestinationType.Api: return BatchDestinationType.Api;
                case Commands.Enums.DestinationType.Ftp: return BatchDestinationType.Ftp;
                case Commands.Enums.DestinationType.SharePoint: return BatchDestinationType.SharePoint;
                default: throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on StartBatchCommand DestinationType");
            }
        }

        /// <summary>
        /// PrinterSerialNumber is always set to an empty string here, because a batch started
        /// through this path carries no printer serial.
        /// </summary>
        private ScanFlowBatch ParseStartBatchCommand(StartBatchCommand startBatchCommand)
        {
            var scanFlowBatch = new ScanFlowBatch()
            {
                DomainName = startBatchCommand.DomainName,
                UserLogon = startBatchCommand.Logon,
                DestinationType = ParseDestinationType(startBatchCommand.DestinationType),
                ScanFlowID = startBatchCommand.ScanFlowID,
                PrinterSerialNumber = String.Empty
            };

            return scanFlowBatch;
        }

        private ScanFlowFile ParseNewScanFlowFile(ScanFlowFileCommand scanFlowFileCommand)
        {
            var newScanFlowFile = new ScanFlowFile()
            {
                ScanFlowBatchID = scanFlowFileCommand.ScanFlowBatchID,
                FileName = scanFlowFileCommand.FileName,
                DestinationFileName = scanFlowFileCommand.DestinationFileName,
                Type = scanFlowFileCommand.ScanFlowFileType
            };

            return newScanFlowFile;
        }

        /// <summary>
        /// DeviceType is converted with a plain numeric cast, not a switch. The mapping only holds
        /// while both enums use the same numbers, and a value with no match is passed on without an
        /// error.
        /// </summary>
        private ScanFlowDevice ParseDevice(FilesCommitedStatusBatchCommand filesCommitStatusBatchCommand)
        {
            var device = new ScanFlowDevice()
            {
                AddressName = filesCommitStatusBatchCommand.Device.AddressName,
                SerialNumber = filesCommitStatusBatchCommand.Device.SerialNumber,
                Model = filesCommitStatusBatchCommand.Device.Model,
                Manufacturer = filesCommitStatusBatchCommand.Device.Manufacturer,
                DeviceType = (Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule.DeviceType)filesCommitStatusBatchCommand.Device.DeviceType,
                UserDomain = filesCommitStatusBatchCommand.User.Domain,
                UserLogon = filesCommitStatusBatchCommand.User.Logon
            };

            return device;
        }

        /// <summary>
        /// When UseAuthentication is false, both credential fields become empty strings and the
        /// encrypted getters are never called. When it is true, the model receives the encrypted
        /// user and password, not plain text.
        /// </summary>
        private ScanFlowSettingsModel ParseScanFlowSettings(Domain.ScanFlowModule.ScanFlowSettings scanFlowSettings)
        {
            var scanFlowSettingsModel = new ScanFlowSettingsModel()
            {
                SharedFolder = scanFlowSettings.SharedFolder,
                UseAthentication = scanFlowSettings.UseAuthentication,
                AuthenticationUser = scanFlowSettings.UseAuthentication ? scanFlowSettings.GetEncryptedUser() : String.Empty,
                AuthenticationPassword = scanFlowSettings.UseAuthentication ? scanFlowSettings.GetEncryptedPassword() : String.Empty
            };

            return scanFlowSettingsModel;
        }

        /// <summary>
        /// Assumes ScanProperties, Destination, Destination.IntegrationBehavior and
        /// SharePointProperties are all non-null. If any is null, the read throws and GetScanFlows
        /// fails. The enum converters also throw on unmapped values. DestinationType and
        /// IntegrationDestinationType are turned into ints with GetHashCode, which for an
        /// int-backed enum is its underlying value.
        /// </summary>
        private ScanFlowModel ParseScanFlow(Host._360.Domain.ScanFlowModule.ScanFlow scanFlow)
        {
            var scanFlowModel = new ScanFlowModel()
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
                    SharePointFolderPath = GetSharePointFolderPath(scanFlow),
                    DestinationType = scanFlow.Destination.DestinationType.GetHashCode(),
                    IntegrationBehavior = new ScanFlowIntegrationBehaviorModel
                    {
                        Enabled = scanFlow.Destination.IntegrationBehavior.Enabled,
                        IntegrationDestinationType = scanFlow.Destination.IntegrationBehavior.IntegrationDestinationType.GetHashCode(),
                        IntegrationFolderPath = scanFlow.Destination.IntegrationBehavior.IntegrationFolderPath,
                        IntegrationFtpPath = scanFlow.Destination.IntegrationBehavior.IntegrationFtpFolderPath,
                        XMLTags = ParseXmlTags(scanFlow.Destination.IntegrationBehavior.XMLTags)
                    }
                },
                Steps = ParseScanFlowSteps(scanFlow.Steps)
            };

            return scanFlowModel;
        }

        /// <summary>
        /// Returns the bare ClientFolder unless integration is enabled and a SharePoint settings ID
        /// is present. Only in that case does it look up the settings and build a full path.
        /// </summary>
        private string GetSharePointFolderPath(Host._360.Domain.ScanFlowModule.ScanFlow scanFlow)
        {
            if (!scanFlow.Destination.IntegrationBehavior.Enabled || !scanFlow.ScanFlowSharePointSettingsID.HasValue)
            {
                return scanFlow.Destination.SharePointProperties.ClientFolder;
            }

            // This is one service lookup per flow, and it happens only for flows that reach this
            // line.
            var sharedPointSettings = _scanFlowsService.GetScanFlowSharePointSettings(scanFlow.ScanFlowSharePointSettingsID.Value);
            // Settings that are missing for the stored ID give an empty path, not the bare
            // ClientFolder.
            if (sharedPointSettings == null)
            {
                return String.Empty;
            }

            // Example: ServerUrl "base/", Site "/site", Library "Docs" and ClientFolder "In".
            // UrlCombine gives "base/site/", so the result is "base/site/Docs/In". Library is
            // added with no separator, so it relies on the trailing slash from UrlCombine.
            var folder = UrlCombine(sharedPointSettings.ServerUrl, scanFlow.Destination.SharePointProperties.Site)
                + scanFlow.Destination.SharePointProperties.Library
                + "/"
                + scanFlow.Destination.SharePointProperties.ClientFolder;

            return folder;
        }

        /// <summary>
        /// Joins two URL parts with exactly one slash between them and always ends the result with
        /// a slash. Only url1's trailing slashes and url2's leading slashes are trimmed, whether
        /// they are '/' or '\'.
        /// </summary>
        private string UrlCombine(string url1, string url2)
        {
            // If url2 is blank, url1 is returned unchanged: it is not trimmed and gets no trailing
            // slash.
            if (string.IsNullOrWhiteSpace(url2))
            {
                return url1;
            }

            url1 = url1.TrimEnd('/', '\\');
            url2 = url2.TrimStart('/', '\\');
            return string.Format("{0}/{1}/", url1, url2);
        }

        /// <summary>
        /// Always returns a list, never null. A null or empty input gives an empty list. Otherwise
        /// each tag's Key and Value are copied in their original order.
        /// </summary>
        private List<Models.ScanFlowTagModel> ParseXmlTags(List<Host._360.Domain.ScanFlowModule.ScanFlowXMLTag> xmlTags)
        {
            var xmlTagModels = new List<ScanFlowTagModel>();
            if (xmlTags?.Any() == true)
            {
                foreach (var tag in xmlTags)
                {
                    xmlTagModels.Add(new ScanFlowTagModel()
                    {
                        Key = tag.Key,
                        Value = tag.Value
                    });
                }
            }

            return xmlTagModels;
        }

        /// <summary>
        /// Maps by member name, Simplex or Duplex. Any other value throws
        /// InvalidEnumArgumentException, which ends the surrounding GetScanFlows call.
        /// </summary>
        private Enums.ScanMode GetScanFlowPropertiesPrintMode(Host._360.Domain.ScanFlowModule.ScanMode printMode)
        {
            switch (printMode)
            {
                case Host._360.Domain.ScanFlowModule.ScanMode.Simplex: return Enums.ScanMode.Simplex;
                case Host._360.Domain.ScanFlowModule.ScanMode.Duplex: return Enums.ScanMode.Duplex;
                default: throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on scan flow PrintMode");
            }
        }

        /// <summary>
        /// Maps by member name, Portrait or Landscape. Any other value throws
        /// InvalidEnumArgumentException.
        /// </summary>
        private Enums.Orientation GestScanFlowPropertiesOrientation(Host._360.Domain.ScanFlowModule.Orientation orientation)
        {
            switch (orientation)
            {
                case Host._360.Domain.ScanFlowModule.Orientation.Portrait: return Enums.Orientation.Portrait;
                case Host._360.Domain.ScanFlowModule.Orientation.Landscape: return Enums.Orientation.Landscape;
                default: throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on scan flow Orientation");
            }
        }

        /// <summary>
        /// Maps the three colour modes by name. Any other value throws
        /// InvalidEnumArgumentException.
        /// </summary>
        private Enums.ColorMode GetScanFlowPropertiesColorMode(Host._360.Domain.ScanFlowModule.ColorMode colorMode)
        {
            switch (colorMode)
            {
                case Host._360.Domain.ScanFlowModule.ColorMode.BlackAndWhite: return Enums.ColorMode.BlackAndWhite;
                case Host._360.Domain.ScanFlowModule.ColorMode.GrayScale: return Enums.ColorMode.GrayScale;
                case Host._360.Domain.ScanFlowModule.ColorMode.Color: return Enums.ColorMode.Color;
                default: throw new System.ComponentModel.InvalidEnumArgumentException("Invalid value on scan flow ColorMode");
            }
        }

        /// <summary>
        /// Always returns a list, never null, and the list is sorted by Order. Each step type gets
        /// a numeric code: 1 for instruction, 2 for text, 3 for numeric and 4 for digitalization. A
        /// step of any other type keeps the model's default Type and gets only its Order.
        /// </summary>
        private List<ScanFlowStepModel> ParseScanFlowSteps(List<ScanFlowStep> stepsToParse)
        {
            var stepsModel = new List<ScanFlowStepModel>();

            if (stepsToParse != null && stepsToParse.Any())
            {
                foreach (var step in stepsToParse)
                {
                    var scanFlowStepModel = new ScanFlowStepModel();

                    // The type checks run in sequence and the first match wins, so reordering them
                    // changes which branch handles a step that matches more than one type.
                    if (step is ScanFlowInstructionToUserStep)
                    {
                        scanFlowStepModel.Type = 1;
                        scanFlowStepModel.Instruction = ((ScanFlowInstructionToUserStep)step).Instruction;
                    }
                    else if (step is ScanFlowTextStep)
                    {
                        scanFlowStepModel.Type = 2;

                        //Base class
                        scanFlowStepModel.Title = ((ScanFlowTextStep)step).Title;
                        scanFlowStepModel.Identification = ((ScanFlowTextStep)step).Identification;
                        scanFlowStepModel.HasDigitalization = ((ScanFlowTextStep)step).HasDigitalization;
                        scanFlowStepModel.AutomaticFileName = ((ScanFlowTextStep)step).AutomaticFileName;
                        scanFlowStepModel.CustomFileName = ((ScanFlowTextStep)step).CustomFileName;

                    }
                    else if (step is ScanFlowNumericStep)
                    {
                        scanFlowStepModel.Type = 3;

                        //Base class
                        scanFlowStepModel.Title = ((ScanFlowNumericStep)step).Title;
                        scanFlowStepModel.Identification = ((ScanFlowNumericStep)step).Identification;
                        scanFlowStepModel.HasDigitalization = ((ScanFlowNumericStep)step).HasDigitalization;
                        scanFlowStepModel.AutomaticFileName = ((ScanFlowNumericStep)step).AutomaticFileName;
                        scanFlowStepModel.CustomFileName = ((ScanFlowNumericStep)step).CustomFileName;

                    }
                    else if (step is ScanFlowDigitalizationStep)
                    {
                        // Digitalization steps copy the same fields as text and numeric steps
                        // except HasDigitalization, which keeps the model's default.
                        scanFlowStepModel.Type = 4;
                        scanFlowStepModel.Title = ((ScanFlowDigitalizationStep)step).Title;
                        scanFlowStepModel.Identification = ((ScanFlowDigitalizationStep)step).Identification;
                        scanFlowStepModel.AutomaticFileName = ((ScanFlowDigitalizationStep)step).AutomaticFileName;
                        scanFlowStepModel.CustomFileName = ((ScanFlowDigitalizationStep)step).CustomFileName;

                    }

                    // Order is copied for every step, including those that matched no branch, so
                    // the sort below can place them.
                    scanFlowStepModel.Order = step.Order;
                    stepsModel.Add(scanFlowStepModel);
                }

            }

            // OrderBy is stable, so steps with equal Order keep the sequence the domain list gave
            // them.
            return stepsModel.OrderBy(s => s.Order).ToList();
        }

        private List<ScanFlowGroupModel> OrderScanFlowGroupModelList(List<ScanFlowGroupModel> scanFlowGroupModels)
        {
            // This uses the default string comparison for GroupName, which is culture-sensitive
            // and not the ordinal comparison used for the Find below.
            var orderedScanFlowGroupModels = new List<ScanFlowGroupModel>(scanFlowGroupModels.OrderBy(sg => sg.GroupName));
            // Find returns only the first match. If two groups differ only in case, just the first
            // one found is moved to the end.
            var otherFlowsGroup = orderedScanFlowGroupModels.Find((sfg) => String.Equals(sfg.GroupName, OTHER_FLOWS_GROUP_NAME, StringComparison.InvariantCultureIgnoreCase));
            if (otherFlowsGroup != null)
            {
                orderedScanFlowGroupModels.Remove(otherFlowsGroup);
                orderedScanFlowGroupModels.Add(otherFlowsGroup);
            }

            return orderedScanFlowGroupModels;
        }

    }
}
