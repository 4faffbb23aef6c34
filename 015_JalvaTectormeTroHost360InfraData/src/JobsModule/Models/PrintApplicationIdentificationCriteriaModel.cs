/*
 * Concrete form of one identification criterion of a print application. PrintApplicationsApi
 * passes a converter for this type so the deserializer can build criteria that are declared only
 * by interface.
 */
using tormeTro360.Common.Sync.Domain.JobsModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.JobsModule.Models
{
    public class PrintApplicationIdentificationCriteriaModel : IPrintApplicationIdentificationCriteria
    {
        #region - Properties -

        public PrintApplicationIdentificationCriteriaTypes Type { get; set; }

        public bool RemoveTextFromJobTitle { get; set; }

        public string Text { get; set; }

        #endregion
    }
}
