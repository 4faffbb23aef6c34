/*
 * Fetches printer changes since a last sync date, in pages of the given size, authorized by an
 * identity token string.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule
{
    public interface IPrintersApiService
    {
        ServerChangesReport<Printer, Printer> GetPrinters(DateTime lastSyncDate, int syncPageSize, String identityToken);
    }
}
