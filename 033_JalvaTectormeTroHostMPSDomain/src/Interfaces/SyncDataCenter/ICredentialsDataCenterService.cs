/*
 * Declares data center calls that return the stored SNMP entries and HTTP credentials as two
 * separate lists.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.Business;
    using System.Collections.Generic;

    #endregion Using Directives

    public interface ICredentialsDataCenterService
    {
        #region Public Methods

        List<SnmpEntry> GetSnmpCredentials();

        List<HttpCredential> GetHttpCredentials();

        #endregion
    }
}
