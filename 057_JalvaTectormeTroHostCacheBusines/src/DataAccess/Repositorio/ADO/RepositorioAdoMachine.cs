/*
 * Keeps rows in the Machines table, keyed by MachineID, each holding a strong name, a machine name
 * and two IP addresses. Statements go through a DB helper as inline SQL text. In both Insert and
 * Update, each string field is turned into empty text when null and has its single quotes doubled
 * before it enters the statement. Converter maps a row back into a Machine.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoMachine : IRepositorioMachine
    {
        /// <summary>
        /// Fetches the row with the given MachineID.
        /// </summary>
        public Machine Retrieve(int id)
        {
            var db = new DB();
            return db.Retrieve("Select * From Machines Where MachineID = '" + id.ToString() + "'", Converter);
        }


        public int Insert(Machine machine)
        {
            var db = new DB();

            var sql = new StringBuilder();
            // handle scape para single quote

            sql.Append("Insert Into Machines (MachineID, StrongName, MachineName, IPAddress01, IPAddress02 )");
            // Null fields are stored as empty strings, so a null IPAddress02 comes back from
            // Converter as an empty string, not null. A name like O'Neil is written as O''Neil.
            sql.Append("Values('" + machine.MachineID + "','" + (machine.StrongName ?? "").Replace("'", "''") + "', '" + (machine.MachineName ?? "").Replace("'", "''") + "' ,'" + (machine.IPAddress01 ?? "").Replace("'", "''") + "','" + (machine.IPAddress02 ?? "").Replace("'", "''") + "')");



            try
            {
                return db.Insert(sql.ToString());
            }
            catch (Exception ex)
            {
                // Only the original message survives in the rethrown exception.
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);

            }

        }

        /// <summary>
        /// Clears the whole Machines table.
        /// </summary>
        public void RemoveAll()
        {
            var db = new DB();
            db.Remove("DELETE From Machines");
        }

        /// <summary>
        /// Overwrites all four text columns of the matching machine; MachineID itself is not
        /// changed.
        /// </summary>
        public void Update(Machine machine)
        {

            var db = new DB();

            var sql = new StringBuilder();
            // handle scape para single quote


            sql.Append("Update Machines Set StrongName = '" + (machine.StrongName ?? "").Replace("'", "''") + "' ,MachineName = '" + (machine.MachineName ?? "").Replace("'", "''") + "' ,IPAddress01 = '" + (machine.IPAddress01 ?? "").Replace("'", "''") + "' ,IPAddress02 = '" + (machine.IPAddress02 ?? "").Replace("'", "''") + "' ");
            sql.Append("Where MachineID = '" + machine.MachineID.ToString() + "' ");





            db.Update(sql.ToString());


        }

        public Machine Converter(IDataReader reader)
        {
            return new Machine
            {

                MachineID = Convert.ToInt32(reader["MachineID"]),
                StrongName = Convert.ToString(reader["StrongName"]),
                MachineName = Convert.ToString(reader["MachineName"]),
                IPAddress01 = Convert.ToString(reader["IPAddress01"]),
                IPAddress02 = Convert.ToString(reader["IPAddress02"])
            };
        }
    }
}
