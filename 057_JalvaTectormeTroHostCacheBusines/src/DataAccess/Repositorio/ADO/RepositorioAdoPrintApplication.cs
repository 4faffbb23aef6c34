/*
 * Keeps print applications in the PrintApplications table by building SQL text and passing it to a
 * new DB instance on every call. Single quotes in the name are doubled before the name goes into a
 * quoted literal, and the integer ID is also written inside quotes. Reads go through Converter,
 * which maps one reader row and then loads that application's rules with a second query on
 * RepositorioAdoPrintApplicationProperties, so every retrieved application costs one extra query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoPrintApplication : IRepositorioPrintApplication
    {
        #region IRepositorioPrintApplication Members

        public PrintApplication Retrieve(int id)
        {
            DB db = new DB();
            return db.Retrieve<PrintApplication>("Select * From PrintApplications Where PrintApplicationID = '" + id.ToString() + "'", Converter);
        }

        public int Insert(PrintApplication printApplication)
        {
            DB db = new DB();
            StringBuilder sSql = new StringBuilder();
            string printApplicationName = printApplication.PrintApplicationName;
            // Doubling the quotes keeps the name one literal: Bob's becomes Bob''s. A null name
            // skips this step and concatenates as empty text.
            if (printApplication.PrintApplicationName != null && printApplication.PrintApplicationName.Contains("'"))
            {
                printApplicationName = printApplication.PrintApplicationName.Replace("'","''");
            }
            
            sSql.Append("Insert Into PrintApplications (PrintApplicationID,PrintApplicationName)");
            sSql.Append("Values('" +  printApplication.PrintApplicationID.ToString() + "','" +  printApplicationName + "')");
            try
            {
                return db.Insert(sSql.ToString());
            }
            catch(Exception err)
            {
                // Any failure in DB.Insert comes back as a plain Exception holding only the inner
                // message, so callers can catch only Exception here.
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + err.Message);
            }
        }

        public void Update(PrintApplication printApplication)
        {
            DB db = new DB();
            StringBuilder sSql = new StringBuilder();
            string printApplicationName = printApplication.PrintApplicationName;

            if (printApplication.PrintApplicationName != null && printApplication.PrintApplicationName.Contains("'"))
            {
                printApplicationName = printApplication.PrintApplicationName.Replace("'", "''");
            }

            // Only the name changes; the quoted ID selects the row, and an ID with no row changes
            // nothing.
            sSql.Append("Update PrintApplications Set PrintApplicationName = '" + printApplicationName + "'");
            sSql.Append("Where PrintApplicationID = '" + printApplication.PrintApplicationID.ToString() + "' ");

            db.Update(sSql.ToString());
        }

        public void RemoveAll()
        {
            DB db = new DB();
            // Deletes every PrintApplications row; this call does not touch the rule rows in
            // PrintApplicationProperties.
            db.Remove("DELETE From PrintApplications");
        }

        public List<PrintApplication> RetrieveAll()
        {
            DB db = new DB();
            return db.RetrieveAll<PrintApplication>("Select * From PrintApplications", Converter);
        }

        #endregion

        #region IRepositorio Members

        public PrintApplication Converter(IDataReader reader)
        {
            PrintApplication printApplication =  new PrintApplication()
            {
                PrintApplicationID = Convert.ToInt32(reader["PrintApplicationID"]),
                PrintApplicationName = Convert.ToString(reader["PrintApplicationName"])
            };

            // Properties is filled by a query keyed by the ID just read, so RetrieveAll over 10
            // applications issues 11 queries in all.
            printApplication.Properties = new RepositorioAdoPrintApplicationProperties().RetrieveAllByPrintApplicationID(printApplication.PrintApplicationID);

            return printApplication;
        }

        #endregion
    }
}
