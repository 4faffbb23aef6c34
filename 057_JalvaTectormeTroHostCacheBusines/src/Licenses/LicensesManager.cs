using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.Licenses
{
    /// <summary>
    /// Keeps the printer counts the releaser servers report, one record per releaser (its strong
    /// name), until SyncReleaserLicensePrinters sends them to the data center, which checks them
    /// against the enterprise's licences.
    /// </summary>
    public class LicensesManager
    {
        private readonly IRepositorioReleaserPrinters _repository;

        public LicensesManager()
        {
            _repository = new RepositorioAdoReleaserPrinters();
        }

        /// <summary>
        /// Stores what a releaser reported: a releaser that reported before has its record
        /// replaced. A report without the releaser's strong name or host name, or with a negative
        /// count, is refused.
        /// </summary>
        public void ProcessReleaserLicensePrinters(ReleaserLicensePrinters releaserLicensePrinters)
        {
            if (releaserLicensePrinters == null
                || string.IsNullOrWhiteSpace(releaserLicensePrinters.StrongName)
                || string.IsNullOrWhiteSpace(releaserLicensePrinters.HostName)
                || releaserLicensePrinters.PrintersCount < 0)
            {
                throw new ArgumentException("Dados de licença do releaser inválidos.");
            }

            releaserLicensePrinters.LastDateSynced = DateTime.Now;

            ReleaserLicensePrinters stored = _repository.RetrieveByStrongName(releaserLicensePrinters.StrongName);

            if (stored == null)
            {
                _repository.Insert(releaserLicensePrinters);
            }
            else
            {
                releaserLicensePrinters.ReleaserLicensePrintersID = stored.ReleaserLicensePrintersID;
                _repository.Update(releaserLicensePrinters);
            }
        }

        /// <summary>
        /// Checks the records kept at this host: a record that breaks the rules of
        /// ProcessReleaserLicensePrinters is removed, and of several records of one releaser only
        /// the latest is kept, so no releaser's printers are counted twice.
        /// </summary>
        public void VerifyLocalReleaserLicensePrinters()
        {
            List<ReleaserLicensePrinters> records = _repository.RetrieveAll();

            foreach (ReleaserLicensePrinters record in records.Where(r => string.IsNullOrWhiteSpace(r.StrongName)
                                                                          || string.IsNullOrWhiteSpace(r.HostName)
                                                                          || r.PrintersCount < 0).ToList())
            {
                _repository.Delete(record.ReleaserLicensePrintersID);
                records.Remove(record);
            }

            foreach (var releaser in records.GroupBy(r => r.StrongName, StringComparer.OrdinalIgnoreCase))
            {
                foreach (ReleaserLicensePrinters older in releaser.OrderByDescending(r => r.LastDateSynced).Skip(1))
                {
                    _repository.Delete(older.ReleaserLicensePrintersID);
                }
            }
        }
    }
}
