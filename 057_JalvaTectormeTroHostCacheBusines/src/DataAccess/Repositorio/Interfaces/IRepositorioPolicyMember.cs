/*
 * Policy membership repository contract whose queries return the Policy objects reached through
 * membership, not PolicyMember records, selected by user, device, device group or group.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPolicyMember : IRepositorio<PolicyMember>
    {
        /// <summary>
        /// User, device and group queries have matching all-users and all-devices variants that
        /// take no id.
        /// </summary>
        List<Policy> GetPoliciesByUser(int idUser);
        List<Policy> GetPoliciesAllUsers();
        List<Policy> GetPoliciesByUserOnDevice(int idUser, int idDevice);
        List<Policy> GetPoliciesByDeviceGroup(int idDeviceGroup);
        List<Policy> GetPoliciesByDevice(int idDevice);
        List<Policy> GetPoliciesByAllDevices();
        List<Policy> GetPoliciesByGroup(int idGroup);
        /// <summary>
        /// Removal is offered either parameterless or restricted to one policy id.
        /// </summary>
        void Remove();
        void RemoveByPolicyId(int policyId);
    }
}
