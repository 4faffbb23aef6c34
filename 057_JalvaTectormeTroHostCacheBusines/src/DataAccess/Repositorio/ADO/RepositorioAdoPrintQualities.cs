/*
 * Maps print-quality rows to PrintQualities objects by building SQL text and handing it to a new
 * DB instance on each call. Writes double every apostrophe in the name so the value stays inside
 * its quoted literal. Reads go back through Converter, which turns the ID and name columns into an
 * entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Business.Entities;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoPrintQualities : IRepositorioPrintQualities
    {

        /// <summary>
        /// Looks up one row by ID and lets DB.Retrieve map it with Converter; the integer is
        /// written inside quotes like every other value in this file.
        /// </summary>
        public PrintQualities Retrieve(int id)
        {
            DB db = new DB();
            return db.Retrieve<PrintQualities>("Select * From PrintQualities Where PrintQualityID = '" + id.ToString() + "'", Converter);
        }

        public int Insert(PrintQualities printQualities)
        {
            // A name such as Draft's becomes Draft''s, so the quote inside the value does not
            // close the SQL literal; a null name stays null and concatenates as an empty string,
            // so it is stored as ''.
            string printQualityname = printQualities.PrintQualityname;
            if (printQualityname != null)
                if (printQualityname.Contains("'"))
                    printQualityname = printQualityname.Replace("'", "''");
            DB db = new DB();
            StringBuilder query = new StringBuilder();
            query.Append("Insert Into PrintQualities (PrintQualityID,PrintQualityname) ");
            query.Append("Values('" + printQualities.PrintQualityID + "','" + printQualityname + "')");

            int result = 0;
            try
            {
                // Any failure from DB.Insert is rethrown as a plain Exception that carries only
                // the original message after a Portuguese prefix; on success the int returned is
                // whatever DB.Insert reports.
                result = db.Insert(query.ToString());
            }
            catch (Exception ex)
            {

                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
            }

            return result;
        }

        public void Update(PrintQualities printQualities)
        {
            string printQualityname = printQualities.PrintQualityname;
            if (printQualities.PrintQualityname != null)
                if (printQualities.PrintQualityname.Contains("'"))
                    printQualityname = printQualities.PrintQualityname.Replace("'", "''");
            DB db = new DB();
            StringBuilder query = new StringBuilder();
            query.Append("Update PrintQualities Set PrintQualityname = '" + printQualityname + "'");
            query.Append("Where PrintQualityID = '" + printQualities.PrintQualityID.ToString() + "' ");
            db.Update(query.ToString());
        }

        public void RemoveAll()
        {
            DB db = new DB();
            db.Remove("DELETE  From PrintQualities");
        }

        public List<PrintQualities> RetrieveAll()
        {
            throw new NotImplementedException();
        }

        public PrintQualities Converter(IDataReader reader)
        {
            PrintQualities printQualities = new PrintQualities()
            {
                PrintQualityID = Convert.ToInt32(reader["PrintQualityID"]),
                PrintQualityname = Convert.ToString(reader["PrintQualityname"])
            };


            return printQualities;
        }
  
    }
}
