/*
 * Keeps named integer values in the ControlUpdate table, looked up by row id or by name. Each
 * method builds SQL text in which the name has its single quotes doubled and a null name becomes
 * an empty string. The text runs on a new DB instance per call. Converter reads ControlIDValue
 * back into Value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoControlUpdate : IRepositorioControlUpdate, IRepositorio<ControlUpdate>
    {

        public ControlUpdate Retrieve(int id)
        {
          
            DB banco = new DB();
            return banco.Retrieve("Select * From " + "ControlUpdate" + " Where " + "ControlUpdateId" + " = '" + id.ToString() + "'",Converter);
        }

        public ControlUpdate RetrieveByControlIdName(string controlIdName)
        {
            DB banco = new DB();
            // Gives the first matching row only, or null when none exists; a null name searches
            // for the empty string.
            return banco.Retrieve("Select * From " + "ControlUpdate" + " Where " + "controlIdName" + " = '" + (controlIdName ?? string.Empty).Replace("'", "''") + "'", Converter);            
        }

        public void RemoveAll()
        {
           DB banco = new DB();

            banco.Remove("DELETE  From " + "ControlUpdate");
        }

        public int Insert(ControlUpdate controlUpdate)
        {
            DB banco = new DB();
            StringBuilder sbQuery = new StringBuilder();

            sbQuery.Append("Insert Into " + "ControlUpdate" + " (" + "ControlIdName" + ", " + "ControlIDValue" + ")");

            // Value is an integer, so it goes in without escaping; the identity that DB.Insert
            // reads after the insert becomes the result.
            sbQuery.Append("Values('" + (controlUpdate.ControlIdName ?? string.Empty).Replace("'", "''") + "', '" + controlUpdate.Value + "')");

            var insertedId = 0;
            try
            {
                insertedId = banco.Insert(sbQuery.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
            }
            return insertedId;
        }

        public void Update(ControlUpdate controlUpdate)
        {
            DB banco = new DB();
            StringBuilder sbQuery = new StringBuilder();

             // Rows are matched by ControlIdName rather than by id, so every row sharing that name
             // receives the new value.
             sbQuery.Append("Update " + "ControlUpdate" + " Set " + "ControlIDValue" + " = '" + controlUpdate.Value.ToString() + "'");

            sbQuery.Append("Where " + "ControlIdName" + " = '" + (controlUpdate.ControlIdName ?? string.Empty).Replace("'", "''") + "' ");

            banco.Update(sbQuery.ToString());
        }

        public List<ControlUpdate> RetrieveAll()
        {
            DB banco = new DB();
            return banco.RetrieveAll("Select * From " + "ControlUpdate", Converter);
        }

        #region Converter

        public ControlUpdate Converter(IDataReader reader)
        {
            return new ControlUpdate
            {
                ControlUpdateId = Convert.ToInt32(reader["ControlUpdateId"]),
                ControlIdName = Convert.ToString(reader["ControlIdName"]),
                Value = Convert.ToInt32(reader["ControlIDValue"])
            };
        }

        #endregion
    }
}
