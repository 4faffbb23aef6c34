using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Threading;
using JalvaTec.Core.DataAccess;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    /// <summary>
    /// Runs one text query per call on one provider connection and closes the connection after each
    /// call; the repositories create a new instance for every operation.
    /// </summary>
    internal class DB : IDisposable
    {
        protected DataBaseProvider _provider;

        // lida com erro lock na base sql
        private int _trys;

        /// <summary>
        ///     inicializa a classe <see cref="DB" />.
        /// </summary>
        public DB()
        {
            _provider = DataManager.Instance().GetDataBaseProvider();

            // The retry counter belongs to the instance and is never reset, so all calls on one
            // instance share three retries.
            _trys = 0;
        }

        /// <summary>
        /// Executa uma query Select,  retorna um unico resultado
        /// </summary>
        /// <typeparam name="T">recebe o objeto que retornar na query</typeparam>
        /// <param name="sbQuery">string da query</param>
        /// <param name="make">objeto que retornar na query</param>
        /// <returns>obejto que retornar na query</returns>
        public T Retrieve<T>(string sbQuery, Func<IDataReader, T> make)
        {
            IDataReader reader = null;
            try
            {
                var result = default(T);

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, sbQuery);
                // Only the first row is read; any other rows are ignored.
                if (reader.Read())
                {
                    result = make(reader);
                }
                return result;
            }
            catch (SqlCeException err)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", err.Message + "N:" + _trys, EventLogEntryType.Error);

                // lock
                if (_trys < 3)
                {
                    Thread.Sleep(2000);
                    _trys++;
                    return Retrieve(sbQuery, make);
                }
                throw;
            }
            catch (Exception err)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", err.Message, EventLogEntryType.Error);
                throw new Exception("Erro ao buscar objeto banco de dados. Descrição: " + err.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();

                // The connection is closed here because DataBaseHelper leaves it open for the
                // reader.
                if (_provider.Connection.State == ConnectionState.Open)
                    _provider.Connection.Close();
            }
        }

        /// <summary>
        /// Executa uma query Select,  retorna uma lista
        /// </summary>
        /// <typeparam name="T">recebe a lista do tipo do objeto que retornar na query</typeparam>
        /// <param name="sbQuery">string da query</param>
        /// <param name="make">objektq que rerornar na query</param>
        /// <returns>lista do tipo do objeto que retornar na query</returns>
        public List<T> RetrieveAll<T>(string sbQuery, Func<IDataReader, T> make)
        {
            IDataReader reader = null;
            List<T> lstObjects = new List<T>();
            try
            {
                
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, sbQuery);
                while (reader.Read())
                {
                    T obj = make(reader);
                    lstObjects.Add(obj);
                }
                return lstObjects;
            }
            catch (SqlCeException err)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", err.Message + "N:" + _trys, EventLogEntryType.Error);

                // lock
                if (_trys < 3)
                {
                    Thread.Sleep(2000);
                    _trys++;
                    return RetrieveAll(sbQuery, make);
                }
                throw;
            }
            catch (Exception err)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", err.Message, EventLogEntryType.Error);
                throw new Exception("Erro ao atualizar objeto  no banco de dados. Descrição: " + err.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (_provider.Connection.State == ConnectionState.Open)
                    _provider.Connection.Close();
            }
        }

        /// <summary>
        /// Executa uma query  Insert e retornar o id gerado pela inclusao 
        /// </summary>
        /// <param name="sbQuery">string da query</param>
        /// <returns>retorna o id gerado pela inclusao </returns>
        public long Insert64(string sbQuery)
        {
            try
            {
                return Convert.ToInt64(InsertQuery(sbQuery));
            }
            catch (Exception err)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", err.Message, EventLogEntryType.Error);
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + err.Message);
            }
        }


        /// <summary>
        /// Executa uma query  Insert e retornar o id gerado pela inclusao 
        /// </summary>
        /// <param name="sbQuery">string da query</param>
        /// <returns>retorna o id gerado pela inclusao </returns>
        public int Insert(string sbQuery)
        {
            try
            {
                return Convert.ToInt32(InsertQuery(sbQuery));
            }
            catch (Exception err)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", err.Message, EventLogEntryType.Error);
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + err.Message);
            }
        }

        /// <summary>
        /// Executa uma query  Insert
        /// </summary>
        /// <param name="sbQuery">string da query</param>
        /// <returns>retorna o id gerado pela inclusao </returns>
        private Object InsertQuery(string sbQuery)
        {
            try
            {
                // The insert and SELECT @@IDENTITY run on the same open connection, because
                // @@IDENTITY is per connection and would not give the new id after a reconnect.
                object obj;

                using (var cmd = _provider.Connection.CreateCommand())
                {
                    _provider.Connection.Open();
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sbQuery;
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "SELECT @@IDENTITY";
                    obj = cmd.ExecuteScalar();
                }

                // A DBNull identity becomes 0, so callers can tell no id from an id.
                return obj != DBNull.Value ? obj : 0;
            }
            catch (SqlCeException err)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", err.Message + "N:" + _trys, EventLogEntryType.Error);

                // lock
                if (_trys < 3)
                {
                    // The connection is closed before the retry, because the recursive call opens
                    // it again and Open fails on an already open connection.
                    _provider.Connection.Close();
                    Thread.Sleep(2000);
                    _trys++;
                    return InsertQuery(sbQuery);
                }
                throw;
            }
            finally
            {
                if (_provider.Connection.State == ConnectionState.Open)
                    _provider.Connection.Close();
            }
        }

        /// <summary>
        /// Descrição: Realiza a remoção do registro no banco de dados logico
        /// </summary>
        /// <param name="sbQuery">string da query</param>
        public void Remove(string sbQuery)
        {
            Update(sbQuery);
        }

        /// <summary>
        /// Executa uma query  Insert, Update ou Delete
        /// </summary>
        /// <param name="sbQuery">string da query</param>
        public void Update(string sbQuery)
        {
            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sbQuery);
            }
            catch (SqlCeException err)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host",
                    string.Format("Falha ao realizar update no banco de dados: {0} N: {1} {2}", err.Message, _trys,
                        sbQuery), EventLogEntryType.Error);

                // lock
                if (_trys < 3)
                {
                    // Update waits 2666 ms per retry, not 2000; after three failures the error is
                    // rethrown.
                    Thread.Sleep(2666);
                    _trys++;
                    Update(sbQuery);
                    return;
                }
                throw;
            }
            catch (Exception err)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", err.Message, EventLogEntryType.Error);
                throw new Exception("Erro ao atualizar objeto  no banco de dados. Descrição: " + err.Message);
            }
            finally
            {
                // Setting the parameter to null has no effect outside this method.
                sbQuery = null;
                if (_provider.Connection.State == ConnectionState.Open)
                    _provider.Connection.Close();
            }
        }

        /// <summary> Dispose </summary>
        public void Dispose()
        {
            _provider.Connection.Dispose();
        }
    }
}
