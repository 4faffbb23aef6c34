/*
 * Declares three yes/no checks on data center and enterprise state.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
  public interface IDataCenterStatusService
  {
    bool IsWorking();
    bool EnterpriseExists();
    bool IsDomainSyncEnabled();
  }
}
