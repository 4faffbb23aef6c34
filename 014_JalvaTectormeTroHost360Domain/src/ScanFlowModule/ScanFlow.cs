/*
 * Models a scan flow: its scan settings, destination, ordered steps and optional FTP and
 * SharePoint settings objects, each kept alongside a nullable ID. CopyTo pushes the descriptive
 * fields into another instance, and hands the nested ScanProperties and Destination to their own
 * CopyTo methods. IsEqual compares the same fields plus the two settings IDs, then the steps. Step
 * comparison pairs steps by PrimaryKeyDC and passes each pair to the step's own IsEqual, which
 * also checks runtime type and Order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public class ScanFlow
    {
        private ScanFlowSharePointSettings _scanFlowSharePointSettings;
        private ScanFlowFtpSettings _scanFlowFtpSettings;

        public int ScanFlowID { get; set; }
        public int PrimaryKeyDC { get; set; }
        public string Name { get; set; }
        public string ScanFlowGroupName { get; set; }
        public ScanProperties ScanProperties { get; set; }
        public ScanFlowDestination Destination { get; set; }
        public bool ApplicableToAll { get; set; }
        public List<ScanFlowStep> Steps { get; set; }
        /// <summary>
        /// Nullable key for the FTP settings; the ScanFlowFtpSettings setter keeps it in step, but
        /// writing it directly leaves the settings object unchanged.
        /// </summary>
        public int? ScanFlowFtpSettingsID { get; set; }
        public ScanFlowFtpSettings ScanFlowFtpSettings
        {
            get { return _scanFlowFtpSettings; }
            // The object is stored first and the ID follows it: null clears the ID, otherwise the
            // object's ScanFlowFtpSettingsID is copied, so settings with ID 7 leave
            // ScanFlowFtpSettingsID at 7.
            set
            {
                _scanFlowFtpSettings = value;

                if (_scanFlowFtpSettings == null)
                {
                    ScanFlowFtpSettingsID = null;
                    return;
                }

                ScanFlowFtpSettingsID = _scanFlowFtpSettings.ScanFlowFtpSettingsID;
            }
        }
        public int? ScanFlowSharePointSettingsID { get; set; }
        public ScanFlowSharePointSettings ScanFlowSharePointSettings
        {
            get { return _scanFlowSharePointSettings; }
            // Same pairing as the FTP setter: the ID becomes null when the settings are cleared
            // and takes the object's ScanFlowSharePointSettingsID otherwise.
            set
            {
                _scanFlowSharePointSettings = value;

                if (_scanFlowSharePointSettings == null)
                {
                    ScanFlowSharePointSettingsID = null;
                    return;
                }

                ScanFlowSharePointSettingsID = _scanFlowSharePointSettings.ScanFlowSharePointSettingsID;
            }
        }

        /// <summary>
        /// ScanProperties, Destination and Steps start as empty instances because CopyTo calls into
        /// ScanProperties and Destination on both sides without null checks.
        /// </summary>
        public ScanFlow()
        {
            this.ScanProperties = new ScanProperties();
            
            Destination = new ScanFlowDestination();
            Steps = new List<ScanFlowStep>();
        }

        /// <summary>
        /// Copies the descriptive fields and the nested scan properties and destination into an
        /// existing target; the target keeps its own ScanFlowID, settings objects, settings IDs and
        /// Steps.
        /// </summary>
        public void CopyTo(ScanFlow scanFlowToCopyTo)
        {
            if (scanFlowToCopyTo == null)
            {
                throw new ArgumentNullException("scanFlowToCopyTo");
            }

            scanFlowToCopyTo.PrimaryKeyDC = PrimaryKeyDC;
            scanFlowToCopyTo.Name = Name;
            scanFlowToCopyTo.ScanFlowGroupName = ScanFlowGroupName;
            scanFlowToCopyTo.ApplicableToAll = ApplicableToAll;
            // Writes into the target's own nested instances, so the nested CopyTo throws
            // ArgumentNullException if the target's ScanProperties or Destination is null.
            ScanProperties.CopyTo(scanFlowToCopyTo.ScanProperties);
            Destination.CopyTo(scanFlowToCopyTo.Destination);
        }

        /// <summary>
        /// Checks scalars first, then nested objects, then steps, and returns false at the first
        /// mismatch. Names compare ignoring case, settings compare by ID only, and ScanFlowID is
        /// not compared.
        /// </summary>
        public bool IsEqual(ScanFlow scanFlowToCompare)
        {
            if (scanFlowToCompare == null
                || PrimaryKeyDC != scanFlowToCompare.PrimaryKeyDC
                || !string.Equals(Name, scanFlowToCompare.Name,StringComparison.InvariantCultureIgnoreCase)
                || !string.Equals(ScanFlowGroupName, scanFlowToCompare.ScanFlowGroupName, StringComparison.InvariantCultureIgnoreCase)
                || ApplicableToAll != scanFlowToCompare.ApplicableToAll
                || ScanFlowFtpSettingsID != scanFlowToCompare.ScanFlowFtpSettingsID
                || ScanFlowSharePointSettingsID != scanFlowToCompare.ScanFlowSharePointSettingsID)
            {
                return false;
            }

            // Both sides null counts as equal; when this side is set and the other is null,
            // ScanProperties.IsEqual returns false for the null argument.
            if (ScanProperties == null && scanFlowToCompare.ScanProperties != null
                || ScanProperties != null && !ScanProperties.IsEqual(scanFlowToCompare.ScanProperties))
            {
                return false;
            }

            if (Destination == null && scanFlowToCompare.Destination != null
                || Destination != null && !Destination.IsEqual(scanFlowToCompare.Destination))
            {
                return false;
            }

            return IsEqualScanFlowSteps(scanFlowToCompare.Steps);

        }

        /// <summary>
        /// Two null lists are equal; otherwise the counts must match and each step here must find a
        /// partner with the same PrimaryKeyDC in the other list.
        /// </summary>
        private bool IsEqualScanFlowSteps(List<ScanFlowStep> stepsToCompare)
        {
            if (Steps == null && stepsToCompare == null)
            {
                return true;
            }

            if (stepsToCompare == null || Steps.Count != stepsToCompare.Count)
            {
                return false;
            }

            foreach (var step in Steps)
            {
                // Pairing by key makes list position irrelevant: [pk 1, pk 2] matches [pk 2, pk 1]
                // if each pair agrees, Order included. A missing key yields null, which every step
                // IsEqual rejects.
                if (!step.IsEqual(stepsToCompare.FirstOrDefault(s => s.PrimaryKeyDC == step.PrimaryKeyDC)))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
