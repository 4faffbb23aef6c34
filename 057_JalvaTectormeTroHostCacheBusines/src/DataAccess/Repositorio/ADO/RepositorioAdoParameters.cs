/*
 * Stores named settings in the Parameters table and keeps two kinds side by side. Ordinary
 * parameters are stored under their own name, and tool parameters have the suffix held in
 * _paramFlag appended to their stored name. The ToolParam methods add or match that suffix, and
 * RetrieveAlltoolsParam strips it off again, so callers work with plain names. Names always have
 * their single quotes doubled, while Insert and Update remove quotes from Value instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoParameters : IRepositorioParameters
    {
        /// <summary>
        /// Suffix that marks a tool parameter's stored name; it is set once in the constructor.
        /// </summary>
        private string _paramFlag;

        public RepositorioAdoParameters()
        {
            _paramFlag = "!toolparam";
        }

        /// <summary>
        /// The suffix is appended after escaping, so asking for Timeout matches the stored name
        /// Timeout!toolparam.
        /// </summary>
        public Parameters RetrieveToolParam(string parameterName)
        {
            var db = new DB();
            return db.Retrieve("Select * From Parameters Where Name = '" + (parameterName ?? "").Replace("'", "''") + _paramFlag + "'", Converter);
        }

        /// <summary>
        /// Tool parameter values keep their quotes, doubled, unlike values written by Insert.
        /// </summary>
        public int InsertToolParam(Parameters parameters)
        {
            var db = new DB();

            var sql = new StringBuilder();

            sql.Append("Insert Into Parameters (Name, Value) ");
            sql.Append("Values('" + (parameters.Name ?? "").Replace("'", "''") + _paramFlag + "', '" + (parameters.Value ?? "").Replace("'", "''")  + "')");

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
        /// Loads every row and keeps those whose name contains the suffix anywhere. It then removes
        /// the suffix and trims, so Timeout!toolparam comes back as Timeout. The objects returned
        /// are the ones just read, renamed in place.
        /// </summary>
        public List<Parameters> RetrieveAlltoolsParam()
        {
            var db = new DB();

            var list = db.RetrieveAll("Select * From Parameters", Converter);

            var listToolParam = new List<Parameters>();

            foreach (var param in list)
            {
                if (param.Name.Contains(_paramFlag))
                {
                    param.Name = param.Name.Replace(_paramFlag, "").Trim();
                    listToolParam.Add(param);
                }
            }

            return listToolParam;
        }

        public Parameters Retrieve(string parameterName)
        {
            var db = new DB();
            return db.Retrieve("Select * From Parameters Where Name = '" + (parameterName ?? "").Replace("'", "''") + "'", Converter);
        }
        /// <summary>
        /// Looks up by ParameterId rather than by name.
        /// </summary>
        public Parameters Retrieve(int id)
        {
            var db = new DB();
            return db.Retrieve("Select * From Parameters Where ParameterId = '" + id.ToString() + "'", Converter);
        }
        public int Insert(Parameters parameters)
        {
            var db = new DB();

            var sql = new StringBuilder();
          
            // Retira aspas simples da string

            sql.Append("Insert Into Parameters (Name, Value) ");
            // Value has its single quotes removed instead of doubled, so It's is stored as Its. A
            // null Value throws here, before the try block.
            sql.Append("Values('" + (parameters.Name ?? "").Replace("'", "''") + "', '" + parameters.Value.Replace("'","")   + "')");

            try
            {
                return db.Insert(sql.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
            }
        }

        public void RemoveToolParam(string parameterName)
        {
            var db = new DB();
            // Deletes only the suffixed name, leaving any plain parameter with the same name in
            // place.
            db.Remove("DELETE From Parameters Where Name = '" + (parameterName ?? "").Replace("'", "''") + _paramFlag + "'");
        }

        public void RemoveAll()
        {
            var db = new DB();
            // The DataBaseVersion row is kept; every other row, tool parameters included, is
            // deleted.
            db.Remove("DELETE From Parameters WHERE Name <> 'DataBaseVersion'");
        }


        /// <summary>
        /// Matches by name, not by ParametersID, and changes only Value. As in Insert, quotes are
        /// removed from the value, and a null Value throws.
        /// </summary>
        public void Update(Parameters parameters)
        {
            var db = new DB();
            var sql = new StringBuilder();
            sql.Append("Update Parameters Set Value = '" + parameters.Value.Replace("'","")   + "'");
            sql.Append("Where Name = '" + (parameters.Name ?? "").Replace("'", "''") + "' ");
    
            db.Update(sql.ToString());
        }
       
        public List<Parameters> RetrieveAll()
        {
            var db = new DB();
            return db.RetrieveAll("Select * From Parameters ", Converter);
        }

        /// <summary>
        /// Maps ParameterId, Name and Value. The stored name is returned as is, so tool parameters
        /// keep their suffix when read through Retrieve or RetrieveAll.
        /// </summary>
        public Parameters Converter(IDataReader reader)
        {
            return new Parameters
                       {
                           ParametersID = Convert.ToInt32(reader["ParameterId"]),
                           Name = Convert.ToString(reader["Name"]),
                           Value = Convert.ToString(reader["Value"])
                       };
        }
    }
}
