/*
 * Plain data classes for a scan-flow configuration tree, shaped for Newtonsoft.Json output.
 * ScanFlowDataModel holds shared folder settings and named groups; each group lists scan flows,
 * and each flow carries its scan properties, its steps, and a destination with optional
 * integration behavior and key/value XML tags. Attributes and ShouldSerialize methods on
 * ScanFlowStepModel decide which step fields appear in the JSON, so a step's Type controls its
 * shape.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Models
{
    public class ScanFlowDataModel
    {
        public ScanFlowSettingsModel ScanFlowSettings { get; set; }
        public List<ScanFlowGroupModel> ScanFlowGroupModels { get; set; }

        /// <summary>
        /// Starts with an empty group list so callers can add groups without a null check.
        /// </summary>
        public ScanFlowDataModel()
        {
            ScanFlowGroupModels = new List<ScanFlowGroupModel>();
        }
    }

    public class ScanFlowDestinationModel
    {
        public int DestinationType { get; set; }
        public string DefaultFolderPath { get; set; }
        public string FtpFolderPath { get; set; }
        public string SharePointFolderPath { get; set; }
        public ScanFlowIntegrationBehaviorModel IntegrationBehavior { get; set; }
    }

    public class ScanFlowGroupModel
    {
        public string GroupName { get; set; }
        public List<ScanFlowModel> ScanFlows { get; set; }

        public ScanFlowGroupModel()
        {
            ScanFlows = new List<ScanFlowModel>();
        }
    }

    public class ScanFlowIntegrationBehaviorModel
    {
        public bool Enabled { get; set; }
        public int IntegrationDestinationType { get; set; }
        public string IntegrationFolderPath { get; set; }
        public string IntegrationFtpPath { get; set; }
        public List<ScanFlowTagModel> XMLTags { get; set; }
    }

    public class ScanFlowModel
    {
        public int ScanFlowID { get; set; }
        public string Name { get; set; }
        public ScanPropertiesModel ScanProperties { get; set; }
        public ScanFlowDestinationModel Destination { get; set; }
        /// <summary>
        /// Unlike the group lists, Steps has no initializer and stays null until it is assigned.
        /// </summary>
        public List<ScanFlowStepModel> Steps { get; set; }
    }

    public class ScanFlowSettingsModel
    {
        public string SharedFolder { get; set; }
        public bool UseAthentication { get; set; }
        public string AuthenticationUser { get; set; }
        public string AuthenticationPassword { get; set; }
    }

    public class ScanFlowStepModel
    {
        public int Type { get; set; }
        /// <summary>
        /// NullValueHandling.Ignore leaves this property out of the JSON when it is null instead of
        /// writing null; the other properties marked this way behave the same.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Instruction { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Identification { get; set; }
        public bool HasDigitalization { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? AutomaticFileName { get; set; }
        public string CustomFileName { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? DigitalizationStepOcrType { get; set; }
        public int Order { get; set; }

        /// <summary>
        /// Newtonsoft.Json calls a method named ShouldSerialize plus the property name before
        /// writing that property, so HasDigitalization is written only for step Types 2 and 3; for
        /// Type 1 it is left out even when it is true.
        /// </summary>
        public bool ShouldSerializeHasDigitalization() => this.Type == 3 || this.Type == 2;
        /// <summary>
        /// CustomFileName is left out only for Type 1; for any other Type it is written even when
        /// null, because this property carries no NullValueHandling attribute.
        /// </summary>
        public bool ShouldSerializeCustomFileName() => this.Type != 1;
    }

    public class ScanFlowTagModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class ScanPropertiesModel
    {
        public int DigitalizationQuality { get; set; }
        public bool ChangeableDigitalizationQuality { get; set; }
        public int PaperSize { get; set; }
        public bool ChangeablePaperSize { get; set; }
        public Enums.Orientation Orientation { get; set; }
        public bool ChangeableOrientation { get; set; }
        public Enums.ColorMode ColorMode { get; set; }
        public bool ChangeableColorMode { get; set; }
        public bool KeepBlankPages { get; set; }
        public bool ChangeableKeepBlankPages { get; set; }
        public Enums.ScanMode ScanMode { get; set; }
        public bool ChangeableScanMode { get; set; }
    }

    public class StartBatchModel
    {
        public System.Guid ScanFlowBatchID { get; set; }
    }
}
