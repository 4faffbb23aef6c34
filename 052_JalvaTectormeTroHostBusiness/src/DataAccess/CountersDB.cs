/*
 * Maps rows of the Counters table to Counter objects and back, building each SQL statement as text
 * from the object's values. GetCountersList loads the counters of one group reading, Insert adds a
 * row and returns the identity the database gave it, and Update and Delete change rows by key.
 * Each method wraps any failure in a new Exception whose message is a text prefix followed by the
 * original message.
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
    internal class CountersDB : DB
    {
        /// <summary>
        /// Returns an empty list, not null, when the group reading has no counters. The reader is
        /// closed in finally whether the loop ends normally or throws. The method does not open or
        /// close _provider's connection itself. CountersGroupReadingDB.RetrieveAll calls it once
        /// for each group reading it reads.
        /// </summary>
        internal List<Counter> GetCountersList(int countersGroupReadingID)
        {
            List<Counter> countersList = new List<Counter>();
            IDataReader reader = null;

            try
            {
                string commandText = string.Format("SELECT [Counters].[CounterID], [Counters].[CounterMono], [Counters].[CounterColor], [Counters].[CounterTotal], [Counters].[CounterTypeID], [Counters].[CounterGroupReadingID] "
                                                    + "FROM [Counters] "
                                                    + "WHERE [Counters].[CounterGroupReadingID] = '{0}'", countersGroupReadingID);
                reader = Core.DataAccess.DataBaseHelper.ExecuteReader(this._provider, CommandType.Text, commandText);
                while (reader.Read())
                {
                    Counter counter = new Counter();
                    // Every column goes through Convert.ToInt32, so a NULL in any of them throws
                    // and the whole call fails with the wrapped exception.
                    counter.Type = (CounterType)Convert.ToInt32(reader["CounterTypeID"]);
                    counter.Mono = Convert.ToInt32(reader["CounterMono"]);
                    counter.Color = Convert.ToInt32(reader["CounterColor"]);
                    counter.Total = Convert.ToInt32(reader["CounterTotal"]);
                    counter.ID = Convert.ToInt32(reader["CounterID"]);
                    counter.GroupReadingID = Convert.ToInt32(reader["CounterGroupReadingID"]);
                    countersList.Add(counter);
                }
                return countersList;
            }
            catch (Exception ex)
            {
                // Only the original message text survives. The exception is not attached as
                // InnerException, so its type and stack trace are lost to the caller.
                throw new Exception(ResourceHelper.GetString("ErrorFetchingListCounters") + ex.Message);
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
        /// Returns the CounterID the database assigned to the new row. counter.ID is neither read
        /// nor updated, so the caller must copy the returned value if the object needs it.
        /// </summary>
        internal int Insert(Counter counter)
        {
            try
            {
                string commandText = string.Format("INSERT INTO Counters (CounterMono, CounterColor, CounterTotal, CounterTypeID, CounterGroupReadingID) Values ('{0}', '{1}', '{2}', '{3}', '{4}')",
                    counter.Mono, counter.Color, counter.Total, (int)counter.Type, counter.GroupReadingID);
                // The connection is opened before the INSERT and stays open for the identity
                // query, because @@Identity reports the last identity produced on that connection.
                // The finally block closes it if an exception skipped the close below.
                _provider.Connection.Open();
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText);
                var lastId = Core.DataAccess.DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [Counters]");
                _provider.Connection.Close();
                // A null scalar means no identity came back. The exception thrown here is caught
                // just below and wrapped again, so callers see the outer prefix followed by this
                // message.
                if (lastId != null)
                {
                    return Convert.ToInt32(lastId);
                }
                else
                {
                    throw new Exception(ResourceHelper.GetString("TheObjectIsNull"));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorInsertPrinterDevice") + ex.Message);
            }
            finally
            {
                if (_provider.Connection.State == ConnectionState.Open)
                {
                    _provider.Connection.Close();
                }
            }
        }

        /// <summary>
        /// The WHERE clause needs both CounterGroupReadingID and CounterID to match. If the
        /// object's GroupReadingID differs from the stored one, no row changes and no error is
        /// raised. The values are written as bare numbers, and this method does not open the
        /// connection.
        /// </summary>
        internal void Update(Counter counter)
        {
            StringBuilder commandText = null;
            try
            {
                commandText = new StringBuilder("Update Counters Set CounterMono = " + counter.Mono.ToString() + ", ");
                commandText.Append("CounterColor = " + counter.Color.ToString() + ", ");
                commandText.Append("CounterTotal = " + counter.Total.ToString() + ", ");
                // The type is written through the enum value's GetHashCode rather than the (int)
                // cast that Insert uses.
                commandText.Append("CounterTypeID = " + counter.Type.GetHashCode().ToString() + " ");
                commandText.Append("Where CounterGroupReadingID = " + counter.GroupReadingID.ToString());
                commandText.Append(" and CounterID = " + counter.ID.ToString());
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, commandText.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao atualizar objeto counter : " + ex.Message);
            }
            finally
            {
                commandText = null;
            }
        }

        /// <summary>
        /// Deletes by CounterID alone. An ID with no matching row changes nothing.
        /// </summary>
        internal void Delete(int counterID)
        {
            try
            {
                Core.DataAccess.DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Delete from Counters Where CounterID = " + counterID.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao excluir objeto counter : " + ex.Message);
            }
        }
    }
}
