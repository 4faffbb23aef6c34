/*
 * OData collection wrapper whose items arrive in a list named Value.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models
{
    internal class PrinterQuotasODataCollectionResponseModel<T>
    {
        public List<T> Value { get; set; }
    }
}
