/*
 * Persists billing rules in the PrintersDevicesBillingRules table: reads one rule by ID or all of
 * them, inserts or updates one, or clears the table. Each call builds its SQL by concatenation and
 * runs it on a new DB. The BillingRule text has its single quotes doubled before it is spliced in.
 * Converter maps reader rows back to PrinterDeviceBillingRule objects for both read methods.
 */
using System; 
using System.Collections.Generic; 
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoPrinterDeviceBillingRule : IRepositorioPrinterDeviceBillingRule
    {
        public PrinterDeviceBillingRule Retrieve(int id)
        {
            DB db = new DB();

            // The ID is quoted as a literal, e.g. 12 gives BillingRuleID = '12'.
            return db.Retrieve<PrinterDeviceBillingRule>("Select * From PrintersDevicesBillingRules Where BillingRuleID = '" + id + "'",Converter);
        }

        public int Insert(PrinterDeviceBillingRule printerDeviceBillingRule)
        {
            string billingRule = printerDeviceBillingRule.BillingRule;
            // Doubling the quotes keeps the text inside its literal, e.g. a'b becomes a''b. A null
            // rule is concatenated as an empty piece, which stores ''.
            if (printerDeviceBillingRule.BillingRule != null && printerDeviceBillingRule.BillingRule.Contains("'"))
            {
                billingRule = printerDeviceBillingRule.BillingRule.Replace("'", "''");
            }
   
            DB db = new DB();

	        StringBuilder s = new StringBuilder();
	        s.Append("Insert Into PrintersDevicesBillingRules (BillingRuleID, BillingRule,BillingRuleTypeID ) ");
	        // The caller supplies BillingRuleID, and both integer IDs are quoted, e.g. ID 2, rule
	        // x and type 1 give Values('2','x', '1').
	        s.Append("Values('" + printerDeviceBillingRule.BillingRuleID + "','" + billingRule + "', '" + printerDeviceBillingRule.BillingRuleTypeID + "')");

	        int id;

	        try
	        {
		        id = db.Insert(s.ToString());
	        }
	        catch (Exception ex)
	        {
		        // Only the original message is kept, and no inner exception is attached, so
		        // callers catch a plain Exception.
		        throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
	        }

            return id;
        }

        public void Update(PrinterDeviceBillingRule printerDeviceBillingRule)
        {
            string billingRule = printerDeviceBillingRule.BillingRule;
            // This is the same quote doubling as in Insert, so both statements store the same text
            // for the same input.
            if (printerDeviceBillingRule.BillingRule != null && printerDeviceBillingRule.BillingRule.Contains("'"))
            {
                billingRule = printerDeviceBillingRule.BillingRule.Replace("'", "''");
            }

            DB db = new DB();

            StringBuilder s = new StringBuilder();
            // Only the rule text and the type change, and the row is chosen by BillingRuleID.
            s.Append("Update PrintersDevicesBillingRules Set BillingRule = '" + billingRule + "' ,BillingRuleTypeID = '" + printerDeviceBillingRule.BillingRuleTypeID + "' ");
            s.Append("Where BillingRuleID = '" + printerDeviceBillingRule.BillingRuleID + "' ");

            db.Update(s.ToString());
        }

        public List<PrinterDeviceBillingRule> RetrieveAll()
        {   
            DB db = new DB();

            return db.RetrieveAll<PrinterDeviceBillingRule>("Select * From PrintersDevicesBillingRules",Converter);
        }

        public void RemoveAll()
        {
            DB db = new DB();

            // There is no WHERE clause, so every billing rule is deleted.
            db.Remove("DELETE From PrintersDevicesBillingRules");
        }

        /// <summary>
        /// Row callback for Retrieve and RetrieveAll. A NULL BillingRuleID or BillingRuleTypeID
        /// makes Convert.ToInt32 throw, while a NULL BillingRule becomes an empty string.
        /// </summary>
        public PrinterDeviceBillingRule Converter(IDataReader reader)
        {
            PrinterDeviceBillingRule printerDeviceBillingRule = new PrinterDeviceBillingRule()
            {
                BillingRuleID = Convert.ToInt32(reader["BillingRuleID"]),
                BillingRule = Convert.ToString(reader["BillingRule"]),
                BillingRuleTypeID = Convert.ToInt32(reader["BillingRuleTypeID"])
            };

            return printerDeviceBillingRule;
        }
    }
}
