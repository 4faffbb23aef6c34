/*
 * Describes one text rule (prefix, suffix or wildcard) used to recognize a print application. It
 * holds a back reference to its owner, and the owner's ID is copied alongside it.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    public class PrintApplicationIdentificationCriteria
    {
        public int PrintApplicationIdentificationCriteriaID { get; set; }
        public int PrintApplicationID { get; set; }
        public PrintApplicationIdentificationCriteriaTypes Type { get; set; }
        public Boolean RemoveTextFromJobTitle { get; set; }
        public String Text { get; set; }

        private PrintApplication _printApplication;
        /// <summary>
        /// Assigning the owner copies its PrintApplicationID at that moment, and null resets the ID
        /// to 0. Later changes to the owner's ID are not followed.
        /// </summary>
        public PrintApplication PrintApplication
        {
            get { return _printApplication; }
            set
            {
                _printApplication = value;
                if (_printApplication == null)
                {
                    PrintApplicationID = 0;
                    return;
                }
                PrintApplicationID = _printApplication.PrintApplicationID;
            }
        }

        /// <summary>
        /// Compares only the removal flag, the type and the text (case-insensitive); IDs and owner
        /// are ignored.
        /// </summary>
        public bool IsEqual(PrintApplicationIdentificationCriteria identificationCriteriaToCompare)
        {
            if (identificationCriteriaToCompare == null)
                return false;

            return RemoveTextFromJobTitle == identificationCriteriaToCompare.RemoveTextFromJobTitle &&
                String.Equals(Text, identificationCriteriaToCompare.Text, StringComparison.InvariantCultureIgnoreCase) &&
                Type == identificationCriteriaToCompare.Type;
        }


    }
}
