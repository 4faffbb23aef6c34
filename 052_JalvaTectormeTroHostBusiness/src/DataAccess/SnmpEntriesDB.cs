/*
 * Stores and loads SNMP credential entries in the SnmpEntries table. It builds SQL text with
 * string values quoted in place and hands it to DataBaseHelper over the inherited _provider.
 * Password fields go through Cryptography.Encrypt on write and Cryptography.Decrypt on read with
 * the same fixed key string, so a row written here reads back correctly only through that key.
 * Enumerations are stored as their integer values and rebuilt with Enum.Parse. Single-row reads go
 * through ProcessReader and list reads through ProcessReaderAll, and each method rethrows any
 * failure as a new Exception whose message is a localized resource string followed by the original
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Security;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    /// <summary>
    /// DataBase Operations for SnmpEntries Table.
    /// </summary>
    internal class SnmpEntriesDB : DB
    {
        #region Public Methods

        /// <summary>
        /// Insert Snmp Entry 
        /// </summary>
        /// <param name="snmpEntry">Entity object to insert</param>
        internal int Insert(SnmpEntry snmpEntry)
        {
            // The statement text is built before the try block, so a null Name, CommunityRead,
            // CommunityWrite, UserReadV3, UserWriteV3 or ContextNameV3 throws
            // NullReferenceException from Replace unwrapped, without the localized prefix added
            // below.
            StringBuilder sql = new StringBuilder();
            sql.Append("Insert Into SnmpEntries ");
            sql.Append("(SnmpEntryName,");
            sql.Append("Version,");
            sql.Append("CommunityReadV2, ");
            sql.Append("CommunityWriteV2, ");
            sql.Append("UserReadV3,");
            sql.Append("PassUserReadV3, ");
            sql.Append("ContextV3, ");
            sql.Append("UserWriteV3, ");
            sql.Append("PassUserWriteV3, ");
            sql.Append("AuthenticationLevelV3, ");
            sql.Append("AuthenticationHashV3, ");
            sql.Append("TimeOut, ");
            sql.Append("Retries, ");
            sql.Append("PrivacyPassword)");
            // Each text value has its single quotes doubled so it stays inside one SQL literal;
            // for example ab'c is written as 'ab''c'. The value list must stay in the same order
            // as the column list above.
            sql.Append("Values('" + snmpEntry.Name.Replace("'", "''") + "', ");
            // Enumerations are written as their integer values, which Enum.Parse in ProcessReader
            // and ProcessReaderAll turns back into members.
            sql.Append((int)snmpEntry.Version + ", ");
            sql.Append("'" + snmpEntry.CommunityRead.Replace("'", "''") + "', ");
            sql.Append("'" + snmpEntry.CommunityWrite.Replace("'", "''") + "', ");
            sql.Append("'" + snmpEntry.UserReadV3.Replace("'", "''") + "', ");
            // Passwords are stored as the text Encrypt returns and are not quote-doubled like the
            // plain fields.
            sql.Append("'" + Cryptography.Encrypt("<ENCRYPTION_KEY>", snmpEntry.PassUserReadV3) + "', ");
            sql.Append("'" + snmpEntry.ContextNameV3.Replace("'", "''") + "', ");
            sql.Append("'" + snmpEntry.UserWriteV3.Replace("'", "''") + "', ");
            sql.Append("'" + Cryptography.Encrypt("<ENCRYPTION_KEY>", snmpEntry.PassUserWriteV3) + "', ");
            sql.Append((int)snmpEntry.AuthenticationLevelV3 + ", ");
            sql.Append((int)snmpEntry.AuthenticationHashV3 + ",");
            sql.Append(snmpEntry.Timeout + ",");
            sql.Append(snmpEntry.Retries + ",");
            sql.Append("'" + Cryptography.Encrypt("<ENCRYPTION_KEY>", snmpEntry.PrivacyPassword) + "') ");

            int id;
            try
            {
                // The connection is opened here and kept open across both helper calls because
                // @@Identity reports the last identity value generated in the current session.
                _provider.Connection.Open();
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sql.ToString());

                // Reads back the SnmpEntryID just generated; the column alias does not change the
                // value ExecuteScalar returns.
                Object returnObject = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [SnmpEntries]");
                _provider.Connection.Close();

                if (returnObject != null)
                {
                    id = Convert.ToInt32(returnObject);
                }
                else
                {
                    // Thrown inside the try, so the catch below wraps it and this message ends up
                    // after the insert error text.
                    throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ReturnObjectIsNullForSnmpEntry"));
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the try, including a null identity result, is rethrown as a
                // plain Exception with the localized prefix and the original message; the original
                // exception is not passed on as the inner exception.
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorInsertingSnmpEntryObjectInTheDatabase") + ex.Message);
            }
            finally
            {
                sql = null;

                // Closes the connection only when an exception skipped the Close above; on success
                // it is already closed.
                if (_provider.Connection.State == ConnectionState.Open)
                {
                    _provider.Connection.Close();
                }
            }

            return id;
        }

        /// <summary>
        /// Update Snmp Entry in database
        /// </summary>
        /// <param name="snmpEntry">Snmp object to be update</param>
        internal void Update(SnmpEntry snmpEntry)
        {
            // Unlike Insert, CommunityRead, CommunityWrite and ContextNameV3 fall back to an empty
            // string when null, while Name, UserReadV3 and UserWriteV3 must still be non-null.
            // Every column is overwritten with the entry's current values.
            StringBuilder sql = new StringBuilder();

            sql.Append("Update SnmpEntries Set ");
            sql.Append("SnmpEntryName = '" + snmpEntry.Name.Replace("'", "''") + "', ");
            sql.Append("Version = " + ((int)snmpEntry.Version) + ", ");
            sql.Append("CommunityReadV2 = '" + (snmpEntry.CommunityRead ?? string.Empty).Replace("'", "''") + "', ");
            sql.Append("CommunityWriteV2 = '" + (snmpEntry.CommunityWrite ?? string.Empty).Replace("'", "''") + "', ");
            sql.Append("UserReadV3 = '" + snmpEntry.UserReadV3.Replace("'", "''") + "', ");
            // Passwords are encrypted again on every update, so an entry loaded through Retrieve
            // must be passed back with its decrypted passwords, not with stored ciphertext.
            sql.Append("PassUserReadV3 = '" + Cryptography.Encrypt("<ENCRYPTION_KEY>", snmpEntry.PassUserReadV3) + "', ");
            sql.Append("UserWriteV3 = '" + snmpEntry.UserWriteV3.Replace("'", "''") + "', ");
            sql.Append("PassUserWriteV3 = '" + Cryptography.Encrypt("<ENCRYPTION_KEY>", snmpEntry.PassUserWriteV3) + "', ");
            sql.Append("PrivacyPassword = '" + Cryptography.Encrypt("<ENCRYPTION_KEY>", snmpEntry.PrivacyPassword) + "', ");
            sql.Append("AuthenticationHashV3 = " + ((int)snmpEntry.AuthenticationHashV3) + ", ");
            sql.Append("AuthenticationLevelV3 = " + ((int)snmpEntry.AuthenticationLevelV3) + ", ");
            sql.Append("TimeOut = " + snmpEntry.Timeout + ", ");
            sql.Append("Retries = " + snmpEntry.Retries + ", ");
            sql.Append("ContextV3 = '" + (snmpEntry.ContextNameV3 ?? string.Empty).Replace("'", "''") + "' ");
            // The row is matched by Id only; an Id with no matching row updates nothing and raises
            // no error here.
            sql.Append("Where SnmpEntryID = " + snmpEntry.Id);

            try
            {
                // No explicit Open or Close is done here, unlike Insert.
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sql.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("SnmpEntryErrorUpdating") + ex.Message);
            }
            finally
            {
                sql = null;
            }
        }

        /// <summary>
        /// Retrieve Snmp Entry in database
        /// </summary>
        /// <param name="id">SnmpEntry id to retrieve</param>
        /// <returns>SnmpEntry object</returns>
        internal SnmpEntry Retrieve(int id)
        {
            IDataReader reader = null;
            try
            {
                string sql = "SELECT * FROM SnmpEntries WHERE SnmpEntryID = " + id;

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, sql);

                // ProcessReader maps only the first row and returns null when no entry has this
                // id.
                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorFetchingSnmpEntryDatabase") + ex.Message);
            }
            finally
            {
                // Closing the reader in finally releases it on both the return path and the
                // exception path.
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Retrieve Snmp Entry in database
        /// </summary>
        /// <param name="name">SnmpEntry name</param>
        /// <returns>SnmpEntry object</returns>
        internal SnmpEntry Retrieve(string name)
        {
            IDataReader reader = null;
            try
            {
                // Quotes are doubled so the whole name is compared as one literal. A null name
                // throws here inside the try and comes out wrapped with the fetch error text.
                name = name.Replace("'", "''");
                string sql = "SELECT * FROM SnmpEntries WHERE SnmpEntryName = '" + name + "'";

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, sql);

                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorFetchingSnmpEntryDatabase") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Delete all Snmp Entry except a specific one
        /// </summary>
        /// <param name="defaultSnmpEntry">SnmpEntry to not delete</param>
        internal void DeleteAllExceptDeafult(SnmpEntry defaultSnmpEntry)
        {
            try
            {
                // Removes every row whose id differs from the given entry's Id; if that Id is not
                // in the table, all rows are deleted. A null defaultSnmpEntry throws inside the
                // try and is wrapped.
                string sql = string.Format("DELETE FROM SnmpEntries WHERE SnmpEntryID <> {0}", defaultSnmpEntry.Id);

                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorDeletingSnmpEntry") + ex.Message);
            }
        }

        /// <summary>
        /// Retrieve Snmp Entries in database
        /// </summary>
        /// <param name="snmpCommunityRead">Read Community</param>        
        /// <param name="snmpCommunityWrite">Write Community</param>
        /// <returns>SnmpEntry object</returns>
        internal SnmpEntry Retrieve(string snmpCommunityRead, string snmpCommunityWrite)
        {
            IDataReader reader = null;
            try
            {
                // Null community strings are treated as empty, so null matches rows stored with an
                // empty community. Both columns must match, and only the first matching row is
                // returned, or null when none matches.
                string sql = String.Format("SELECT * FROM SnmpEntries WHERE CommunityReadV2 = '{0}' AND CommunityWriteV2 = '{1}'", (snmpCommunityRead ?? string.Empty).Replace("'", "''"), (snmpCommunityWrite ?? string.Empty).Replace("'", "''"));

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, sql);

                return ProcessReader(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorFetchingSnmpEntryDatabase") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Fetch all snmpEntries 
        /// </summary>
        /// <returns>SnmpEntry list.</returns>
        /// <exception cref="System.Exception">
        /// Exception while fetching all SnmpEntries from the database.
        /// </exception>
        internal List<SnmpEntry> RetriveAll()
        {
            IDataReader reader = null;
            try
            {
                string sql = "SELECT * FROM SnmpEntries";

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, sql);

                // An empty table gives an empty list, not null.
                return ProcessReaderAll(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorFetchingWhileFetchingListSnmpEntry") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Process Reader as SnmpEntry list. 
        /// </summary>
        /// <param name="reader">Database Reader.</param>
        /// <returns>SnmpEntry list.</returns>
        private static List<SnmpEntry> ProcessReaderAll(IDataReader reader)
        {
            List<SnmpEntry> snmpEntries = new List<SnmpEntry>();

            // Each row becomes a new entry. The column-to-property mapping repeats
            // ProcessReader's, so a column change must be made in both.
            while (reader.Read())
            {
                SnmpEntry snmpEntry = new SnmpEntry();
                snmpEntry.Name = Convert.ToString(reader["SnmpEntryName"]);
                // Enum.Parse accepts the stored number as text, for example "2", and returns that
                // value even when no member is defined for it; a DBNull column gives an empty
                // string, which Enum.Parse rejects.
                snmpEntry.Version = (SnmpVersion)Enum.Parse(typeof(SnmpVersion), reader["Version"].ToString());
                snmpEntry.CommunityRead = Convert.ToString(reader["CommunityReadV2"]);
                snmpEntry.CommunityWrite = Convert.ToString(reader["CommunityWriteV2"]);
                snmpEntry.UserReadV3 = Convert.ToString(reader["UserReadV3"]);
                // Stored ciphertext is decrypted with the same key string that Insert and Update
                // encrypt with.
                snmpEntry.PassUserReadV3 = Cryptography.Decrypt("<ENCRYPTION_KEY>", Convert.ToString(reader["PassUserReadV3"]));
                snmpEntry.UserWriteV3 = Convert.ToString(reader["UserWriteV3"]);
                snmpEntry.PassUserWriteV3 = Cryptography.Decrypt("<ENCRYPTION_KEY>", Convert.ToString(reader["PassUserWriteV3"]));
                snmpEntry.PrivacyPassword = Cryptography.Decrypt("<ENCRYPTION_KEY>", Convert.ToString(reader["PrivacyPassword"]));
                snmpEntry.AuthenticationHashV3 = (AuthenticationDigests)Enum.Parse(typeof(AuthenticationDigests), reader["AuthenticationHashV3"].ToString());
                // The AuthenticationLevelV3 column is read as PrivacyProtocols, matching the
                // integer that Insert and Update write from that property.
                snmpEntry.AuthenticationLevelV3 = (PrivacyProtocols)Enum.Parse(typeof(PrivacyProtocols), reader["AuthenticationLevelV3"].ToString());
                snmpEntry.Id = Convert.ToInt32(reader["SnmpEntryID"]);
                // Convert.ToInt32 throws on DBNull, so these numeric columns must hold values for
                // a row to load.
                snmpEntry.Timeout = Convert.ToInt32(reader["TimeOut"]);
                snmpEntry.Retries = Convert.ToInt32(reader["Retries"]);
                snmpEntry.ContextNameV3 = Convert.ToString(reader["ContextV3"]);
                snmpEntries.Add(snmpEntry);
            }

            return snmpEntries;
        }

        /// <summary>
        /// Retrieve Snmp Entry in database
        /// </summary>
        /// <returns>Default SnmpEntry id</returns>
        /// <exception cref="System.Exception">
        /// Error fetching SnmpEntry.
        /// </exception>
        internal string RetriveDefault()
        {
            IDataReader reader = null;
            try
            {
                // There is no ORDER BY, so which row TOP 1 picks is left to the database.
                string sql = "SELECT TOP 1 SnmpEntryID FROM SnmpEntries";
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, sql);
                object returnObject = null;
                // When the table is empty no row is read and the method returns null; otherwise
                // the id comes back as text, for example 7 becomes "7".
                if (reader.Read())
                {
                    returnObject = reader["SnmpEntryID"].ToString();
                }
                return (string)returnObject;
            }
            catch (Exception ex)
            {
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorFetchingWhileFetchingListSnmpEntry") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Delete Snmp Entry in database
        /// </summary>
        /// <param name="id">Snmp Entry id</param>
        internal void Delete(int id)
        {
            try
            {
                // Deletes whatever InUse would report for the id; an id with no row deletes
                // nothing and raises no error.
                string sql = string.Format("DELETE FROM SnmpEntries WHERE SnmpEntryID = {0}", id);
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorDeletingSnmpEntry") + ex.Message);
            }
        }

        /// <summary>
        /// Process Reader as Snmp Entry
        /// </summary>
        /// <param name="reader">DataReader</param>
        /// <returns>SnmpEnrty</returns>
        private static SnmpEntry ProcessReader(IDataReader reader)
        {
            // Reads at most one row; any further rows are ignored and an empty result gives null.
            if (reader.Read())
            {
                return new SnmpEntry()
                {
                    Name = Convert.ToString(reader["SnmpEntryName"]),
                    Version = (SnmpVersion)Enum.Parse(typeof(SnmpVersion), reader["Version"].ToString()),
                    CommunityRead = Convert.ToString(reader["CommunityReadV2"]),
                    CommunityWrite = Convert.ToString(reader["CommunityWriteV2"]),
                    UserReadV3 = Convert.ToString(reader["UserReadV3"]),
                    PassUserReadV3 = Cryptography.Decrypt("<ENCRYPTION_KEY>", Convert.ToString(reader["PassUserReadV3"])),
                    PrivacyPassword = Cryptography.Decrypt("<ENCRYPTION_KEY>", Convert.ToString(reader["PrivacyPassword"])),
                    UserWriteV3 = Convert.ToString(reader["UserWriteV3"]),
                    PassUserWriteV3 = Cryptography.Decrypt("<ENCRYPTION_KEY>", Convert.ToString(reader["PassUserWriteV3"])),
                    AuthenticationHashV3 = (AuthenticationDigests)Enum.Parse(typeof(AuthenticationDigests), reader["AuthenticationHashV3"].ToString()),
                    AuthenticationLevelV3 = (PrivacyProtocols)Enum.Parse(typeof(PrivacyProtocols), reader["AuthenticationLevelV3"].ToString()),
                    Id = Convert.ToInt32(reader["SnmpEntryID"]),
                    Timeout = Convert.ToInt32(reader["TimeOut"]),
                    Retries = Convert.ToInt32(reader["Retries"]),
                    ContextNameV3 = Convert.ToString(reader["ContextV3"])
                };
            }
            return null;
        }

        /// <summary>
        /// Retrieve Snmp Entrys in database
        /// </summary>
        /// <returns>SnmpEntry list</returns>
        internal List<SnmpEntry> GetAllSnmpCommunities()
        {
            IDataReader reader = null;

            try
            {
                // Keeps only rows whose stored Version integer is 1 or 2; the list is empty when
                // none match.
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, "SELECT * FROM SnmpEntries Where Version = 1 or Version = 2");

                return ProcessReaderAll(reader);
            }
            catch (Exception ex)
            {
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorFetchingWhileFetchingListSnmpEntry") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Checks whether there's some PrinterDevice using this SnmpEntry id.
        /// </summary>
        /// <param name="id">Snmp Entry id</param>
        /// <returns>True if there's some registered PrinterDevice using this Snmp Entry id, otherwise false.</returns>
        internal bool InUse(int id)
        {
            IDataReader reader = null;
            try
            {
                // Only printer devices with IsRemoved = 0 count, so a device marked removed does
                // not keep the entry in use.
                string sql = "SELECT PrinterDeviceID FROM PrintersDevices WHERE SnmpEntryID = " + id + " AND IsRemoved = 0";

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, sql);

                // The first row is enough to answer true; the remaining rows are not read.
                if (reader.Read())
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorFetchingSnmpEntryDatabase") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }
        #endregion
    }
}
