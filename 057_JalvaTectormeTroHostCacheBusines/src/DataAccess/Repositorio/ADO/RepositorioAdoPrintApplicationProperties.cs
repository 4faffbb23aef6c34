/*
 * Keeps print application rules in PrintApplicationProperties. Each row belongs to a
 * PrintApplicationID and holds a FindString, two boolean flags and a RuleType integer. Every
 * method builds SQL text and runs it through a new DB instance. Only FindString is escaped, by
 * doubling single quotes; the other values are numbers or booleans formatted with ToString.
 * Converter maps a reader row back into the object and serves every read, including
 * RetrieveAllByPrintApplicationID, which RepositorioAdoPrintApplication calls to fill each
 * application's Properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoPrintApplicationProperties : IRepositorioPrintApplicationProperties
    {
        #region IRepositorioPrintApplicationProperties Members

        public PrintApplicationProperties Retrieve(int id)
        {
            DB db = new DB();
            return db.Retrieve<PrintApplicationProperties>("Select * From PrintApplicationProperties Where PrintApplicationPropertiesID = '" + id.ToString() + "'", Converter);
        }

        public int Insert(PrintApplicationProperties applicationProperties)
        {
            DB db = new DB();
            StringBuilder sSql = new StringBuilder();

            // FindString is the only free text, so only it is escaped: a'b becomes a''b and the
            // quote stays inside the literal.
            string findString = applicationProperties.FindString;
            if (findString != null && findString.Contains("'"))
            {
                findString = findString.Replace("'", "''");
            }

            sSql.Append("Insert Into PrintApplicationProperties (PrintApplicationID,FindString,BeginNameFind,EndNameFind,RuleType)");
            // bool.ToString writes the flags as the text True or False, and Converter reads them
            // back with Convert.ToBoolean. PrintApplicationPropertiesID is not in the column list,
            // yet Update relies on it to find the row.
            sSql.Append("Values('" + applicationProperties.PrintApplicationID.ToString() + "','" + findString + "','" + applicationProperties.BeginNameFind.ToString() + "','" + applicationProperties.EndNameFind.ToString() + "' ,'" + applicationProperties.RuleType.ToString() + "')");

            try
            {
                return db.Insert(sSql.ToString());
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + err.Message);
            }

        }

        public void Update(PrintApplicationProperties applicationProperties)
        {
            DB db = new DB();
            StringBuilder sSql = new StringBuilder();

            string findString = applicationProperties.FindString;
            if (findString != null && findString.Contains("'"))
            {
                findString = findString.Replace("'", "''");
            }

            // Every column is rewritten, including the parent PrintApplicationID, so an update can
            // move a rule to another application; the row is found by
            // PrintApplicationPropertiesID.
            sSql.Append("Update PrintApplicationProperties Set PrintApplicationID = '" + applicationProperties.PrintApplicationID.ToString() + "',FindString = '" + findString + "' ,BeginNameFind = '" + applicationProperties.BeginNameFind.ToString() + "',EndNameFind = '" + applicationProperties.EndNameFind.ToString() + "' ,RuleType = '" + applicationProperties.RuleType.ToString() + "'");
            sSql.Append("Where PrintApplicationPropertiesID = '" + applicationProperties.PrintApplicationPropertiesID.ToString() + "'");
            db.Update(sSql.ToString());
        }

        public List<PrintApplicationProperties> RetrieveAll()
        {
            DB db = new DB();
            return db.RetrieveAll<PrintApplicationProperties>("Select * From PrintApplicationProperties", Converter);

        }

        /// <summary>
        /// The ID is quoted as text: application 7 gives Where PrintApplicationID = '7'.
        /// </summary>
        public List<PrintApplicationProperties> RetrieveAllByPrintApplicationID(int printApplicationId)
        {
            DB db = new DB();
            return db.RetrieveAll<PrintApplicationProperties>("Select * From PrintApplicationProperties Where PrintApplicationID = '" + printApplicationId.ToString() + "'", Converter);
        }

        public void Remove()
        {
            DB db = new DB();
            // Clears the rules of every application at once.
            db.Remove("DELETE From PrintApplicationProperties");
        }

        #endregion

        #region IRepositorio Members

        /// <summary>
        /// Column names must match the table; Convert.ToString turns a DBNull FindString into an
        /// empty string, but Convert.ToInt32 and Convert.ToBoolean throw InvalidCastException on
        /// DBNull.
        /// </summary>
        public PrintApplicationProperties Converter(IDataReader reader)
        {
            return new PrintApplicationProperties()
            {
                PrintApplicationPropertiesID = Convert.ToInt32(reader["PrintApplicationPropertiesID"]),
                PrintApplicationID = Convert.ToInt32(reader["PrintApplicationID"]),
                FindString = Convert.ToString(reader["FindString"]),
                BeginNameFind = Convert.ToBoolean(reader["BeginNameFind"]),
                EndNameFind = Convert.ToBoolean(reader["EndNameFind"]),
                RuleType = Convert.ToInt32(reader["RuleType"])
            };
        }

        #endregion

    }
}
