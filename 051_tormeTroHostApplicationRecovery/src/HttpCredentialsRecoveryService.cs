/*
 * Exports all HTTP credentials through HttpCredential's static lookup. Import calls SafeSave on
 * each given credential in list order, with no shared unit of work and no final commit.
 */
using JalvaTec.tormeTro.Host.Business;
using tormeTro.Host.Application.Recovery.Interfaces;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery
{
    public class HttpCredentialsRecoveryService : IHttpCredentialsRecoveryService
    {
        public List<HttpCredential> Export() => HttpCredential.GetAllHttpCredential();

        public void Import(List<HttpCredential> httpCredentials)
        {
            foreach (var httpCredential in httpCredentials)
            {
                httpCredential.SafeSave();
            }
        }
    }
}
