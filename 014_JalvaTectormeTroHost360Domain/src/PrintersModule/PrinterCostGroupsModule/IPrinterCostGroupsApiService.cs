/*
 * Returns every printer cost group as a list, for a given identity token.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule
{
    public interface IPrinterCostGroupsApiService
    {
        List<PrinterCostGroup> GetAllPrinterCostGroups(String identityToken);
    }
}
