/*
 * Stores and looks up rows of PoliciesMember, each of which links a policy to an ObjectID, an
 * optional PrinterDeviceID and a numeric PolicyMemberType. The SQL is built by concatenation and
 * run on a new DB for each call. Insert and Update write PrinterDeviceID only when the member's
 * type equals enumPolicyMemberType.PrinterType. The GetPolicies methods share one select that
 * joins Policies to their behavior parameters, message and members, differing only in the WHERE
 * conditions on ObjectID, PrinterDeviceID and PolicyMemberType, and all of them map rows with
 * ConverterPolicy. ConverterPolicy and Converter each run one more query per row to load the
 * policy's behavior parameters, and Converter may run another to load the printer device.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    /// <summary>
    /// About: Member to apply in the policys.
    /// </summary>
    public class RepositorioAdoPolicyMember : IRepositorioPolicyMember
    {
        /// <summary>
        /// Retrieve a specified PolicyMember.
        /// </summary>
        /// <param name="id">PolicyMemberId</param>
        /// <returns>Specified PolicyMember</returns>
        public PolicyMember Retrieve(System.Int32 id)
        {
            // Because every join is INNER, a member is only found when its policy has a behavior
            // parameter row and a message row. A policy with two behavior parameters gives two
            // result rows for the same member.
            string sql = @"SELECT        PoliciesMember.PolicyMemberID, PoliciesMember.PolicyID, PoliciesMember.ObjectID, PoliciesMember.PrinterDeviceID, PoliciesMember.PolicyMemberType, 
                         P.PolicyName, P.JobTypeID, P.PolicyType, P.PolicyMessageID, P.Enabled, PBP.PolicyBehaviorID, PBP.PolicyBehaviorValue, PM.MessageText
                         FROM            PoliciesMember INNER JOIN
                         Policies AS P ON PoliciesMember.PolicyID = P.PolicyID INNER JOIN
                         PoliciesBehaviorsParameters AS PBP ON P.PolicyID = PBP.PolicyID INNER JOIN
                         PoliciesMessages AS PM ON P.PolicyMessageID = PM.PolicyMessageID
                         WHERE (PoliciesMember.PolicyMemberID = '" + id.ToString() + "')";

            DB db = new DB();

           // Converter checks the PrinterDeviceID column of this select for DBNull, so that column
           // must stay in the select list.
           return db.Retrieve<PolicyMember>(sql, Converter);
            
        }
        /// <summary>
        /// Insert a new PolicyMember.
        /// </summary>
        /// <param name="policyMember">PolicyMember</param>
        /// <returns>Result of the insert</returns>
        public int Insert(PolicyMember policyMember)
        {
            DB db = new DB();

            StringBuilder sql = new StringBuilder();
            // No initial value is needed, because the try either assigns it or the catch throws.
            int insert;

            // Only PrinterType members carry a PrinterDeviceID. For any other type that column is
            // left out of the INSERT, PrinterDevice is never read, and it may be null.
            if (policyMember.PolicyMemberType == (int)Enums.Enums.enumPolicyMemberType.PrinterType)
            {
                sql.Append("Insert Into PoliciesMember (PolicyMemberID,PolicyID, ObjectID, PrinterDeviceID, PolicyMemberType)");

                // Both Policy and PrinterDevice are dereferenced, so a PrinterType member with
                // either one missing throws NullReferenceException before the SQL runs. The caller
                // supplies PolicyMemberID.
                sql.Append("Values('" + policyMember.PolicyMemberID + "','" + policyMember.Policy.PolicyID + "', '" + policyMember.ObjectID + "' ,'" + policyMember.PrinterDevice.PrinterDeviceID + "','" + policyMember.PolicyMemberType + "')");
            }
            else
            {
                sql.Append("Insert Into PoliciesMember (PolicyMemberID,PolicyID, ObjectID,  PolicyMemberType)");

                // Policy must still be set here; its PolicyID is the only value taken from another
                // object.
                sql.Append("Values('" + policyMember.PolicyMemberID + "','" + policyMember.Policy.PolicyID + "', '" + policyMember.ObjectID + "' ,'" + policyMember.PolicyMemberType + "')");
            }
            
            try
            {

                // The value from DB.Insert is passed back to the caller unchanged.
                insert = db.Insert(sql.ToString());

            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception that keeps only the original
                // message text, not the original exception as inner exception.
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + e.Message);
            }

            return insert;
        }
        /// <summary>
        /// Update a specified PolicyMember
        /// </summary>
        /// <param name="policyMember">PolicyMember</param>
        public void Update(PolicyMember policyMember)
        {
            DB db = new DB();

            StringBuilder sql = new StringBuilder();
            // Uses the same split as Insert. For types other than PrinterType, the stored
            // PrinterDeviceID is not touched, so a member switched from PrinterType to another
            // type keeps its old device id in the table.
            if (policyMember.PolicyMemberType == (int)Enums.Enums.enumPolicyMemberType.PrinterType)
            {

                sql.Append("Update PoliciesMember Set PolicyID = '" + policyMember.Policy.PolicyID.ToString() + "' ,ObjectID = '" + policyMember.ObjectID.ToString() + "' ,PrinterDeviceID = '" + policyMember.PrinterDevice.PrinterDeviceID.ToString() + "' ,PolicyMemberType = '" + policyMember.PolicyMemberType.ToString() + "' ");
                // The row is matched on PolicyMemberID alone; if no row has that id, the UPDATE
                // changes nothing.
                sql.Append("Where PolicyMemberID = '" + policyMember.PolicyMemberID.ToString() + "' ");
            }
            else
            {
                sql.Append("Update PoliciesMember Set PolicyID = '" + policyMember.Policy.PolicyID.ToString() + "' ,ObjectID = '" + policyMember.ObjectID.ToString() + "' ,PolicyMemberType = '" + policyMember.PolicyMemberType.ToString() + "' ");
                sql.Append("Where PolicyMemberID = '" + policyMember.PolicyMemberID.ToString() + "' ");
            }

            // Both branches produce a single UPDATE statement, which is sent once here.
            db.Update(sql.ToString());

        }

        /// <summary>
        /// Retrieve all policies.
        /// </summary>
        /// <returns>List with all policies</returns>
        public List<PolicyMember> RetrieveAll()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns policies linked to the given ObjectID with PolicyMemberType '1'.
        /// </summary>
        public List<Policy> GetPoliciesByUser(int idUser)
        {
            // Each joined row becomes one Policy, so a policy with three behavior parameter rows
            // appears three times in the list. Each of those entries also triggers its own
            // behavior-parameter query inside ConverterPolicy.
            string sql = @"SELECT        Policies.PolicyID, Policies.PolicyName, Policies.JobTypeID, Policies.PolicyType, Policies.Enabled, Policies.PolicyMessageID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorID, PoliciesMessages.MessageText, PoliciesMember.ObjectID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorParameterID AS BehaviorParameterID, PoliciesBehaviorsParameters.PolicyBehaviorValue AS BehaviorValue
                         FROM            Policies INNER JOIN
                         PoliciesBehaviorsParameters ON Policies.PolicyID = PoliciesBehaviorsParameters.PolicyID INNER JOIN
                         PoliciesMessages ON Policies.PolicyMessageID = PoliciesMessages.PolicyMessageID INNER JOIN
                         PoliciesMember ON Policies.PolicyID = PoliciesMember.PolicyID
                         WHERE (PoliciesMember.ObjectID = '" + idUser.ToString() + "') AND (PoliciesMember.PolicyMemberType = '1') ";

            DB db = new DB();

            return db.RetrieveAll<Policy>(sql, ConverterPolicy);
        }

        /// <summary>
        /// Runs the same select as GetPoliciesByUser with PolicyMemberType '1', but ObjectID is
        /// fixed to the literal '-2' instead of the caller's id.
        /// </summary>
        public List<Policy> GetPoliciesAllUsers()
        {
            string sql = @"SELECT        Policies.PolicyID, Policies.PolicyName, Policies.JobTypeID, Policies.PolicyType, Policies.Enabled, Policies.PolicyMessageID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorID, PoliciesMessages.MessageText, PoliciesMember.ObjectID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorParameterID AS BehaviorParameterID, PoliciesBehaviorsParameters.PolicyBehaviorValue AS BehaviorValue
                         FROM            Policies INNER JOIN
                         PoliciesBehaviorsParameters ON Policies.PolicyID = PoliciesBehaviorsParameters.PolicyID INNER JOIN
                         PoliciesMessages ON Policies.PolicyMessageID = PoliciesMessages.PolicyMessageID INNER JOIN
                         PoliciesMember ON Policies.PolicyID = PoliciesMember.PolicyID
                         WHERE (PoliciesMember.ObjectID = '-2') AND (PoliciesMember.PolicyMemberType = '1') ";

            DB db = new DB();

            return db.RetrieveAll<Policy>(sql, ConverterPolicy);

        }

        /// <summary>
        /// Runs the same select and row mapping as GetPoliciesByUser, filtered on the given
        /// ObjectID and PolicyMemberType '2'.
        /// </summary>
        public List<Policy> GetPoliciesByGroup(int idGroup)
        {
            string sql = @"SELECT        Policies.PolicyID, Policies.PolicyName, Policies.JobTypeID, Policies.PolicyType, Policies.Enabled, Policies.PolicyMessageID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorID, PoliciesMessages.MessageText, PoliciesMember.ObjectID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorParameterID AS BehaviorParameterID, PoliciesBehaviorsParameters.PolicyBehaviorValue AS BehaviorValue
                         FROM            Policies INNER JOIN
                         PoliciesBehaviorsParameters ON Policies.PolicyID = PoliciesBehaviorsParameters.PolicyID INNER JOIN
                         PoliciesMessages ON Policies.PolicyMessageID = PoliciesMessages.PolicyMessageID INNER JOIN
                         PoliciesMember ON Policies.PolicyID = PoliciesMember.PolicyID
                         WHERE (PoliciesMember.ObjectID = '" + idGroup.ToString() + "') AND (PoliciesMember.PolicyMemberType = '2')";

            DB db = new DB();

            return db.RetrieveAll<Policy>(sql, ConverterPolicy);
        }

        /// <summary>
        /// Uses PolicyMemberType '2' with ObjectID fixed to '-2', the same pairing that
        /// GetPoliciesAllUsers uses for type '1'.
        /// </summary>
        public List<Policy> GetPoliciesByAllGroups()
        {
            string sql = @"SELECT        Policies.PolicyID, Policies.PolicyName, Policies.JobTypeID, Policies.PolicyType, Policies.Enabled, Policies.PolicyMessageID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorID, PoliciesMessages.MessageText, PoliciesMember.ObjectID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorParameterID AS BehaviorParameterID, PoliciesBehaviorsParameters.PolicyBehaviorValue AS BehaviorValue
                         FROM            Policies INNER JOIN
                         PoliciesBehaviorsParameters ON Policies.PolicyID = PoliciesBehaviorsParameters.PolicyID INNER JOIN
                         PoliciesMessages ON Policies.PolicyMessageID = PoliciesMessages.PolicyMessageID INNER JOIN
                         PoliciesMember ON Policies.PolicyID = PoliciesMember.PolicyID
                         WHERE (PoliciesMember.ObjectID = '-2') AND (PoliciesMember.PolicyMemberType = '2')";

            DB db = new DB();

            return db.RetrieveAll<Policy>(sql, ConverterPolicy);

        }

        /// <summary>
        /// Deletes every PoliciesMember row, with no filter.
        /// </summary>
        public void Remove()
        {
            DB db = new DB();

            db.Remove("DELETE FROM PoliciesMember");
        }

        /// <summary>
        /// Deletes only the member rows of the given policy; the policy row itself is left alone.
        /// </summary>
        public void RemoveByPolicyId(int policyId)
        {
            DB db = new DB();

            db.Remove("DELETE FROM PoliciesMember WHERE PolicyID ='" + policyId.ToString() + "'");
        }

        /// <summary>
        /// Filters on the given ObjectID with PolicyMemberType '3'; the id is matched against
        /// ObjectID, not PrinterDeviceID.
        /// </summary>
        public List<Policy> GetPoliciesByDevice(int idDevice)
        {
            string sql = @"SELECT        Policies.PolicyID, Policies.PolicyName, Policies.JobTypeID, Policies.PolicyType, Policies.Enabled, Policies.PolicyMessageID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorID, PoliciesMessages.MessageText, PoliciesMember.ObjectID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorParameterID AS BehaviorParameterID, PoliciesBehaviorsParameters.PolicyBehaviorValue AS BehaviorValue
                         FROM            Policies INNER JOIN
                         PoliciesBehaviorsParameters ON Policies.PolicyID = PoliciesBehaviorsParameters.PolicyID INNER JOIN
                         PoliciesMessages ON Policies.PolicyMessageID = PoliciesMessages.PolicyMessageID INNER JOIN
                         PoliciesMember ON Policies.PolicyID = PoliciesMember.PolicyID
                         WHERE (PoliciesMember.ObjectID = '" + idDevice.ToString() + "') AND (PoliciesMember.PolicyMemberType = '3')";

            DB db = new DB();

            return db.RetrieveAll<Policy>(sql, ConverterPolicy);
        }

        /// <summary>
        /// Uses PolicyMemberType '3' with ObjectID fixed to '-2'.
        /// </summary>
        public List<Policy> GetPoliciesByAllDevices()
        {
            string sql = @"SELECT        Policies.PolicyID, Policies.PolicyName, Policies.JobTypeID, Policies.PolicyType, Policies.Enabled, Policies.PolicyMessageID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorID, PoliciesMessages.MessageText, PoliciesMember.ObjectID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorParameterID AS BehaviorParameterID, PoliciesBehaviorsParameters.PolicyBehaviorValue AS BehaviorValue
                         FROM            Policies INNER JOIN
                         PoliciesBehaviorsParameters ON Policies.PolicyID = PoliciesBehaviorsParameters.PolicyID INNER JOIN
                         PoliciesMessages ON Policies.PolicyMessageID = PoliciesMessages.PolicyMessageID INNER JOIN
                         PoliciesMember ON Policies.PolicyID = PoliciesMember.PolicyID
                         WHERE (PoliciesMember.ObjectID = '-2') AND (PoliciesMember.PolicyMemberType = '3')";

            DB db = new DB();

            return db.RetrieveAll<Policy>(sql, ConverterPolicy);
        
        }

        /// <summary>
        /// Filters on the given ObjectID with PolicyMemberType '4'.
        /// </summary>
        public List<Policy> GetPoliciesByDeviceGroup(int idDeviceGroup)
        {
            string sql = @"SELECT        Policies.PolicyID, Policies.PolicyName, Policies.JobTypeID, Policies.PolicyType, Policies.Enabled, Policies.PolicyMessageID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorID, PoliciesMessages.MessageText, PoliciesMember.ObjectID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorParameterID AS BehaviorParameterID, PoliciesBehaviorsParameters.PolicyBehaviorValue AS BehaviorValue
                         FROM            Policies INNER JOIN
                         PoliciesBehaviorsParameters ON Policies.PolicyID = PoliciesBehaviorsParameters.PolicyID INNER JOIN
                         PoliciesMessages ON Policies.PolicyMessageID = PoliciesMessages.PolicyMessageID INNER JOIN
                         PoliciesMember ON Policies.PolicyID = PoliciesMember.PolicyID
                         WHERE (PoliciesMember.ObjectID = '" + idDeviceGroup.ToString() + "') AND (PoliciesMember.PolicyMemberType = '4')";
            DB db = new DB();

            return db.RetrieveAll<Policy>(sql, ConverterPolicy);
        }

        /// <summary>
        /// Uses PolicyMemberType '4' with ObjectID fixed to '-2'.
        /// </summary>
        public List<Policy> GetPoliciesByAllDeviceGroup()
        {
            string sql = @"SELECT        Policies.PolicyID, Policies.PolicyName, Policies.JobTypeID, Policies.PolicyType, Policies.Enabled, Policies.PolicyMessageID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorID, PoliciesMessages.MessageText, PoliciesMember.ObjectID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorParameterID AS BehaviorParameterID, PoliciesBehaviorsParameters.PolicyBehaviorValue AS BehaviorValue
                         FROM            Policies INNER JOIN
                         PoliciesBehaviorsParameters ON Policies.PolicyID = PoliciesBehaviorsParameters.PolicyID INNER JOIN
                         PoliciesMessages ON Policies.PolicyMessageID = PoliciesMessages.PolicyMessageID INNER JOIN
                         PoliciesMember ON Policies.PolicyID = PoliciesMember.PolicyID
                         WHERE (PoliciesMember.ObjectID = '-2') AND (PoliciesMember.PolicyMemberType = '4')";
          
            DB db = new DB();

            return db.RetrieveAll<Policy>(sql, ConverterPolicy);
        }

        /// <summary>
        /// Only this query and GetPoliciesByAllUsersOnDevice also filter on PrinterDeviceID. A row
        /// is returned only when ObjectID, PrinterDeviceID and PolicyMemberType '5' all match.
        /// </summary>
        public List<Policy> GetPoliciesByUserOnDevice(int idUser, int idDevice)
        {
            // A member row whose PrinterDeviceID is NULL never satisfies the equality test, so it
            // is never returned here.
            string sql = @"SELECT  Policies.PolicyID, Policies.PolicyName, Policies.JobTypeID, Policies.PolicyType, Policies.Enabled, Policies.PolicyMessageID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorID, PoliciesMessages.MessageText, PoliciesMember.ObjectID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorParameterID AS BehaviorParameterID, PoliciesBehaviorsParameters.PolicyBehaviorValue AS BehaviorValue
                         FROM            Policies INNER JOIN
                         PoliciesBehaviorsParameters ON Policies.PolicyID = PoliciesBehaviorsParameters.PolicyID INNER JOIN
                         PoliciesMessages ON Policies.PolicyMessageID = PoliciesMessages.PolicyMessageID INNER JOIN
                         PoliciesMember ON Policies.PolicyID = PoliciesMember.PolicyID
                         WHERE (PoliciesMember.ObjectID = '" + idUser.ToString() + "') AND (PoliciesMember.PrinterDeviceID='" + idDevice.ToString() + "')  AND (PoliciesMember.PolicyMemberType = '5')";

            DB db = new DB();

            return db.RetrieveAll<Policy>(sql, ConverterPolicy);
        }

        /// <summary>
        /// Same as GetPoliciesByUserOnDevice, except that ObjectID is fixed to '-2' and only the
        /// device id comes from the caller.
        /// </summary>
        public List<Policy> GetPoliciesByAllUsersOnDevice(int idDevice)
        {
            string sql = @"SELECT  Policies.PolicyID, Policies.PolicyName, Policies.JobTypeID, Policies.PolicyType, Policies.Enabled, Policies.PolicyMessageID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorID, PoliciesMessages.MessageText, PoliciesMember.ObjectID, 
                         PoliciesBehaviorsParameters.PolicyBehaviorParameterID AS BehaviorParameterID, PoliciesBehaviorsParameters.PolicyBehaviorValue AS BehaviorValue
                         FROM            Policies INNER JOIN
                         PoliciesBehaviorsParameters ON Policies.PolicyID = PoliciesBehaviorsParameters.PolicyID INNER JOIN
                         PoliciesMessages ON Policies.PolicyMessageID = PoliciesMessages.PolicyMessageID INNER JOIN
                         PoliciesMember ON Policies.PolicyID = PoliciesMember.PolicyID
                         WHERE (PoliciesMember.ObjectID = '-2') AND (PoliciesMember.PrinterDeviceID='" + idDevice.ToString() + "')  AND (PoliciesMember.PolicyMemberType = '5')";
            DB db = new DB();

            return db.RetrieveAll<Policy>(sql, ConverterPolicy);
        }

        /// <summary>
        /// Convert an object to an Policy struct.
        /// </summary>
        /// <param name="reader">Object IDataReader</param>
        /// <returns>Policy</returns>
        public Policy ConverterPolicy(IDataReader reader)
        {
            // Maps one row of the GetPolicies select. Behavior parameters are loaded by a separate
            // RetrieveAllByPolicyId query rather than taken from the joined columns, so the full
            // set is attached even though each row carries only one of them. Convert.ToBoolean
            // treats a bool true or any nonzero number in Enabled as true.
            Policy policyMember = new Policy
            {
                PolicyID = Convert.ToInt32(reader["PolicyId"]),
                PolicyName = Convert.ToString(reader["PolicyName"]),
                JobTypeID = Convert.ToInt32(reader["JobTypeID"]),
                PolicyType = Convert.ToInt32(reader["PolicyType"]),
                PolicyBehaviorParameter = new RepositorioAdoPolicyBehaviorParameter().RetrieveAllByPolicyId(Convert.ToInt32(reader["PolicyID"])),
                PolicyMessage = new PolicyMessage { PolicyMessageID = Convert.ToInt32(reader["PolicyMessageId"]), MessageText = Convert.ToString(reader["MessageText"]) },
                Enabled = Convert.ToBoolean(reader["Enabled"])
            };

            return policyMember;
        }

        /// <summary>
        /// Convert an object to an PolicyMember struct.
        /// </summary>
        /// <param name="reader">Object IDataReader</param>
        /// <returns>PolicyMember</returns>
        public PolicyMember Converter(IDataReader reader)
        {

            // Maps one row of Retrieve's select; every column it reads by name must be present
            // there.
            PolicyMember policyMember = new PolicyMember();
            policyMember.PolicyMemberID = Convert.ToInt32(reader["PolicyMemberID"]);
            policyMember.ObjectID = Convert.ToInt32(reader["ObjectID"]);
            policyMember.PolicyMemberType = Convert.ToInt32(reader["PolicyMemberType"]);
            // The Policy is built from the joined columns, while its behavior parameters come from
            // a further query keyed by PolicyID; this is the same shape as ConverterPolicy.
            policyMember.Policy = new Policy
            {
                PolicyID = Convert.ToInt32(reader["PolicyId"]),
                PolicyName = Convert.ToString(reader["PolicyName"]),
                JobTypeID = Convert.ToInt32(reader["JobTypeID"]),
                PolicyType = Convert.ToInt32(reader["PolicyType"]),
                PolicyBehaviorParameter = new RepositorioAdoPolicyBehaviorParameter().RetrieveAllByPolicyId(Convert.ToInt32(reader["PolicyID"])),
                PolicyMessage =
                new PolicyMessage { PolicyMessageID = Convert.ToInt32(reader["PolicyMessageId"]), MessageText = Convert.ToString(reader["MessageText"]) },
                Enabled = Convert.ToBoolean(reader["Enabled"])
            };
            // This empty device stays for members that have no PrinterDeviceID.
            policyMember.PrinterDevice = new PrinterDevice();

            RepositorioAdoPrinterDevice repo= new RepositorioAdoPrinterDevice();

            // The lookup passes the member's PrinterDeviceID column from this select. The result
            // holds only what that repository returns for that id.
            if (reader["PrinterDeviceID"] != DBNull.Value)
                policyMember.PrinterDevice = repo.Retrieve(Convert.ToInt32(reader["PrinterDeviceID"]));

            return policyMember;
        }

    }
}
