/*
 * Reads and writes the CountersGroupsReadings table, where each row records one reading time for a
 * printer device and is linked to the Counters rows that carry the same CounterGroupReadingID.
 * RetrieveAll and the device overload of Retrieve order readings newest first by DateTimeRead.
 * RetrieveAll also loads each reading's counters through CountersDB, while both Retrieve overloads
 * leave CountersList null. Save writes a header row and then its counters under the identity the
 * database returned, whereas Insert writes only the header. Dates are sent as invariant-culture
 * text, and every failure is rethrown as a new Exception that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    internal class CountersGroupReadingDB : DB
    {
        /// <summary>
        /// Returns the readings of pd newest first, each with its counters loaded by a separate
        /// CountersDB query. A device with no readings gives an empty list.
        /// </summary>
        internal List<CountersGroupReading> RetrieveAll(PrinterDevice pd)
        {
            List<CountersGroupReading> countersGroupsReadingsList = new List<CountersGroupReading>();
            CountersDB countersDB = new CountersDB();
            IDataReader reader = null;

            try
            {
                // The connection is opened before the query and closed on the normal path. The
                // finally block checks the state so it closes again only when an earlier close was
                // skipped.
                this._provider.Connection.Open();
                string commandText = string.Format("SELECT [CounterGroupReadingID], [PrinterDeviceID], [DateTimeRead] "
                                                    + "FROM [CountersGroupsReadings] "
                                                    + "WHERE [PrinterDeviceID] = '{0}' "
                                                    + "order by DateTimeRead Desc", pd.Id);
                reader = Core.DataAccess.DataBaseHelper.ExecuteReader(_provider, CommandType.Text, commandText);
                while (reader.Read())
                {
                    CountersGroupReading counterGroupReading = new CountersGroupReading();

                    // This uses break rather than skipping the row, so the first row with an id of
                    // zero or less ends the list. For example, rows with ids 9, 0 and 7, in date
                    // order, return only the reading with id 9.
                    if (Convert.ToInt32(reader["CounterGroupReadingID"]) <= 0)
                    {
                        break;
                    }

                    counterGroupReading.Id = Convert.ToInt32(reader["CounterGroupReadingID"]);
                    counterGroupReading.PrinterDeviceID = Convert.ToInt32(reader["PrinterDeviceID"]);
                    // A NULL DateTimeRead becomes DateTime.MinValue, so the row is kept instead of
                    // failing the read.
                    counterGroupReading.DateTimeRead = reader["DateTimeRead"] != DBNull.Value ? Convert.ToDateTime(reader["DateTimeRead"]) : DateTime.MinValue;
                    // Runs a nested query for every reading while this reader is still open. A
                    // failure there aborts the whole list through the catch below.
                    counterGroupReading.CountersList = countersDB.GetCountersList(counterGroupReading.Id);
                    countersGroupsReadingsList.Add(counterGroupReading);
                }
                reader.Close();
                this._provider.Connection.Close();
                return countersGroupsReadingsList;
            }
            catch (Exception ex)
            {
                reader.Close();
                throw new Exception(ResourceHelper.GetString("ErrorFetchingListCountersGroupsReadings") + ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (_provider.Connection.State == ConnectionState.Open)
                {
                    _provider.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Returns only the device's newest reading, which is the first row of the descending
        /// order, or null when the device has none. CountersList is set to null, so a caller that
        /// needs counters must load them, for example with CountersDB.GetCountersList and the
        /// returned Id.
        /// </summary>
        internal CountersGroupReading Retrieve(PrinterDevice printerDevice)
        {
            IDataReader reader = null;

            try
            {
                string commandText = string.Format(@"SELECT [CounterGroupReadingID], [PrinterDeviceID], [DateTimeRead] FROM [CountersGroupsReadings] WHERE [PrinterDeviceID] = '{0}' order by DateTimeRead Desc", printerDevice.Id);
                reader = Core.DataAccess.DataBaseHelper.ExecuteReader(this._provider, CommandType.Text, commandText);

                CountersGroupReading counterGroupReading = null;

                if (reader.Read())
                {
                    counterGroupReading = new CountersGroupReading();

                    counterGroupReading.Id = Convert.ToInt32(reader["CounterGroupReadingID"]);
                    // PrinterDeviceID is copied from the argument instead of being read from the
                    // row.
                    counterGroupReading.PrinterDeviceID = printerDevice.Id;
                    // Unlike RetrieveAll, a NULL DateTimeRead is not mapped to MinValue here.
                    // Convert.ToDateTime throws on DBNull, and the call fails with the wrapped
                    // exception.
                    counterGroupReading.DateTimeRead = Convert.ToDateTime(reader["DateTimeRead"]);
                    counterGroupReading.CountersList = null;
                }

                return counterGroupReading;
            }
            catch (Exception ex)
            {
                reader.Close();
                throw new Exception(ResourceHelper.GetString("ErrorFetchingListCountersGroupsReadings") + ex.Message);
            }
            finally 
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Writes the group header, then one Counters row for each entry of CountersList, all
        /// linked to the header's new identity, and returns that identity. Each counter's own ID
        /// and GroupReadingID are ignored. An empty list stores only the header. A null list throws
        /// inside the try and is wrapped. Rows written before a failure are not removed here.
        /// </summary>
        internal int Save(CountersGroupReading currentCounters)
        {
            string commandText = string.Empty;
            string counterText = string.Empty;

            try
            {
                _provider.Connection.Open();
                // InvariantCulture keeps the slash separators and the 24-hour clock fixed whatever
                // the machine's regional settings are. This gives the database one text shape to
                // parse.
                commandText = string.Format("INSERT INTO CountersGroupsReadings (PrinterDeviceID, DateTimeRead) Values ('{0}', '{1}')", currentCounters.PrinterDeviceID, currentCounters.DateTimeRead.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
                // The connection opened above is still open, so @@Identity returns the identity
                // created by the INSERT just before it.
                var lastId = Core.DataAccess.DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [CountersGroupsReadings]");
                if (lastId != null)
                {
                    // Every counter row uses this id as its CounterGroupReadingID, which is how
                    // GetCountersList finds them later.
                    int iRead = Convert.ToInt32(lastId);
                    foreach (Counter counter in currentCounters.CountersList)
                    {
                        counterText = string.Format("INSERT INTO Counters (CounterMono, CounterColor, CounterTotal, CounterTypeID, CounterGroupReadingID) Values ('{0}', '{1}', '{2}', '{3}', '{4}')",
                                counter.Mono, counter.Color,
                                counter.Total, (int)counter.Type, iRead);
                        Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, counterText);
                    }
                    this._provider.Connection.Close();
                    return Convert.ToInt32(lastId);
                }
                else
                {
                    throw new Exception(ResourceHelper.GetString("ReturnObjectIsNullFor"));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorInsertingCountersGroupsReadings") + ex.Message);
            }
            finally
            {
                commandText = string.Empty;
                counterText = string.Empty;
                if (_provider.Connection.State == ConnectionState.Open)
                {
                    _provider.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Removes every reading of the device from CountersGroupsReadings. No statement here
        /// touches the Counters table, and the method does not open the connection.
        /// </summary>
        internal void DeleteAll(PrinterDevice pd)
        {
            string commandText = string.Empty;

            try
            {
                commandText = string.Format("DELETE FROM CountersGroupsReadings WHERE PrinterDeviceID = '{0}'", pd.Id);
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingTheDeleteListSuppliesHistoric") + ex.Message);
            }
        }

        /// <summary>
        /// Deletes one header row by id, and an id that does not exist affects no rows. The
        /// connection is opened here and closed in finally.
        /// </summary>
        internal void Delete(int counterGroupReadingId)
        {
            string commandText = string.Empty;
            try
            {
                this._provider.Connection.Open();
                commandText = string.Format("DELETE FROM CountersGroupsReadings WHERE CounterGroupReadingID = '{0}'", counterGroupReadingId);
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingTheDeleteListSuppliesHistoric") + ex.Message);
            }
            finally 
            {
                commandText = string.Empty;
                if (_provider.Connection.State == ConnectionState.Open)
                {
                    _provider.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Performs the same header insert as Save but writes no counters, and returns the new
        /// identity. Here PrinterDeviceID is written unquoted, while Save quotes it.
        /// </summary>
        internal int Insert(CountersGroupReading countersGroupReading)
        {
            StringBuilder commandText = null;
            try
            {
                commandText = new StringBuilder("INSERT INTO CountersGroupsReadings (PrinterDeviceID, DateTimeRead) Values (");
                commandText.Append(countersGroupReading.PrinterDeviceID.ToString() + ", '" + countersGroupReading.DateTimeRead.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "')");
                this._provider.Connection.Open();
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, commandText.ToString());
                var lastId = Core.DataAccess.DataBaseHelper.ExecuteScalar(this._provider, CommandType.Text, "Select @@Identity as [CountersGroupsReadings]");
                // The connection is closed before the null check. The finally block closes it
                // again only if something threw before this line.
                this._provider.Connection.Close();
                if (lastId != null)
                {
                    return Convert.ToInt32(lastId);
                }
                else
                {
                    throw new Exception(ResourceHelper.GetString("ReturnObjectIsNullFor"));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorInsertingCountersGroupsReadings") + ex.Message);
            }
            finally
            {
                commandText = null;
                if (this._provider.Connection.State == ConnectionState.Open)
                {
                    this._provider.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Rewrites DateTimeRead and PrinterDeviceID on the row whose CounterGroupReadingID equals
        /// Id. Counters are not written, and this method does not open the connection.
        /// </summary>
        internal void Update(CountersGroupReading countersGroupReading)
        {
            StringBuilder commandText = null;
            try
            {
                commandText = new StringBuilder("Update CountersGroupsReadings Set DateTimeRead = '" + countersGroupReading.DateTimeRead.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "', ");
                commandText.Append("PrinterDeviceID = " + countersGroupReading.PrinterDeviceID.ToString());
                commandText.Append(" Where CounterGroupReadingID = " + countersGroupReading.Id.ToString());
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, commandText.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorInsertingCountersGroupsReadings") + ex.Message);
            }
            finally
            {
                commandText = null;
            }
        }

        /// <summary>
        /// Looks up one reading by id and returns null when no row matches. If several rows match,
        /// only the first one read is used. Id comes from the argument, and CountersList is left
        /// null as in the device overload.
        /// </summary>
        internal CountersGroupReading Retrieve(int countersGroupReadingID)
        {
            IDataReader reader = null;

            try
            {
                string commandText = string.Format(@"SELECT [CounterGroupReadingID], [PrinterDeviceID], [DateTimeRead] FROM [CountersGroupsReadings] WHERE [CounterGroupReadingID] = '{0}' order by DateTimeRead Desc", countersGroupReadingID);
                reader = Core.DataAccess.DataBaseHelper.ExecuteReader(this._provider, CommandType.Text, commandText);

                CountersGroupReading counterGroupReading = null;

                if (reader.Read())
                {
                    counterGroupReading = new CountersGroupReading();

                    counterGroupReading.Id = countersGroupReadingID;
                    counterGroupReading.PrinterDeviceID = Convert.ToInt32(reader["PrinterDeviceID"]);
                    counterGroupReading.DateTimeRead = Convert.ToDateTime(reader["DateTimeRead"]);
                    counterGroupReading.CountersList = null;
                }

                return counterGroupReading;
            }
            catch (Exception ex)
            {
                reader.Close();
                throw new Exception(ResourceHelper.GetString("ErrorFetchingListCountersGroupsReadings") + ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Empties CountersGroupsReadings for all devices at once.
        /// </summary>
        internal void DeleteAll()
        {
            try
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Delete from CountersGroupsReadings");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir todos os dados da tabela CountersGroupsReadings: " + ex.Message);
            }
        }
    }
}
