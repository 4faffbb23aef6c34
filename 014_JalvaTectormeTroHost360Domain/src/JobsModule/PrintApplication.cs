/*
 * Models a print application, identified by primary key DC and name, together with the text
 * criteria that recognize it. IsEqual compares content, criteria list included. CopyTo moves that
 * content and the criteria onto another instance and points each criterion back at the target.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    public class PrintApplication
    {
        public int PrintApplicationID { get; set; }
        public int PrimaryKeyDC { get; set; }
        public string Name { get; set; }

        public List<PrintApplicationIdentificationCriteria> IdentificationCriterias { get; set; }


        /// <summary>
        /// Starts with an empty criteria list so callers can add criteria directly.
        /// </summary>
        public PrintApplication()
        {
            IdentificationCriterias = new List<PrintApplicationIdentificationCriteria>();
        }

        /// <summary>
        /// PrintApplicationID is ignored, and the name compares case-insensitively.
        /// </summary>
        public bool IsEqual(PrintApplication printApplicationToCompare)
        {
            if (printApplicationToCompare == null)
                return false;

            return PrimaryKeyDC == printApplicationToCompare.PrimaryKeyDC
                   && string.Equals(Name, printApplicationToCompare.Name, StringComparison.InvariantCultureIgnoreCase)
                   && IdentificationCriteriasAreEqual(printApplicationToCompare.IdentificationCriterias);
        }

        /// <summary>
        /// Two null lists count as equal. Otherwise the counts must match, and each criterion of
        /// the other list must equal, by IsEqual, some criterion here, in any order.
        /// </summary>
        private bool IdentificationCriteriasAreEqual(List<PrintApplicationIdentificationCriteria> identificationCriteriasToCompare)
        {
            if (IdentificationCriterias == null && identificationCriteriasToCompare == null)
                return true;

            if (IdentificationCriterias == null && identificationCriteriasToCompare != null ||
                IdentificationCriterias != null && identificationCriteriasToCompare == null ||
                IdentificationCriterias.Count != identificationCriteriasToCompare.Count)
                return false;

            foreach (var identificationCriteriaToCompare in identificationCriteriasToCompare)
            {
                if (!IdentificationCriterias.Exists(i => i.IsEqual(identificationCriteriaToCompare)))
                    return false;
            }

            return true;
        }

        public void CopyTo(PrintApplication printApplicationToCopy)
        {
            if (printApplicationToCopy == null)
            {
                throw new ArgumentNullException();
            }
            // Equals is not overridden in this class, so only the very same instance is refused.
            if (printApplicationToCopy.Equals(this))
            {
                throw new ArgumentException("Copy target cannot be equal to origin.");
            }

            printApplicationToCopy.Name = Name;
            printApplicationToCopy.PrimaryKeyDC = PrimaryKeyDC;

            // The list itself is handed over, not cloned, so afterwards both instances hold the
            // same list and the same criterion objects.
            printApplicationToCopy.IdentificationCriterias = IdentificationCriterias;
            if (printApplicationToCopy.IdentificationCriterias != null)
            {
                foreach (var identificationCriteria in printApplicationToCopy.IdentificationCriterias)
                {
                    // Setting the back reference also overwrites each criterion's
                    // PrintApplicationID with the target's ID.
                    identificationCriteria.PrintApplication = printApplicationToCopy;
                }
            }
        }


    }
}
