/*
 * Collects the enabled policies that apply to one user on one printer device. LoadPolicyList
 * resolves the user, the device (replaced by its consolidation main device when one exists) and
 * the device's group. It then adds policies from seven repository queries in fixed order, tagging
 * each with a level from 1 to 6, and reverses the list. AddPolicy drops disabled policies and any
 * PolicyID already present, so a policy keeps the level of the first query that returned it. Both
 * load paths return true, and the list is never cleared, so a second call on the same instance
 * deduplicates against and reverses the earlier result too.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyMapper.Mappers;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    using JalvaTec.tormeTro.Host.Cache.Business;

    public class PoliciesManager
    {

        /// <summary>
        /// Pairs a policy with the level of the query that first supplied it.
        /// </summary>
        public struct PolicyData
        {
            public Policy ObjPolicy { get; set; } 

            public int Level { get; set; } //-- menor = prioridade
        }
        private List<PolicyData> _policyList;
        public List<PolicyData> PolicyList { get { return _policyList; } }

        public PoliciesManager()
        {
            _policyList = new List<PolicyData>();
        }

        /// <summary>
        /// An unknown serial number, or a lookup that throws, gives a null device, which is treated
        /// as device id 0.
        /// </summary>
        public bool LoadPolicyList(String deviceSerialNumber, AccessUserCredential objAccessUserCredential)
        {
            return LoadPolicyList(GetDevice(deviceSerialNumber), objAccessUserCredential);
        }

        // Cria uma lista com policies ja ordenadas por prioridade e validadas no banco.
        public bool LoadPolicyList(PrinterDevice objDevice, AccessUserCredential objAccessUserCredential)
        {
            // With policies disabled, the method returns true and leaves the list unchanged.
            if (!CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicy>().PoliciesEnabled)
            {
                return true;
            }

            UserManager um = new UserManager();
            // An unresolved user becomes id 0, and that id is still passed to the repository
            // queries.
            var user = um.GetUserByUserCredential(objAccessUserCredential);
            var userId = user != null ? user.UserID : 0;
            var deviceId = objDevice != null ? objDevice.PrinterDeviceID : 0;
            // A consolidated device's main id replaces the device id for the user-on-device and
            // device queries. The group id still comes from the original device.
            var consolidatedDeviceId = GetConsolidatedDeviceId(deviceId);
            if (consolidatedDeviceId > 0) deviceId = consolidatedDeviceId;

            var groupId = 0;
            if (objDevice != null && objDevice.PrinterDeviceGroup != null)
                groupId = objDevice.PrinterDeviceGroup.PrinterDeviceGroupID;

            // Queries run from most specific to least specific. For example, a policy returned
            // both for the user (level 2) and for the device (level 4) keeps level 2. The Reverse
            // that follows turns [L1, L2, L6] into [L6, L2, L1].
            GetUserOnDevicePolicyList(userId, deviceId).ForEach(obj => AddPolicy(obj, 1));
            GetUserPolicyList(userId).ForEach(obj => AddPolicy(obj, 2));
            GetUserGroupPolicyList(userId).ForEach(obj => AddPolicy(obj, 3));
            GetDevicePolicyList(deviceId).ForEach(obj => AddPolicy(obj, 4));
            GetDeviceGroupPolicyList(groupId).ForEach(obj => AddPolicy(obj, 5));
            GetAllUsers().ForEach(obj => AddPolicy(obj, 6)); //-- Politicas para todos os usuarios
            GetAllDevices().ForEach(obj => AddPolicy(obj, 6));

            //-- A menor politica tem maior prioridade
            _policyList.Reverse();
            return true;
        }

        private List<Policy> GetAllUsersOnDevice(int printerDeviceID)
        {
            RepositorioAdoPolicyMember repo =
                new RepositorioAdoPolicyMember();
            return repo.GetPoliciesByAllUsersOnDevice(printerDeviceID);
        }

        private List<Policy> GetAllDeviceGroups()
        {
            RepositorioAdoPolicyMember repo =
                new RepositorioAdoPolicyMember();
            return repo.GetPoliciesByAllDeviceGroup();
        }

        private List<Policy> GetAllDevices()
        {
            var repo = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyMember>();
            return repo.GetPoliciesByAllDevices();
        }

        private List<Policy> GetAllGroups()
        {
            RepositorioAdoPolicyMember repo = new RepositorioAdoPolicyMember();
            return repo.GetPoliciesByAllGroups();
        }

        private List<Policy> GetAllUsers()
        {
            var repo = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyMember>();
            return repo.GetPoliciesAllUsers();
        }

        /// <summary>
        /// Linear scan on PolicyID. A disabled policy is skipped even when an enabled copy exists.
        /// </summary>
        private void AddPolicy(Policy objPolicyToAdd, int level)
        {
            if (objPolicyToAdd.Enabled)
            {
                foreach (PolicyData objPolicyData in _policyList)
                {
                    if (objPolicyData.ObjPolicy.PolicyID == objPolicyToAdd.PolicyID) {
                        return;
                    }
                }
                PolicyData data = new PolicyData();
                data.ObjPolicy = objPolicyToAdd;
                data.Level = level; //-- Nivel de aplicacao, menor maior prioridade

                _policyList.Add(data);
            }
        }

        private List<Policy> GetUserOnDevicePolicyList(int idUser, int idDevice)
        {
            if(idDevice > 0){
                var repo = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyMember>();
                return repo.GetPoliciesByUserOnDevice(idUser, idDevice);
            }
            // O dispotivo pode vir zerado, nesses casos não precisar buscar a policy.
            return new List<Policy>();
        }
        
        private List<Policy> GetDeviceGroupPolicyList(int idDeviceGroup)
        {
            var repo = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyMember>();
            return repo.GetPoliciesByDeviceGroup(idDeviceGroup);
        }

        private List<Policy> GetDevicePolicyList(int idDevice)
        {
           var repo = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyMember>();
           return repo.GetPoliciesByDevice(idDevice);            
        }

        /// <summary>
        /// 0 means "no consolidation" to the caller, both for device 0 and for a device without a
        /// consolidation record.
        /// </summary>
        private int GetConsolidatedDeviceId(int idDevice)
        {
            if (idDevice == 0) return 0;
            var repo = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDeviceConsolidation>();
            PrinterDeviceConsolidation pdc = repo.Retrieve(idDevice);
            if (pdc == null) return 0;
            return pdc.PrinterDeviceMainID;
        }

        /// <summary>
        /// Any exception from the repository is returned as null.
        /// </summary>
        private PrinterDevice GetDevice(String deviceSerialNumber)
        {
            try
            {
                IRepositorioPrinterDevice repositorio = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDevice>();
                return repositorio.RetrieveBySerialNumber(deviceSerialNumber);
            }
            catch {}
            return null;
        }

        /// <summary>
        /// A user with groups gets the concatenated policies of every group, with duplicates left
        /// for AddPolicy to drop. For example, groups 3 and 5 both containing policy 9 give policy
        /// 9 twice here and once in the list. A user of 0, or one with no groups, falls back to
        /// querying group id 0.
        /// </summary>
        private List<Policy> GetUserGroupPolicyList(int userID)
        {
            var repoPolicyMember = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyMember>();
            int userDomainGroupID = 0;
            if(userID > 0){
                var repo = CacheRepositoryIoC.GetInstance().Get<IRepositorioUserDomainGroup>();
                var listUserGroup = repo.RetrieveAllByUser(userID);
                if(listUserGroup != null && listUserGroup.Count > 0)
                {
                    List<Policy> retorno = new List<Policy>();
                    foreach(var userGroup in listUserGroup)
                    {
                        repoPolicyMember.GetPoliciesByGroup(userGroup.UserDomainGroupID).ForEach(obj => retorno.Add(obj));
                    }
                    return retorno;
                }
            }
            return repoPolicyMember.GetPoliciesByGroup(userDomainGroupID);
        }

        private List<Policy> GetUserPolicyList(int userID)
        {
            var repo = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyMember>();
            return repo.GetPoliciesByUser(userID);
        }
	}
}
