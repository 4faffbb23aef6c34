/*
 * Reads and writes rows of PoliciesFeaturesParameters using SQL text built by string
 * concatenation, creating a new DB for each call. The single-row lookups join each parameter to
 * its policy, that policy's behavior parameters and its message. They map the row with Converter,
 * which fills the parameter fields through ConvertPolicyFeatureParameter and then replaces the
 * Policy with one built from the joined columns. The list lookup reads only the parameter table
 * and maps each row with ConvertPolicyFeatureParameter, which fetches that row's Policy through
 * RepositorioAdoPolicy, so it runs one more query per row.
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
    /// About: Policy features to apply on PinPrint policies
    /// </summary>
    public class RepositorioAdoPolicyFeatureParameter : IRepositorioPolicyFeatureParameter
    {
         /// <summary>
        /// Retrieve a specified PolicyFeatureParameter.
        /// </summary>
        /// <param name="id">PolicyFeatureParameterId</param>
        /// <returns>Specified PolicyFeatureParameter</returns>
        public PolicyFeatureParameter Retrieve(System.Int32 id)
        {
            // Because every join is INNER, a parameter is only found when its policy has at least
            // one PoliciesBehaviorsParameters row and a matching PoliciesMessages row. A policy
            // with two behavior parameters yields two result rows for the same parameter id.
            string sql = "SELECT        PFP.PolicyFeatureParameterID, PFP.PolicyID, PFP.PolicyFeatureID, PFP.PolicyCompareTypeID, PFP.OperatorType, PFP.Value, PFP.[Order], P.PolicyID AS Expr1, \r\n                         P.PolicyName, P.JobTypeID, P.PolicyType, P.PolicyMessageID, P.Enabled, PBP.PolicyBehaviorParameterID AS PolicyBehaviorParameterId, PBP.PolicyBehaviorID, \r\n                         PBP.PolicyBehaviorValue, PM.PolicyMessageID AS PolicyMessageId, PM.MessageText\r\n                         FROM            PoliciesFeaturesParameters AS PFP INNER JOIN\r\n                         Policies AS P ON PFP.PolicyID = P.PolicyID INNER JOIN\r\n                         PoliciesBehaviorsParameters AS PBP ON P.PolicyID = PBP.PolicyID INNER JOIN\r\n                         PoliciesMessages AS PM ON P.PolicyMessageID = PM.PolicyMessageID WHERE (PFP.PolicyFeatureParameterID = '" + id.ToString() + "')";

            DB db = new DB();

            // Converter reads the joined policy and message columns by name, so it only fits
            // selects shaped like the one above.
            return db.Retrieve<PolicyFeatureParameter>(sql, Converter);
            
        }

        /// <summary>
        /// Runs the same joined select as Retrieve but filters on PolicyFeatureID instead of the
        /// parameter's own id. The result still comes back as a single object through DB.Retrieve
        /// and Converter.
        /// </summary>
        public PolicyFeatureParameter RetriveByPolicyFeatureID(System.Int32 policyFeatureID)
        {
            string sql = "SELECT        PFP.PolicyFeatureParameterID, PFP.PolicyID, PFP.PolicyFeatureID, PFP.PolicyCompareTypeID, PFP.OperatorType, PFP.Value, PFP.[Order], P.PolicyID AS Expr1, \r\n                         P.PolicyName, P.JobTypeID, P.PolicyType, P.PolicyMessageID, P.Enabled, PBP.PolicyBehaviorParameterID AS PolicyBehaviorParameterId, PBP.PolicyBehaviorID, \r\n                         PBP.PolicyBehaviorValue, PM.PolicyMessageID AS PolicyMessageId, PM.MessageText\r\n                         FROM            PoliciesFeaturesParameters AS PFP INNER JOIN\r\n                         Policies AS P ON PFP.PolicyID = P.PolicyID INNER JOIN\r\n                         PoliciesBehaviorsParameters AS PBP ON P.PolicyID = PBP.PolicyID INNER JOIN\r\n                         PoliciesMessages AS PM ON P.PolicyMessageID = PM.PolicyMessageID  WHERE (PolicyFeatureID = '" + policyFeatureID.ToString() + "')";
            DB db = new DB();

            return db.Retrieve<PolicyFeatureParameter>(sql, Converter);    
        }
        /// <summary>
        /// Insert a new PolicyFeatureParameter.
        /// </summary>
        /// <param name="policyFeatureParameter">PolicyFeatureParameter</param>
        /// <returns>Result of the insert</returns>
        public int Insert(PolicyFeatureParameter policyFeatureParameter)
        {
            DB db = new DB();

            StringBuilder sql = new StringBuilder();

            // The column list must stay in the same order as the values appended next; here Value
            // comes before OperatorType in both.
            sql.Append("Insert Into PoliciesFeaturesParameters (PolicyFeatureParameterID ,PolicyID, PolicyFeatureID, PolicyCompareTypeID, Value, OperatorType, [Order])");

            // A null Value is stored as an empty string, and each single quote is doubled so the
            // text stays inside its quoted literal; for example it's becomes it''s.
            string value = (policyFeatureParameter.Value ?? string.Empty).Replace("'", "''");

            // Policy is dereferenced for PolicyID, so a parameter without a Policy throws
            // NullReferenceException before any SQL runs. The caller must supply
            // PolicyFeatureParameterID, because this method does not generate it.
            sql.Append("Values('" + policyFeatureParameter.PolicyFeatureParameterID + "', '" + policyFeatureParameter.Policy.PolicyID + "', '" + policyFeatureParameter.PolicyFeatureID + "' ,'" + policyFeatureParameter.PolicyCompareTypeID + "','" + value + "','" + policyFeatureParameter.OperatorType + "','" + policyFeatureParameter.Order + "')");
            

            int insert=0;
            try
            {

                insert = db.Insert(sql.ToString());

            }
            catch (Exception e)
            {
                // A failure from DB.Insert is rethrown as a plain Exception whose message carries
                // the original message; the original exception is not attached as the inner
                // exception.
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + e.Message);
            }

            return insert;
        }
        /// <summary>
        /// Update a specified PolicyFeatureParameter
        /// </summary>
        /// <param name="policyFeatureParameter">PolicyFeatureParameter</param>
        public void Update(PolicyFeatureParameter policyFeatureParameter)
        {
            DB db = new DB();

            StringBuilder sql = new StringBuilder();

            // Uses the same null-to-empty conversion and quote doubling as Insert, for the same
            // reason.
            string value = (policyFeatureParameter.Value ?? string.Empty).Replace("'", "''");

            // Overwrites every column except the key, and needs Policy to be set, as Insert does.
            sql.Append("Update PoliciesFeaturesParameters Set PolicyID = '" + policyFeatureParameter.Policy.PolicyID.ToString() + "' ,PolicyFeatureID = '" + policyFeatureParameter.PolicyFeatureID.ToString() + "' ,PolicyCompareTypeID = '" + policyFeatureParameter.PolicyCompareTypeID.ToString() + "' ,Value = '" + value + "' ,OperatorType = '" + policyFeatureParameter.OperatorType.ToString() + "',[Order] = '" + policyFeatureParameter.Order.ToString() + "'");
            // Rows are matched on PolicyFeatureParameterID alone; if no row has that id, the
            // UPDATE changes nothing.
            sql.Append("Where PolicyFeatureParameterID = '" + policyFeatureParameter.PolicyFeatureParameterID.ToString() + "' ");

            db.Update(sql.ToString());

        }

        /// <summary>
        /// Retrieve all PolicyFeatureParameter.
        /// </summary>
        /// <returns>List with all PolicyFeatureParameter</returns>
        public List<PolicyFeatureParameter> RetrieveAll()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Reads only the parameter table, sorted ascending by [Order] so callers get parameters in
        /// their stored sequence. Each row is mapped by ConvertPolicyFeatureParameter, which costs
        /// one extra Policy query per row.
        /// </summary>
        public List<PolicyFeatureParameter> RetrieveAllByPolicyId(int policyId)
        {
            string sql = @"SELECT  PolicyFeatureParameterID, PolicyID, PolicyFeatureID, PolicyCompareTypeID, Value, OperatorType, [Order]
                            FROM PoliciesFeaturesParameters
                            WHERE  (PolicyID = '" + policyId.ToString() + "') order by [Order]";

            DB db = new DB();

            return db.RetrieveAll<PolicyFeatureParameter>(sql, ConvertPolicyFeatureParameter);
        }

        /// <summary>
        /// Deletes every row of PoliciesFeaturesParameters, with no filter.
        /// </summary>
        public void Remove()
        {
            DB db = new DB();

            db.Remove("DELETE FROM PoliciesFeaturesParameters");
        }

        /// <summary>
        /// Deletes only the parameters that belong to the given policy.
        /// </summary>
        public void RemoveByPolicyId(int policyId)
        {
            DB db = new DB();

            db.Remove("DELETE FROM PoliciesFeaturesParameters WHERE PolicyID ='" + policyId.ToString() + "'");
        }

        /// <summary>
        /// Convert an object to an PolicyFeatureParameter struct.
        /// </summary>
        /// <param name="reader">Object IDataReader</param>
        /// <returns>PolicyFeatureParameter</returns>
        public PolicyFeatureParameter ConvertPolicyFeatureParameter(IDataReader reader)
        {
            // Reads columns by name, so any select that feeds it must expose
            // PolicyFeatureParameterID, PolicyFeatureID, PolicyCompareTypeID, Value, OperatorType,
            // Order and PolicyID. A DBNull Value becomes an empty string, while a DBNull in any
            // integer column makes Convert.ToInt32 throw InvalidCastException.
            PolicyFeatureParameter policyFeatureParameter = new PolicyFeatureParameter
            {   PolicyFeatureParameterID = Convert.ToInt32(reader["PolicyFeatureParameterID"]),
                PolicyFeatureID = Convert.ToInt32(reader["PolicyFeatureID"]),
                PolicyCompareTypeID = Convert.ToInt32(reader["PolicyCompareTypeID"]),
                Value = Convert.ToString(reader["Value"]),
                OperatorType= Convert.ToInt32(reader["OperatorType"]),
                Order = Convert.ToInt32(reader["Order"]),
                Policy = new RepositorioAdoPolicy().Retrieve(Convert.ToInt32(reader["PolicyID"]))

            };

            return policyFeatureParameter;  
        
        }

        public PolicyFeatureParameter Converter(IDataReader reader)
        {
            // The Policy that ConvertPolicyFeatureParameter loaded is replaced just below, so the
            // result of that lookup does not reach the caller.
            PolicyFeatureParameter policyFeatureParameter = ConvertPolicyFeatureParameter(reader);

            // The Policy is rebuilt from the joined columns. Behavior parameters still come from a
            // further query keyed by PolicyID, and the message gets only its id and text.
            policyFeatureParameter.Policy = new Policy 
            { 
                PolicyID = Convert.ToInt32(reader["PolicyID"]),
                PolicyName = Convert.ToString(reader["PolicyName"]),
                JobTypeID = Convert.ToInt32(reader["JobTypeID"]),
                PolicyType = Convert.ToInt32(reader["PolicyType"]),
                Enabled = Convert.ToBoolean(reader["Enabled"]),
                PolicyBehaviorParameter = new RepositorioAdoPolicyBehaviorParameter().RetrieveAllByPolicyId(Convert.ToInt32(reader["PolicyID"])),
                PolicyMessage=new PolicyMessage { PolicyMessageID = Convert.ToInt32(reader["PolicyMessageId"]), MessageText = Convert.ToString(reader["MessageText"]) }
               
                
            };

            return policyFeatureParameter;
        }
    }
}
