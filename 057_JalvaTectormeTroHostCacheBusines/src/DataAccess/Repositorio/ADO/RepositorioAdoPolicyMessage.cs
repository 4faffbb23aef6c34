/*
 * Reads, writes and deletes rows of the PoliciesMessages table by building SQL text and handing it
 * to a new DB object on each call. Retrieve passes Converter as a callback, so DB can turn the
 * current reader row into a PolicyMessage. Insert and Update double the single quotes in
 * MessageText before splicing it into the statement. Remove clears the whole table, RemoveById
 * deletes one row by ID, and RetrieveAll throws NotSupportedException.
 */
using System; 
using System.Collections.Generic; 
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoPolicyMessage : IRepositorioPolicyMessage
    {
        public PolicyMessage Retrieve(int id)
        {
            DB db = new DB();

            // The integer ID is spliced in as a quoted literal, e.g. id 7 gives Where
            // PolicyMessageID = '7'.
            return db.Retrieve<PolicyMessage>("Select * From PoliciesMessages Where PolicyMessageID = '" + id + "'",Converter);
        }

        public int Insert(PolicyMessage policyMessage)
        {
            string messageText = policyMessage.MessageText;
            // Doubling each quote keeps it inside the SQL string literal, e.g. Tom's becomes
            // Tom''s. A null MessageText is concatenated as an empty piece, which stores ''.
            if (messageText != null && messageText.Contains("'"))
            {
                messageText = messageText.Replace("'", "''");
            }
   
            DB db = new DB();

	        StringBuilder s = new StringBuilder();
	        s.Append("Insert Into PoliciesMessages (PolicyMessageID,MessageText) ");
	        // The caller supplies PolicyMessageID, so it is written explicitly, e.g. ID 4 and text
	        // Hi give Values('4','Hi').
	        s.Append("Values('" + policyMessage.PolicyMessageID + "','" + messageText + "')");

            int id;

	        try
	        {
		        id = db.Insert(s.ToString());
	        }
	        catch (Exception ex)
	        {
		        // Only the message of the caught exception is carried over and no inner exception
		        // is passed, so callers see a plain Exception and lose the original type.
		        throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
	        }

            return id;
        }

        public void Update(PolicyMessage policyMessage)
        {
            string messageText = policyMessage.MessageText;
            if (messageText != null && messageText.Contains("'"))
            {
                messageText = messageText.Replace("'", "''");
            }

            DB db = new DB();

            StringBuilder s = new StringBuilder();
            s.Append("Update PoliciesMessages Set MessageText = '" + messageText + "' ");
            s.Append("Where PolicyMessageID = '" + policyMessage.PolicyMessageID + "' ");

	        db.Update(s.ToString());
        }

        public void Remove()
        {
            DB db = new DB();

            db.Remove("DELETE FROM PoliciesMessages");
        }

        public void RemoveById(int policyMessageId)
        {
            DB db = new DB();

            db.Remove("DELETE FROM PoliciesMessages Where PolicyMessageID = '" + policyMessageId + "'");
        }

        /// <summary>
        /// Maps the reader's current row. A NULL PolicyMessageID makes Convert.ToInt32 throw, while
        /// a NULL MessageText becomes an empty string.
        /// </summary>
        public PolicyMessage Converter(IDataReader reader)
        {
            PolicyMessage policyMessage = new PolicyMessage()
            {
                PolicyMessageID = Convert.ToInt32(reader["PolicyMessageID"]),
                MessageText = Convert.ToString(reader["MessageText"])
            };

            return policyMessage;
        }

        public List<PolicyMessage> RetrieveAll() { throw new NotSupportedException(); }
    }
}
