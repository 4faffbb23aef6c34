/*
 * Manages the LastQuotaId table, whose SequencialID identity column hands out sequence numbers.
 * Insert adds a row with enable set to True and returns what DB.Insert64 yields. InsertAll reseeds
 * the identity through ALTER TABLE, IdentChangeON turns on explicit identity writes, and RemoveAll
 * empties the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;


using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoLastQuotaId : IRepositorioLastQuotaId
    {
        /// <summary>
        /// Selects rows whose SequencialID is greater than id and hands them to DB.Retrieve, so for
        /// id 10 a row with 11 qualifies but one with 10 does not.
        /// </summary>
        public LastQuotaId Retrieve(long id)
        {
            var db = new DB();
            return db.Retrieve("Select * From LastQuotaId Where SequencialID > '" + id.ToString() + "'", Converter);
        }
        
        /// <summary>
        /// None of the argument's fields are written. Only the fixed enable value is inserted, and
        /// the identity column fills SequencialID.
        /// </summary>
        public Int64 Insert(LastQuotaId obj)
        {
            var db = new DB();

            var sql = new StringBuilder();
            sql.Append(@"Insert Into LastQuotaId (enable) ");
            sql.Append(@"Values('True')");

            try
            {
                // The value from Insert64 is passed through Convert.ToInt64 before being returned.
                var id = Convert.ToInt64(db.Insert64(sql.ToString()));
                return id ;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);

            }

        }

        /// <summary>
        /// Habilita modo para escrva qualquer numero inteiro no autoincremento(Identity)
        /// </summary>
        public void IdentChangeON()
        {
            var db = new DB();

            var sql = new StringBuilder();
            sql.Append("SET IDENTITY_INSERT LastQuotaId ON");
            try
            {
                db.Update(sql.ToString());
                
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao alterar objeto no banco de dados. Descrição: " + ex.Message);

            }

        }
        public void InsertAll(long index)
        {
            var dataTable = new DataTable();

              var db = new DB();
            // Sets the identity seed to index with a step of 1; for example, index 500 makes the
            // identity start from 500 and count up by one.
            db.Update("ALTER TABLE [LastQuotaId] ALTER COLUMN [SequencialID] IDENTITY (" + index.ToString() + ",1)");
        }
        public void RemoveAll()
        {
            var db = new DB();
            db.Remove("DELETE From LastQuotaId");
        }


        /// <summary>
        /// Reads SequencialID as Int64 and Enable as a Boolean.
        /// </summary>
        public LastQuotaId Converter(IDataReader reader)
        {
            return new LastQuotaId
            {
               
                SequencialID = Convert.ToInt64(reader["SequencialID"]),
                Enable = Convert.ToBoolean(reader["Enable"])
               
            };
        }

    }
}
