/*
 * Holds the types that describe how a scan flow scans and where its output goes: the destination
 * with folder, FTP and SharePoint paths, an integration behavior with its XML tag list, the scan
 * properties, and single XML tags. Each class offers IsEqual for field-by-field comparison, and
 * most offer CopyTo, which writes into an existing target instance. ScanFlow drives these through
 * its own CopyTo and IsEqual. Nested objects are created in constructors so these calls can reach
 * them, and string fields mostly compare ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public class ScanFlowDestination
    {
        public DestinationType DestinationType { get; set; }
        public string DefaultFolderPath { get; set; }
        public string FtpFolderPath { get; set; }
        public SharePointDestinationProperties SharePointProperties { get; set; }
        public ScanFlowIntegrationBehavior IntegrationBehavior { get; set; }

        /// <summary>
        /// IntegrationBehavior and SharePointProperties start non-null because IsEqual requires
        /// them on this side and CopyTo calls into them without checks.
        /// </summary>
        public ScanFlowDestination()
        {
            IntegrationBehavior = new ScanFlowIntegrationBehavior();
            SharePointProperties = new SharePointDestinationProperties();
        }

        /// <summary>
        /// The conditions are joined with &amp;&amp;, so the first mismatch stops the check. A null
        /// IntegrationBehavior or SharePointProperties on this side yields false even when the
        /// other side's is also null; a null on the other side is rejected by the nested IsEqual.
        /// </summary>
        public bool IsEqual(ScanFlowDestination scanFlowDestinationToCompare)
        {
            return scanFlowDestinationToCompare != null
                   && DestinationType == scanFlowDestinationToCompare.DestinationType
                   && string.Equals(DefaultFolderPath, scanFlowDestinationToCompare.DefaultFolderPath,StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(FtpFolderPath, scanFlowDestinationToCompare.FtpFolderPath, StringComparison.InvariantCultureIgnoreCase)
                   && IntegrationBehavior != null && IntegrationBehavior.IsEqual(scanFlowDestinationToCompare.IntegrationBehavior)
                   && SharePointProperties != null && SharePointProperties.IsEqual(scanFlowDestinationToCompare.SharePointProperties);
        }

        /// <summary>
        /// Copies the type and both folder paths, then hands the nested objects to their CopyTo.
        /// The target must already hold non-null nested instances, or ArgumentNullException is
        /// thrown.
        /// </summary>
        public void CopyTo(ScanFlowDestination scanFlowDestinationToCopyTo)
        {
            if (scanFlowDestinationToCopyTo == null)
            {
                throw new ArgumentNullException("scanFlowDestinationToCopyTo");
            }

            scanFlowDestinationToCopyTo.DestinationType = DestinationType;
            scanFlowDestinationToCopyTo.DefaultFolderPath = DefaultFolderPath;
            scanFlowDestinationToCopyTo.FtpFolderPath = FtpFolderPath;
            IntegrationBehavior.CopyTo(scanFlowDestinationToCopyTo.IntegrationBehavior);
            SharePointProperties.CopyTo(scanFlowDestinationToCopyTo.SharePointProperties);
        }
    }

    /// <summary>
    /// Integration settings of a destination: an on/off flag, folder and FTP folder paths, a
    /// destination type and the XML tags tied to the flow.
    /// </summary>
    public class ScanFlowIntegrationBehavior
    {
        public bool Enabled { get; set; }
        public string IntegrationFolderPath { get; set; }
        public string IntegrationFtpFolderPath { get; set; }
        public IntegrationDestinationType IntegrationDestinationType { get; set; }
        public List<ScanFlowXMLTag> XMLTags { get; set; }

        /// <summary>
        /// XMLTags starts empty because IsEqualXMLTags returns false when this side's list is null.
        /// </summary>
        public ScanFlowIntegrationBehavior()
        {
            XMLTags = new List<ScanFlowXMLTag>();
        }

        /// <summary>
        /// Paths compare ignoring case, the flag and type compare exactly, and the tag lists go
        /// through IsEqualXMLTags.
        /// </summary>
        public bool IsEqual(ScanFlowIntegrationBehavior scanFlowIntegrationBehaviorToCompare)
        {
            return scanFlowIntegrationBehaviorToCompare != null
                   && Enabled == scanFlowIntegrationBehaviorToCompare.Enabled
                   && string.Equals(IntegrationFtpFolderPath, scanFlowIntegrationBehaviorToCompare.IntegrationFtpFolderPath,StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(IntegrationFolderPath, scanFlowIntegrationBehaviorToCompare.IntegrationFolderPath, StringComparison.InvariantCultureIgnoreCase)
                   && IntegrationDestinationType == scanFlowIntegrationBehaviorToCompare.IntegrationDestinationType
                   && IsEqualXMLTags(scanFlowIntegrationBehaviorToCompare.XMLTags);
        }

        /// <summary>
        /// Copies the flag, both paths and the type; the target's XMLTags list is left as it is.
        /// </summary>
        public void CopyTo(ScanFlowIntegrationBehavior scanFlowIntegrationBehaviorToCopyTo)
        {
            if (scanFlowIntegrationBehaviorToCopyTo == null)
            {
                throw new ArgumentNullException("scanFlowIntegrationBehaviorToCopyTo");
            }

            scanFlowIntegrationBehaviorToCopyTo.Enabled = Enabled;
            scanFlowIntegrationBehaviorToCopyTo.IntegrationFolderPath = IntegrationFolderPath;
            scanFlowIntegrationBehaviorToCopyTo.IntegrationFtpFolderPath = IntegrationFtpFolderPath;
            scanFlowIntegrationBehaviorToCopyTo.IntegrationDestinationType = IntegrationDestinationType;
        }

        /// <summary>
        /// Lists match when their counts agree and each tag here finds a partner in the other list;
        /// list order does not matter.
        /// </summary>
        private bool IsEqualXMLTags(List<ScanFlowXMLTag> scanFlowXMLTagsToCompare)
        {
            if (XMLTags == null || XMLTags.Count != scanFlowXMLTagsToCompare.Count)
            {
                return false;
            }

            foreach (var tag in XMLTags)
            {
                // The partner search uses == on Key and Value, which is case-sensitive, before
                // tag.IsEqual compares ignoring case. A tag with Key "Client" and Value "A"
                // therefore finds no partner in a list holding "client"/"A", and the lists differ.
                if (!tag.IsEqual(scanFlowXMLTagsToCompare.FirstOrDefault(x => x.Value == tag.Value && x.Key == tag.Key)))
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Scan settings; each setting has a Changeable flag of the same stem, and IsEqual and CopyTo
    /// both cover all twelve properties.
    /// </summary>
    public class ScanProperties
    {
        public int DigitalizationQuality { get; set; }
        public bool ChangeableDigitalizationQuality { get; set; }
        public int PaperSize { get; set; }
        public bool ChangeablePaperSize { get; set; }
        public Orientation Orientation { get; set; }
        public bool ChangeableOrientation { get; set; }
        public ColorMode ColorMode { get; set; }
        public bool ChangeableColorMode { get; set; }
        public bool KeepBlankPages { get; set; }
        public bool ChangeableKeepBlankPages { get; set; }
        public ScanMode ScanMode { get; set; }
        public bool ChangeableScanMode { get; set; }

        /// <summary>
        /// Every value and flag must match exactly; a null argument gives false.
        /// </summary>
        public bool IsEqual(ScanProperties scanPropertiesToCompare)
        {
            return scanPropertiesToCompare != null
                   && DigitalizationQuality == scanPropertiesToCompare.DigitalizationQuality
                   && ChangeableDigitalizationQuality == scanPropertiesToCompare.ChangeableDigitalizationQuality
                   && PaperSize == scanPropertiesToCompare.PaperSize
                   && ChangeablePaperSize == scanPropertiesToCompare.ChangeablePaperSize
                   && Orientation == scanPropertiesToCompare.Orientation
                   && ChangeableOrientation == scanPropertiesToCompare.ChangeableOrientation
                   && ColorMode == scanPropertiesToCompare.ColorMode
                   && ChangeableColorMode == scanPropertiesToCompare.ChangeableColorMode
                   && KeepBlankPages == scanPropertiesToCompare.KeepBlankPages
                   && ChangeableKeepBlankPages == scanPropertiesToCompare.ChangeableKeepBlankPages
                   && ScanMode == scanPropertiesToCompare.ScanMode
                   && ChangeableScanMode == scanPropertiesToCompare.ChangeableScanMode;
        }

        public void CopyTo(ScanProperties scanPropertiesToCopyTo)
        {
            if (scanPropertiesToCopyTo == null)
            {
                throw new ArgumentNullException("scanPropertiesToCopyTo");
            }

            scanPropertiesToCopyTo.DigitalizationQuality = DigitalizationQuality;
            scanPropertiesToCopyTo.ChangeableDigitalizationQuality = ChangeableDigitalizationQuality;
            scanPropertiesToCopyTo.PaperSize = PaperSize;
            scanPropertiesToCopyTo.ChangeablePaperSize = ChangeablePaperSize;
            scanPropertiesToCopyTo.Orientation = Orientation;
            scanPropertiesToCopyTo.ChangeableOrientation = ChangeableOrientation;
            scanPropertiesToCopyTo.ColorMode = ColorMode;
            scanPropertiesToCopyTo.ChangeableColorMode = ChangeableColorMode;
            scanPropertiesToCopyTo.KeepBlankPages = KeepBlankPages;
            scanPropertiesToCopyTo.ChangeableKeepBlankPages = ChangeableKeepBlankPages;
            scanPropertiesToCopyTo.ScanMode = ScanMode;
            scanPropertiesToCopyTo.ChangeableScanMode = ChangeableScanMode;
        }
    }

    /// <summary>
    /// A key/value pair linked to a scan flow both by reference and by ScanFlowID.
    /// </summary>
    public class ScanFlowXMLTag
    {
        private ScanFlow _scanFlow;

        public int TagID { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public int ScanFlowID { get; set; }
        /// <summary>
        /// The setter writes ScanFlowID before storing the reference: 0 when cleared, otherwise the
        /// flow's ScanFlowID, so a flow with ID 12 sets 12. Writing ScanFlowID directly leaves the
        /// reference unchanged.
        /// </summary>
        public ScanFlow ScanFlow
        {
            get { return _scanFlow; }
            set
            {
                if (value == null)
                {
                    ScanFlowID = 0;
                }
                else
                {
                    ScanFlowID = value.ScanFlowID;
                }
                
                _scanFlow = value;
            }
        }

        /// <summary>
        /// Key and Value compare ignoring case; TagID and ScanFlowID are not compared.
        /// </summary>
        public bool IsEqual(ScanFlowXMLTag scanFlowXMLTagToCompare)
        {
            return scanFlowXMLTagToCompare != null
                   && string.Equals(Key, scanFlowXMLTagToCompare.Key, StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(Value, scanFlowXMLTagToCompare.Value,StringComparison.InvariantCultureIgnoreCase);
        }
    }

    public class SharePointDestinationProperties
    {
        public string Site { get; set; }
        public string Library { get; set; }
        public string ClientFolder { get; set; }

        /// <summary>
        /// Site, Library and ClientFolder compare ignoring case, and a field that is null on both
        /// sides counts as equal, as string.Equals treats two nulls.
        /// </summary>
        public bool IsEqual(SharePointDestinationProperties shrarePointProperties)
        {
            return shrarePointProperties != null
                   && string.Equals(shrarePointProperties.Site, Site,
                       StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(shrarePointProperties.Library, Library,
                       StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(shrarePointProperties.ClientFolder, ClientFolder,
                       StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Copies Site, Library and ClientFolder onto the target.
        /// </summary>
        public void CopyTo(SharePointDestinationProperties shrarePointPropertiesToCopyTo)
        {
            if (shrarePointPropertiesToCopyTo == null)
            {
                throw new ArgumentNullException("shrarePointPropertiesToCopyTo");
            }

            shrarePointPropertiesToCopyTo.Site = Site;
            shrarePointPropertiesToCopyTo.Library = Library;
            shrarePointPropertiesToCopyTo.ClientFolder = ClientFolder;
        }
    }
}
