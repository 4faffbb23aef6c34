/*
 * Keeps the list of broadcast IP addresses and masks in the IpsBroadcast table. Each row maps to
 * an IPBroadcast with an integer ID and IPAddress and Mask read as strings. Text values are quoted
 * with single quotes doubled, and a null value is stored or searched as an empty string. Insert
 * returns the new identity, lookups go by address, and entries can be removed one at a time or all
 * at once. Errors are rethrown with fixed Portuguese message prefixes instead of localized
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    internal class IpsBroadcastDB : DB
    {
        #region crud

        /// <summary>
        /// Returns every row. An empty table gives an empty list.
        /// </summary>
        internal List<IPBroadcast> RetrieveAll()
        {
            List<IPBroadcast> _lstobjIpBroadcast = new List<IPBroadcast>();
            IDataReader reader = null;

            try
            {
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, "Select * from IpsBroadcast");
                while (reader.Read())
                {
                    IPBroadcast _ipBroadcast = new IPBroadcast();

                    _ipBroadcast.ID = Convert.ToInt32(reader["IpBroadcastID"]);
                    // ToString on a NULL column value gives an empty string, so a missing address
                    // or mask becomes an empty string.
                    _ipBroadcast.IPAddress = reader["IpAddress"].ToString();
                    _ipBroadcast.Mask = reader["Mask"].ToString();

                    _lstobjIpBroadcast.Add(_ipBroadcast);
                }

                return _lstobjIpBroadcast;
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao buscar lista de IPs Broadcast: " + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Returns the first row whose IPAddress equals the given text, or null when none matches.
        /// A null argument searches for an empty address.
        /// </summary>
        internal IPBroadcast Retrieve(string ipAddress)
        {
            IDataReader reader = null;
            try
            {
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, "Select * from IpsBroadcast where IPAddress = '" + (ipAddress ?? string.Empty).Replace("'", "''") + "'");
                if (reader.Read())
                {
                    IPBroadcast _ipBroadcast = new IPBroadcast();
                    _ipBroadcast.ID = Convert.ToInt32(reader["IpBroadcastID"]);
                    _ipBroadcast.IPAddress = reader["IpAddress"].ToString();
                    _ipBroadcast.Mask = reader["Mask"].ToString();

                    return _ipBroadcast;
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao buscar ipbroadcast: " + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        internal int Insert(IPBroadcast ipBroadcast)
        {
            try
            {
                StringBuilder strQuery = new StringBuilder("Insert Into IpsBroadcast (IPAddress, Mask) Values ('"
                                        + (ipBroadcast.IPAddress ?? string.Empty).Replace("'", "''") + "', '" + (ipBroadcast.Mask ?? string.Empty).Replace("'", "''") + "')");
                _provider.Connection.Open();

                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, strQuery.ToString());
                object objId = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [IpsBroadcast]");
                _provider.Connection.Close();

                if (objId != null)
                    return Convert.ToInt32(objId);

                // A null identity becomes an error that the catch below wraps with its own
                // message.
                throw new Exception(ResourceHelper.GetString("TheObjectIsNull"));
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir ip broadcast: " + ex.Message);
            }
            finally
            {
                // Closes a connection left open by a failure, so later calls on this instance can
                // open it again.
                if (_provider.Connection.State == ConnectionState.Open)
                    _provider.Connection.Close();
            }
        }

        /// <summary>
        /// Removes every broadcast entry in one statement.
        /// </summary>
        internal void Delete()
        {
            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "Delete from IpsBroadcast");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao remover todos os ips broadcast: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes the single entry with this ID. The affected-row count is not checked.
        /// </summary>
        internal void Delete(int ipBroadcastID)
        {
            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "Delete from IpsBroadcast where IpBroadcastID = " + ipBroadcastID.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao remover o ip broadcast: " + ex.Message);
            }
        }

        #endregion
    }
}
