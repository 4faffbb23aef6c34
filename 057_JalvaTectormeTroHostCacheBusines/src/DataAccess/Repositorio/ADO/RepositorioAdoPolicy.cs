/*
 * Reads and writes the Policies table, each policy joined to its message text in PoliciesMessages.
 * Converter builds a Policy from a joined row and, for every row, runs a second query through
 * RepositorioAdoPolicyBehaviorParameter to attach that policy's behavior parameters. Reading n
 * policies therefore issues n further queries. PoliciesEnabled counts enabled rows and reports
 * whether any exist. Each call uses its own DB, with SQL built as text from quoted inline values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoPolicy : IRepositorioPolicy
    {
        /// <summary>
        /// Counts policies with Enabled = 1 and maps the count through ConverterBoolean: 3 enabled
        /// rows give true, and 0 gives false.
        /// </summary>
        public bool PoliciesEnabled 
        {
            get
            {
                string sql = @"SELECT Count(*) AS PoliciesEnabled FROM Policies WHERE Enabled = 1";

                var db = new DB();
                return db.Retrieve(sql, ConverterBoolean);
            }
        }
        /// <summary>
        /// Because of the inner join, a policy whose PolicyMessageID has no matching message row is
        /// not found.
        /// </summary>
        public Policy Retrieve(int id)
        {
            string sql = @"SELECT P.PolicyID, P.PolicyName, P.JobTypeID, P.PolicyType, P.PolicyMessageID, P.Enabled, PM.MessageText
                            FROM Policies AS P  INNER JOIN
                            PoliciesMessages AS PM ON P.PolicyMessageID = PM.PolicyMessageID WHERE (P.PolicyID = '" + id.ToString() + "')";


            var db = new DB();
            return db.Retrieve(sql, Converter);
        }


        /// <summary>
        /// Writes only the message's id, not its text. policy.PolicyMessage must be set, or
        /// building the statement throws before the try block.
        /// </summary>
        public int Insert(Policy policy)
        {
            var db = new DB();

            var sql = new StringBuilder();
            // handle scape para single quote
            string policyName = policy.PolicyName;
            if (policy.PolicyName != null && policy.PolicyName.Contains("'"))
            {
                // The escape goes into a local copy, so the caller's object is left as it was.
                policyName = policy.PolicyName.Replace("'", "''");
            }

            sql.Append("Insert Into Policies (PolicyID, PolicyName, JobTypeID, PolicyType,PolicyMessageID, Enabled)");
            // Enabled is appended through bool's ToString, so the literal is True or False.
            sql.Append("Values('" + policy.PolicyID + "','" + policyName + "', '" + policy.JobTypeID + "' ,'" + policy.PolicyType + "','" + policy.PolicyMessage.PolicyMessageID + "','" + policy.Enabled + "')");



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
        /// Rewrites every column except PolicyID for the matching row; behavior parameters are not
        /// touched.
        /// </summary>
        public void Update(Policy policy)
        {
            var db = new DB();
          
            var sql = new StringBuilder();
            // handle scape para single quote
            string policyName = policy.PolicyName;
            if (policy.PolicyName != null && policy.PolicyName.Contains("'"))
            {
                policyName = policy.PolicyName.Replace("'", "''");
            }


            sql.Append("Update Policies Set PolicyName = '" + policyName + "' ,JobTypeID = '" + policy.JobTypeID.ToString() + "' ,PolicyType = '" + policy.PolicyType.ToString() + "' ,PolicyMessageID = '" + policy.PolicyMessage.PolicyMessageID.ToString() + "',Enabled = '" +policy.Enabled.ToString() + "'");
            sql.Append("Where PolicyID = '" + policy.PolicyID.ToString() + "' ");

            


                db.Update(sql.ToString());
            

        }
        /// <summary>
        /// Uses the same join as Retrieve with no filter, and each row also triggers Converter's
        /// behavior parameter query.
        /// </summary>
        public List<Policy> RetrieveAll()
        {
            string sql = @"SELECT P.PolicyID, P.PolicyName, P.JobTypeID, P.PolicyType, P.PolicyMessageID, P.Enabled, PM.MessageText FROM Policies AS P  INNER JOIN PoliciesMessages AS PM ON P.PolicyMessageID = PM.PolicyMessageID";

            var db = new DB();
            return db.RetrieveAll(sql, Converter);

        }

        /// <summary>
        /// Deletes policies only; rows in PoliciesBehaviorsParameters stay until
        /// RepositorioAdoPolicyBehaviorParameter.RemoveAll or RemoveByPolicyId clears them.
        /// </summary>
        public void RemoveAll()
        {
            var db = new DB();

            db.Remove("DELETE FROM Policies");
        }

        public void RemoveByPolicyId(int policyId)
        {
            var db = new DB();

            db.Remove("DELETE FROM Policies Where PolicyID ='" + policyId + "'");
        }


        /// <summary>
        /// PolicyBehaviorParameter comes from a separate query keyed on the same PolicyID, so each
        /// returned Policy already carries its loaded parameter list.
        /// </summary>
        public Policy Converter(IDataReader reader)
        {
            return new Policy
            {

                PolicyID = Convert.ToInt32(reader["PolicyID"]),
                PolicyName = Convert.ToString(reader["PolicyName"]),
                JobTypeID = Convert.ToInt32(reader["JobTypeID"]),
                PolicyType = Convert.ToInt32(reader["PolicyType"]),
                PolicyBehaviorParameter = new RepositorioAdoPolicyBehaviorParameter().RetrieveAllByPolicyId(Convert.ToInt32(reader["PolicyID"])),
                PolicyMessage = new PolicyMessage
                                {
                                   PolicyMessageID = Convert.ToInt32(reader["PolicyMessageId"]),
                                   MessageText = Convert.ToString(reader["MessageText"])
                                },
                Enabled = Convert.ToBoolean(reader["Enabled"])
            };
        }
        /// <summary>
        /// Turns the single count row into a bool, where any value above zero is true.
        /// </summary>
        public bool ConverterBoolean(IDataReader reader)
        {
           return Convert.ToInt32(reader["PoliciesEnabled"]) > 0;
        }
    }
}
