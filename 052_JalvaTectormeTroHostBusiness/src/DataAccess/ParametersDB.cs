/*
 * Reads, inserts and updates name/value rows of the Parameters table by building SQL text in which
 * every value passes through Escape first. Any database failure is rethrown as a plain Exception
 * whose message joins a localized resource string with the original error message. Retrieve closes
 * its reader, and Insert closes the provider's connection if it is still open.
 */
using System;
using System.Data;
using System.Text;
using JalvaTec.Core;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Data;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    class ParametersDB : DB
    {
        public string Retrieve(string parameterName)
        {
            IDataReader reader = null;

            try
            {
                // Escape doubles single quotes, so the name O'Hare becomes the literal 'O''Hare'.
                // A null name concatenates as empty text, so the query compares against ''.
                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, "Select * From Parameters Where ParameterName = '" + Escape(parameterName) + "'");

                // Only the first matching row is read. No match returns null, while a stored
                // DBNull value comes back as an empty string through ToString.
                if (reader.Read())
                    return reader["ParameterValue"].ToString();

                return null;
            }
            catch (Exception ex)
            {
                // ErrorFetchingParameterValue
                throw new Exception(ResourceHelper.GetString("ErrorFetchingParameterValue") + ex.Message + ". Parameter name: " + parameterName);
            }
            finally
            {
                // The reader is still null here when ExecuteReader itself threw.
                if (reader != null)
                    reader.Close();
            }
        }

        public void Insert(string parameterName, string parameterValue)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("Insert Into Parameters (ParameterName, ParameterValue) ");
            sql.Append("Values('" + Escape(parameterName) + "', '" + Escape(parameterValue) + "')");

            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sql.ToString());
            }
            catch (Exception ex)
            {
                // ErrorFetchingParameterValue
                throw new Exception(ResourceHelper.GetString("ErrorFetchingParameterValue") + ex.Message + ". Parameter name: " + parameterName);
            }
            finally
            {
                sql = null;

                // The state check keeps Close from running when the helper has already closed the
                // connection.
                if (_provider.Connection.State == ConnectionState.Open)
                    _provider.Connection.Close();
            }
        }

        public void Update(string parameterName, string newParameterValue)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("Update Parameters Set ParameterValue = '" + Escape(newParameterValue) + "' ");
            sql.Append("Where ParameterName = '" + Escape(parameterName) + "' ");

            try
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sql.ToString());
            }
            catch (Exception ex)
            {
                // ErrorUpdatingTheParameterObject
                throw new Exception(ResourceHelper.GetString("ErrorUpdatingTheParameterObject") + ex.Message);
            }
            finally
            {
                sql = null;
            }
        }

        /// <summary>
        /// Null passes through unchanged, and each single quote is doubled.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
