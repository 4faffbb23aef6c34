/*
 * Standalone repository for ReleaserLicensePrinters records, not derived from IRepositorio, whose
 * Insert returns an int id, with update, delete by id or all, full listing, and single lookups by
 * id, strong name, host name or IP address.
 */
using JalvaTec.tormeTro.Host.Cache.Business.Licenses;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioReleaserPrinters
    {
        #region Métodos

        int Insert(ReleaserLicensePrinters releaserLicensePrinters);
        void Update(ReleaserLicensePrinters releaserLicensePrinters);
        void Delete(int releaserLicensePrintersID);
        void DeleteAll();
        List<ReleaserLicensePrinters> RetrieveAll();
        ReleaserLicensePrinters RetrieveByID(int releaserLicensePrintersID);
        ReleaserLicensePrinters RetrieveByStrongName(string strongName);
        ReleaserLicensePrinters RetrieveByHostName(string hostName);
        ReleaserLicensePrinters RetrieveByIpAddress(string ipAddress);

        #endregion
    }
}
