/*
 * Converts print applications from the 360 domain model into the cache's legacy PrintApplication
 * and PrintApplicationProperties objects. The list method maps each application in turn. Each
 * application passes its primary key down into the conversion of its identification criteria. Each
 * criterion then becomes one properties record, whose match flags and rule type come from the
 * criterion's Type. Nothing is shared between calls, and every result is a newly built list or
 * object.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.JobsModule
{
    public static class PrintApplicationsExtensions
    {

        #region FIELDS

        /// <summary>
        /// Rule type written for prefix or suffix matching; a wildcard criterion overwrites it with
        /// the value below.
        /// </summary>
        private const int TRADITIONAL_APPLICATION_RULE_TYPE = 1;
        private const int WILDCARD_APPLICATION_RULE_TYPE = 2;

        #endregion

        /// <summary>
        /// Keeps input order and returns an empty list for an empty sequence; a null sequence
        /// throws NullReferenceException at the foreach.
        /// </summary>
        public static List<PrintApplication> AsLegacyPrintApplications(this IEnumerable<JalvaTec.tormeTro.Host._360.Domain.JobsModule.PrintApplication> printApplications)
        {
            var legacyPrintApplications = new List<PrintApplication>();

            foreach (var printApplication in printApplications)
            {
                legacyPrintApplications.Add(printApplication.AsLegacyPrintApplication());
            }

            return legacyPrintApplications;
        }

        /// <summary>
        /// Both the application ID and every child property's PrintApplicationID come from the same
        /// PrimaryKeyDC, so the children always point back to this parent.
        /// </summary>
        public static PrintApplication AsLegacyPrintApplication(this JalvaTec.tormeTro.Host._360.Domain.JobsModule.PrintApplication printApplication)
        {
            return new PrintApplication()
            {
                PrintApplicationID = printApplication.PrimaryKeyDC,
                PrintApplicationName = printApplication.Name,
                Properties = printApplication.IdentificationCriterias.AsLegacyPrintApplicationProperties(printApplication.PrimaryKeyDC)
            };
        }

        public static List<PrintApplicationProperties> AsLegacyPrintApplicationProperties(this IEnumerable<PrintApplicationIdentificationCriteria> identificationCriterias, int printApplicationPrimaryKeyDC)
        {
            var legacyPrintApplicationProperties = new List<PrintApplicationProperties>();

            foreach (var identificationCriteria in identificationCriterias)
            {
                var printApplicationProperty = identificationCriteria.AsLegacyPrintApplicationProperty(printApplicationPrimaryKeyDC);
                legacyPrintApplicationProperties.Add(printApplicationProperty);
            }

            return legacyPrintApplicationProperties;
        }

        /// <summary>
        /// Type is tested as flags, so a criterion with both Prefix and Sufix set gets
        /// BeginNameFind and EndNameFind true and RuleType 1.
        /// </summary>
        public static PrintApplicationProperties AsLegacyPrintApplicationProperty(this PrintApplicationIdentificationCriteria identificationCriteria, int printApplicationPrimaryKeyDC)
        {
            var legacyPrintApplicationProperties = new PrintApplicationProperties();

            legacyPrintApplicationProperties.PrintApplicationID = printApplicationPrimaryKeyDC;
            legacyPrintApplicationProperties.PrintApplicationPropertiesID = identificationCriteria.PrintApplicationIdentificationCriteriaID;
            legacyPrintApplicationProperties.FindString = identificationCriteria.Text;

            if (identificationCriteria.Type.HasFlag(PrintApplicationIdentificationCriteriaTypes.Prefix))
            {
                legacyPrintApplicationProperties.BeginNameFind = true;
                legacyPrintApplicationProperties.RuleType = TRADITIONAL_APPLICATION_RULE_TYPE;
            }

            if (identificationCriteria.Type.HasFlag(PrintApplicationIdentificationCriteriaTypes.Sufix))
            {
                legacyPrintApplicationProperties.EndNameFind = true;
                legacyPrintApplicationProperties.RuleType = TRADITIONAL_APPLICATION_RULE_TYPE;
            }

            // Exact equality, not HasFlag, so only a Type that is exactly WildcardPattern enters;
            // because this check runs last, its RuleType 2 wins over any 1 set above.
            if (identificationCriteria.Type == PrintApplicationIdentificationCriteriaTypes.WildcardPattern)
            {
                legacyPrintApplicationProperties.RuleType = WILDCARD_APPLICATION_RULE_TYPE;
            }

            return legacyPrintApplicationProperties;
        }
    }
}
