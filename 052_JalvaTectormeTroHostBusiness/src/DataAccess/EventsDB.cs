/*
 * Reads and writes rows of the Events table for Event objects, building each SQL statement as
 * text. Insert and Update turn the boolean flags into 0/1, wrap text values in quotes with single
 * quotes doubled, and write NULL for an empty DateSolved. ProcessReader maps the first row of a
 * reader to an Event, ProcessAllReader maps every row, and both format dates as yyyy/MM/dd
 * HH:mm:ss. Database errors are rethrown as a new Exception whose message is a localized prefix
 * followed by the original message text. Only Insert opens and closes the connection explicitly;
 * the other methods call DataBaseHelper without opening it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    internal class EventsDB : DB
    {
        #region crud
        internal int Insert(Event objEvent)
        {
            StringBuilder strQuery = new StringBuilder();
            string strDateSolved = "NULL";
            // A null or empty DateSolved is written as SQL NULL without quotes. Otherwise it is
            // quoted with embedded single quotes doubled.
            if (!string.IsNullOrEmpty(objEvent.DateSolved))
            {
                strDateSolved = "'" + objEvent.DateSolved.Replace("'", "''") + "'";
            }

            int isSolved = 0;
            if (objEvent.IsSolved)
            {
                isSolved = 1;
            }

            int isClosed = 0;
            if (objEvent.IsClosed)
            {
                isClosed = 1;
            }

            int isSent = 0;
            if (objEvent.IsSent)
            {
                isSent = 1;
            }

            strQuery.Append("Insert Into Events (DateRaised,DateSolved, DescriptionCode,Description,Location,Training,IsSolved, Unit, IsSent, IsClosed, PrinterDeviceID,Severity) ");
            // A null DateRaised is written as an empty quoted string, not as NULL.
            strQuery.Append("Values('" + (objEvent.DateRaised ?? string.Empty).Replace("'", "''") + "', ");
            strQuery.Append(strDateSolved + ", ");
            strQuery.Append(objEvent.DescriptionCode.ToString() + ", ");
            // Quotes are doubled so the text stays one SQL literal; for example, It's becomes
            // 'It''s'. Description has no null guard, so a null value throws here, outside the
            // try, and is not wrapped with the localized message.
            strQuery.Append("'" + objEvent.Description.Replace("'", "''") + "', ");
            strQuery.Append(objEvent.Location.ToString() + ", ");
            strQuery.Append(objEvent.Training.ToString() + ", ");
            // The flags go in as the literals 0 or 1, computed above from the booleans.
            strQuery.Append(isSolved.ToString() + ",");
            strQuery.Append(objEvent.Unit.ToString() + ",");
            strQuery.Append(isSent.ToString() + ",");
            strQuery.Append(isClosed.ToString() + ",");
            strQuery.Append(objEvent.PrinterDeviceID.ToString() + ",");
            strQuery.Append(objEvent.Severity.ToString() + ")");

            try
            {
                // Both statements must run while this connection is open. The finally block closes
                // it if an exception skips the Close below.
                this._provider.Connection.Open();
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, strQuery.ToString());
                object objId = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [Events]");
                this._provider.Connection.Close();

                // A null identity result becomes a localized error. The catch below wraps it again
                // with the insert-failure prefix.
                if (objId != null)
                    return Convert.ToInt32(objId);

                throw new Exception(ResourceHelper.GetString("ReturnObjectIsNullForEvent"));
            }
            catch (Exception ex)
            {
                // The new exception carries only the original message text, not the original
                // exception as InnerException.
                throw new Exception(ResourceHelper.GetString("ErrorInsertingEvent") + ex.Message);
            }
            finally
            {
                strQuery = null;

                // Closes the connection when a failure left it open, so the next Insert on this
                // instance can open it again.
                if (this._provider.Connection.State == ConnectionState.Open)
                    this._provider.Connection.Close();
            }

        }

        /// <summary>
        /// Rewrites every column of the row whose EventID equals objEvent.ID, using the same
        /// encoding as Insert. The affected-row count is not checked, so an ID with no row passes
        /// silently.
        /// </summary>
        internal void Update(Event objEvent)
        {
            StringBuilder strQuery = new StringBuilder();
            string strDateSolved = "NULL";
            if (!string.IsNullOrEmpty(objEvent.DateSolved))
            {
                strDateSolved = "'" + objEvent.DateSolved.Replace("'", "''") + "'";
            }

            int isSolved = 0;
            if (objEvent.IsSolved)
            {
                isSolved = 1;
            }

            int isClosed = 0;
            if (objEvent.IsClosed)
            {
                isClosed = 1;
            }

            int isSent = 0;
            if (objEvent.IsSent)
            {
                isSent = 1;
            }

            strQuery.Append("Update Events Set ");
            strQuery.Append("DateRaised = '" + (objEvent.DateRaised ?? string.Empty).Replace("'", "''") + "', ");
            strQuery.Append("DateSolved = " + strDateSolved + ", ");
            strQuery.Append("DescriptionCode = " + objEvent.DescriptionCode.ToString() + ", ");
            strQuery.Append("Description = '" + objEvent.Description.Replace("'", "''") + "', ");
            strQuery.Append("Location = " + objEvent.Location.ToString() + ", ");
            strQuery.Append("Training = " + objEvent.Training.ToString() + ", ");
            strQuery.Append("IsSolved = " + isSolved.ToString() + ", ");
            strQuery.Append("Unit = " + objEvent.Unit.ToString() + ", ");
            strQuery.Append("IsSent = " + isSent.ToString() + ", ");
            strQuery.Append("IsClosed = " + isClosed.ToString() + ", ");
            strQuery.Append("PrinterDeviceID = " + objEvent.PrinterDeviceID.ToString() + ", ");
            strQuery.Append("Severity = " + objEvent.Severity.ToString() + " ");
            // Without this clause every row in Events would be overwritten.
            strQuery.Append("Where EventID = " + objEvent.ID.ToString());

            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, strQuery.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorUpdatingEventObject") + ex.Message);
            }
            finally
            {
                strQuery = null;
            }
        }

        /// <summary>
        /// Deletes one event by ID. The affected-row count is not checked.
        /// </summary>
        internal void Delete(int eventID)
        {
            string strQuery = "Delete from Events Where EventID = " + eventID.ToString();

            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, strQuery);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorDeletingEventDatabase") + ex.Message);
            }
        }

        /// <summary>
        /// Deletes every event of one printer device in a single statement.
        /// </summary>
        internal void DeleteByPrinter(int printerID)
        {
            string strQuery = "Delete from Events Where PrinterDeviceID = " + printerID.ToString();

            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, strQuery);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorDeletingEventDatabase") + ex.Message);
            }
        }

        /// <summary>
        /// Returns the event with this ID, or null when no row matches, because ProcessReader
        /// returns null for an empty reader.
        /// </summary>
        internal Event RetrieveByID(int eventID)
        {
            StringBuilder strQuery = new StringBuilder();
            IDataReader reader = null;

            strQuery.Append("Select * From Events Where EventID = " + eventID.ToString());

            try
            {
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, strQuery.ToString());
                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingObject") + ex.Message);
            }
            finally
            {
                strQuery = null;

                // The reader is closed on every path, including when ProcessReader throws on a bad
                // column value.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }


        /// <summary>
        /// Returns every row of Events. An empty table gives an empty list, not null.
        /// </summary>
        internal List<Event> RetrieveAll()
        {
            IDataReader reader = null;

            try
            {
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, "Select * from Events");
                return ProcessAllReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingListOfEvents") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        internal List<Event> RetrieveAllByPrinter(int pdId)
        {
            IDataReader reader = null;

            try
            {
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, "Select * from Events Where PrinterDeviceID = " + pdId.ToString());
                return ProcessAllReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingListOfEvents") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Open events are those with IsClosed = 0.
        /// </summary>
        internal List<Event> RetrieveAllOpenByPrinter(int pdId)
        {
            return RetrieveAllByStatus(pdId, false);
        }

        /// <summary>
        /// Historic events are the closed ones, with IsClosed = 1.
        /// </summary>
        internal List<Event> RetrieveHistoricEventsByPrinter(int pdId)
        {
            return RetrieveAllByStatus(pdId, true);
        }

        /// <summary>
        /// First marks as closed every event of this printer whose DescriptionCode is not -1, then
        /// returns the events that are still open. The result therefore holds only open events that
        /// the update skipped, such as those with DescriptionCode -1.
        /// </summary>
        internal List<Event> RetrieveLastReadIsExpired(int printerID)
        {
            // This must run before the read; otherwise events that are about to be closed would
            // still appear in the result.
            this.CloseOtherEvents(printerID);

            return this.RetrieveAllOpenByPrinter(printerID);
        }

        /// <summary>
        /// Returns the printer's events that are still open (IsClosed = 0) and already marked as
        /// sent (IsSent = 1).
        /// </summary>
        internal List<Event> RetrieveAllToServerSync(int pdId)
        {
            IDataReader reader = null;

            try
            {
                string strQuery = string.Empty;
                strQuery = "Select * from Events Where PrinterDeviceID = " + pdId.ToString() + " and IsClosed = 0 and IsSent = 1";

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, strQuery);
                return ProcessAllReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingListOfEvents") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Shared by RetrieveAllOpenByPrinter and RetrieveHistoricEventsByPrinter, which differ
        /// only in the IsClosed value they ask for.
        /// </summary>
        private List<Event> RetrieveAllByStatus(int pdId, bool isClosed)
        {
            IDataReader reader = null;
            try
            {
                string strQuery = string.Empty;
                // bool.GetHashCode returns 1 for true and 0 for false, which produces the IsClosed
                // literal; for example, isClosed false gives "and IsClosed = 0".
                strQuery = "Select * from Events Where PrinterDeviceID = " + pdId.ToString() + " and IsClosed = " + isClosed.GetHashCode().ToString();

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, strQuery);
                return ProcessAllReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("ErrorFetchingListOfEvents") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Maps only the first row to an Event. Later rows are ignored, and an empty reader yields
        /// null.
        /// </summary>
        private static Event ProcessReader(IDataReader reader)
        {
            if (reader.Read())
            {
                Event _event = new Event();

                _event.ID = Convert.ToInt32(reader["EventID"]);
                // DateRaised is returned as invariant-culture text in yyyy/MM/dd HH:mm:ss form, so
                // Update can write a value read here back as a quoted string.
                _event.DateRaised = Convert.ToDateTime(reader["DateRaised"]).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

                // Convert.ToString turns a NULL DateSolved into an empty string, which maps to a
                // null DateSolved. Other values are parsed with the current culture and then
                // reformatted.
                string solvedDate = Convert.ToString(reader["DateSolved"]);
                if (!string.IsNullOrEmpty(solvedDate))
                {
                    _event.DateSolved = Convert.ToDateTime(solvedDate).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    _event.DateSolved = null;
                }

                _event.DescriptionCode = Convert.ToInt32(reader["DescriptionCode"]);
                _event.Description = Convert.ToString(reader["Description"]);
                _event.Location = Convert.ToInt32(reader["Location"]);
                _event.Training = Convert.ToInt32(reader["Training"]);
                // The bit columns written as 0/1 by Insert and Update convert back to booleans
                // here.
                _event.IsSolved = Convert.ToBoolean(reader["IsSolved"]);
                _event.Unit = Convert.ToInt32(reader["Unit"]);
                _event.IsSent = Convert.ToBoolean(reader["IsSent"]);
                _event.IsClosed = Convert.ToBoolean(reader["IsClosed"]);
                _event.Severity = Convert.ToInt32(reader["Severity"]);
                _event.PrinterDeviceID = Convert.ToInt32(reader["PrinterDeviceID"]);

                return _event;
            }

            return null;
        }

        /// <summary>
        /// Uses the same column mapping as ProcessReader for every row; the two must change
        /// together when columns change. An empty reader gives an empty list.
        /// </summary>
        private static List<Event> ProcessAllReader(IDataReader reader)
        {
            List<Event> lstEvent = new List<Event>();

            while (reader.Read())
            {
                Event _event = new Event();

                _event.ID = Convert.ToInt32(reader["EventID"]);
                _event.DateRaised = Convert.ToDateTime(reader["DateRaised"]).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

                string solvedDate = Convert.ToString(reader["DateSolved"]);
                if (!string.IsNullOrEmpty(solvedDate))
                {
                    _event.DateSolved = Convert.ToDateTime(solvedDate).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    _event.DateSolved = null;
                }

                _event.DescriptionCode = Convert.ToInt32(reader["DescriptionCode"]);
                _event.Description = Convert.ToString(reader["Description"]);
                _event.Location = Convert.ToInt32(reader["Location"]);
                _event.Training = Convert.ToInt32(reader["Training"]);
                _event.IsSolved = Convert.ToBoolean(reader["IsSolved"]);
                _event.Unit = Convert.ToInt32(reader["Unit"]);
                _event.IsSent = Convert.ToBoolean(reader["IsSent"]);
                _event.IsClosed = Convert.ToBoolean(reader["IsClosed"]);
                _event.Severity = Convert.ToInt32(reader["Severity"]);
                _event.PrinterDeviceID = Convert.ToInt32(reader["PrinterDeviceID"]);

                lstEvent.Add(_event);
            }

            return lstEvent;
        }


        /// <summary>
        /// Sets IsClosed = 1 on every event of the printer whose DescriptionCode differs from -1
        /// and leaves -1 events unchanged.
        /// </summary>
        private void CloseOtherEvents(int printerID)
        {
            string strQuery = "update events set isclosed = 1 where descriptioncode <> -1 and printerdeviceid = " + printerID.ToString();

            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, System.Data.CommandType.Text, strQuery);
            }
            catch (Exception ex)
            {
                // The failure is rethrown with its own localized prefix, so
                // RetrieveLastReadIsExpired stops before reading any events.
                throw new Exception(ResourceHelper.GetString("WhenClosingUnlikeEvents") + ex.Message);
            }
        }
        #endregion
    }
}
