/*
 * Stores named policy parameters in the PoliciesParameters table. Every string value passes
 * through EscapeSql before it is spliced into SQL, and every query goes to a fresh DB together
 * with Converter, which maps each reader row to a PolicyParameter. Rows can be found by ID or by
 * name. Update picks its row by name, so for changes the name acts as the key and the ID is only
 * read back.
 */
using System; 
using System.Collections.Generic; 
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoPolicyParameter : IRepositorioPolicyParameter
    {
        public PolicyParameter Retrieve(int id)
        {
            DB db = new DB();

            return db.Retrieve<PolicyParameter>("Select * From PoliciesParameters Where PolicyParameterID = '" + id + "'",Converter);
        }

        public PolicyParameter RetrieveByName(string policyParameterName)
        {
            DB db = new DB();

            // Names are compared as text after escaping, e.g. a name a'b is sent as 'a''b'.
            return db.Retrieve<PolicyParameter>("Select * From PoliciesParameters Where PolicyParameterName = '" + EscapeSql(policyParameterName) + "'",Converter);
        }

        public int Insert(PolicyParameter policyParameter)
        {
            DB db = new DB();

	        StringBuilder s = new StringBuilder();
            // PolicyParameterID is not in the column list, so no ID is sent, and the method
            // returns whatever db.Insert reports.
            s.Append("Insert Into PoliciesParameters ( PolicyParameterName, PolicyParameterValue) ");
	        s.Append("Values('" + EscapeSql(policyParameter.PolicyParameterName) + "', '" + EscapeSql(policyParameter.PolicyParameterValue) + "')");

	        try
	        {
		        return db.Insert(s.ToString());
	        }
	        catch (Exception ex)
	        {
		        // Only the message text of the failure survives in the new plain Exception,
		        // because no inner exception is attached.
		        throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
	        }
        }

        public void Update(PolicyParameter policyParameter)
        {
            DB db = new DB();

            StringBuilder s = new StringBuilder();
            s.Append("Update PoliciesParameters Set PolicyParameterValue = '" + EscapeSql(policyParameter.PolicyParameterValue) + "' ");
            // Because the row is matched by name, a renamed parameter cannot be updated through
            // this call, and every row that shares the name gets the new value.
            s.Append("Where PolicyParameterName = '" + EscapeSql(policyParameter.PolicyParameterName) + "' ");
	        db.Update(s.ToString());
        }

        public void RemoveAll()
        {
            DB db = new DB();

            db.Remove("DELETE From PoliciesParameters");
        }

        public List<PolicyParameter> RetrieveAll()
        {   
            DB db = new DB();

            // Each returned row is built by Converter, so a NULL in PolicyParameterID makes the
            // whole read throw.
            return db.RetrieveAll<PolicyParameter>("Select * From PoliciesParameters ",Converter);
        }

        public PolicyParameter Converter(IDataReader reader)
        {
            PolicyParameter policyParameter = new PolicyParameter()
            {
                PolicyParameterID = Convert.ToInt32(reader["PolicyParameterID"]),
                PolicyParameterName = Convert.ToString(reader["PolicyParameterName"]),
                PolicyParameterValue = Convert.ToString(reader["PolicyParameterValue"])
            };

            return policyParameter;
        }

        /// <summary>
        /// Doubles single quotes, e.g. a'b becomes a''b, and passes null through unchanged. A null
        /// then joins the SQL as an empty string, giving ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
