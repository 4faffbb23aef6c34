/*
 * Downloads the full list of print applications, authorized by an identity token.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    public interface IPrintApplicationsApiService
    {
        List<PrintApplication> GetPrintApplications(string identityToken);
    }
}
