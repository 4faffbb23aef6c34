/*
 * Stores behavior parameters for policies in the PoliciesBehaviorsParameters table, each row tying
 * a PolicyBehaviorID and an integer value to a PolicyID. RepositorioAdoPolicy.Converter calls
 * RetrieveAllByPolicyId to load a policy's list. RemoveByPolicyId clears rows for one policy, and
 * RemoveAll clears them all. Each call builds its SQL as text and runs it through a fresh DB.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;



using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoPolicyBehaviorParameter : IRepositorioPolicyBehaviorParameter
    {
        /// <summary>
        /// Finds one row by PolicyBehaviorParameterID.
        /// </summary>
        public PolicyBehaviorParameter Retrieve(int id)

        {
            var db = new DB();
            return db.Retrieve("Select * From PoliciesBehaviorsParameters Where PolicyBehaviorParameterID = '" + id.ToString() + "'", Converter);
        }

        /// <summary>
        /// All four fields are written as quoted literals, and Converter reads them back as Int32.
        /// The result is what DB.Insert returns, and failures are rethrown with only the original
        /// message.
        /// </summary>
        public int Insert(PolicyBehaviorParameter policyBehaviorParameter)
        {
            var db = new DB();

            var sql = new StringBuilder();


            sql.Append("Insert Into PoliciesBehaviorsParameters (PolicyBehaviorID,PolicyBehaviorParameterID, PolicyBehaviorValue,PolicyID) ");
            sql.Append("Values('" + policyBehaviorParameter.PolicyBehaviorID + "','" + policyBehaviorParameter.PolicyBehaviorParameterID + "', '" + policyBehaviorParameter.PolicyBehaviorValue + "', '" + policyBehaviorParameter.PolicyID + "')");




            try
            {
                return db.Insert(sql.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);

            }

        }

        /// <summary>
        /// Matches on PolicyBehaviorParameterID and also sets it to the same value, so only
        /// PolicyBehaviorValue and PolicyID actually change; PolicyBehaviorID is not written.
        /// </summary>
        public void Update(PolicyBehaviorParameter policyBehaviorParameter)
        {
            var db = new DB();

            var sql = new StringBuilder();


            sql.Append("Update PoliciesBehaviorsParameters SET PolicyBehaviorParameterID = '" + policyBehaviorParameter.PolicyBehaviorParameterID.ToString() + "' ,PolicyBehaviorValue = '" + policyBehaviorParameter.PolicyBehaviorValue.ToString() + "' ,PolicyID = '" + policyBehaviorParameter.PolicyID.ToString() + "'");
            sql.Append("Where PolicyBehaviorParameterID = '" + policyBehaviorParameter.PolicyBehaviorParameterID.ToString() + "' ");





            db.Update(sql.ToString());


        }

        /// <summary>
        /// Returns every parameter row for one policy, each mapped by Converter.
        /// </summary>
        public List<PolicyBehaviorParameter> RetrieveAllByPolicyId(int policyId)
        {
            var db = new DB();
            return db.RetrieveAll("Select * From PoliciesBehaviorsParameters Where PolicyID = '" + policyId + "'", Converter);
        }
        /// <summary>
        /// Deletes every row for all policies.
        /// </summary>
        public void RemoveAll()
        {
            var db = new DB();

            db.Remove("DELETE FROM PoliciesBehaviorsParameters");
        }


        /// <summary>
        /// Deletes only the parameters of the given policy.
        /// </summary>
        public void RemoveByPolicyId(int policyId)
        {
            var db = new DB();

            db.Remove("DELETE FROM PoliciesBehaviorsParameters Where PolicyID = '" + policyId + "'");
        }

        /// <summary>
        /// Reads all four columns as Int32.
        /// </summary>
        public PolicyBehaviorParameter Converter(IDataReader reader)
        {
            return new PolicyBehaviorParameter
            {

                PolicyBehaviorID = Convert.ToInt32(reader["PolicyBehaviorID"]),
                PolicyBehaviorParameterID = Convert.ToInt32(reader["PolicyBehaviorParameterID"]),
                PolicyBehaviorValue = Convert.ToInt32(reader["PolicyBehaviorValue"]),
                PolicyID = Convert.ToInt32(reader["PolicyID"])
            };
        }

        /// <summary>
        /// Listing every row is not offered; calls throw NotSupportedException.
        /// </summary>
        public List<PolicyBehaviorParameter> RetrieveAll() { throw new NotSupportedException(); }
    }
}
