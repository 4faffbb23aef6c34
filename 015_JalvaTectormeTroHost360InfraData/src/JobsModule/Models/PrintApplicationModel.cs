/*
 * One print application as returned by the print-applications endpoint. Its criteria are typed by
 * interface, and the converter PrintApplicationsApi passes to the deserializer names
 * PrintApplicationIdentificationCriteriaModel as their concrete type.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.JobsModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.JobsModule.Models
{
    public class PrintApplicationModel : IPrintApplication
    {
        #region - Properties -

        public int ID { get; set; }

        public string Name { get; set; }

        public IEnumerable<IPrintApplicationIdentificationCriteria> IdentificationCriterias { get; set; }

        #endregion
    }
}
