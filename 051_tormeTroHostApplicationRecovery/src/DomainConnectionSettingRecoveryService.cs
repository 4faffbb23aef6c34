/*
 * Moves domain connection settings through a unit of work resolved from the IoC container. Export
 * returns every stored setting. Import, within one unit of work, deletes stored settings whose
 * domain name equals an incoming one, adds all incoming settings and commits once.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using tormeTro.Host.Application.Recovery.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace tormeTro.Host.Application.Recovery
{
    public class DomainConnectionSettingRecoveryService : IDomainConnectionsSettingRecoveryService
    {
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;

        public DomainConnectionSettingRecoveryService()
        {
            _hostUnitOfWorkFactory = IoC.GetInstance().Get<IHostUnitOfWorkFactory>();
        }

        public List<DomainConnectionSettings> Export() => _hostUnitOfWorkFactory.Create().DomainsConnectionSettings.RetrieveAll(false).ToList();

        public void Import(List<DomainConnectionSettings> domainConnectionSettingsToAdd)
        {
            using (var transaction = _hostUnitOfWorkFactory.Create())
            {
                var connections = transaction.DomainsConnectionSettings.RetrieveAll(false).ToList();

                // When nothing is stored yet, the deletion pass is skipped and every incoming
                // setting is added as new.
                if (connections != null && connections.Any())
                {
                    // Each incoming setting is paired with the first stored setting that has the
                    // same domain name, compared as an exact, case-sensitive string. Deleting that
                    // entry lets the add below replace it.
                    foreach (var removeConnection in domainConnectionSettingsToAdd
                        .Select(c => connections.Find(con => con.DomainName == c.DomainName))
                        .ToList())
                    {
                        transaction.DomainsConnectionSettings.Delete(removeConnection);
                    }
                }

                foreach (var domainConnectionSetting in domainConnectionSettingsToAdd)
                {
                    transaction.DomainsConnectionSettings.Add(domainConnectionSetting);
                }

                // If anything above throws, Commit is not reached and the using block disposes the
                // unit of work.
                transaction.Commit();
            }
        }
    }
}
