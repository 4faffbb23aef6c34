/*
 * Generic page of results with its page number and size, the total pages and records, and a
 * NextPageUrl for the following page.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models
{
    public class PagedResults<T>
    {
        #region - Properties -

        public int PageNumber { get; set; }

        public int PageSize { get; set; }

        public int TotalNumberOfPages { get; set; }

        public int TotalNumberOfRecords { get; set; }

        public string NextPageUrl { get; set; }

        public IEnumerable<T> Results { get; set; }

        #endregion
    }
}
