/*
 * Routes every statement through one path. OpenIfClosed records whether this call opened the
 * connection, and CreateCommand builds the command from the provider and copies the parameters in,
 * turning null values into DBNull. The result then comes from ExecuteNonQuery, ExecuteScalar or
 * ExecuteReader. The overloads without parameters pass null, which adds none.
 */
using System;
using System.Data;
using System.Data.Common;

namespace JalvaTec.Core.DataAccess
{
    /// <summary>
    /// Runs statements on a <see cref="DataBaseProvider"/>. A closed connection is opened for the
    /// call and closed again after it (for a reader, when the reader is closed); a connection the
    /// caller opened stays open, so several statements can share one session. Errors are thrown
    /// to the caller.
    /// </summary>
    public static class DataBaseHelper
    {
        public static int ExecuteNonQuery(DataBaseProvider provider, CommandType commandType, string commandText)
        {
            return ExecuteNonQuery(provider, commandType, commandText, null);
        }

        public static int ExecuteNonQuery(DataBaseProvider provider, CommandType commandType, string commandText, DataBaseParameters parameters)
        {
            // The lambda is the only part that differs between non-query and scalar calls; Execute
            // handles opening, disposal and closing around it.
            return Execute(provider, commandType, commandText, parameters, command => command.ExecuteNonQuery());
        }

        public static object ExecuteScalar(DataBaseProvider provider, CommandType commandType, string commandText)
        {
            return ExecuteScalar(provider, commandType, commandText, null);
        }

        public static object ExecuteScalar(DataBaseProvider provider, CommandType commandType, string commandText, DataBaseParameters parameters)
        {
            return Execute(provider, commandType, commandText, parameters, command => command.ExecuteScalar());
        }

        public static IDataReader ExecuteReader(DataBaseProvider provider, CommandType commandType, string commandText)
        {
            return ExecuteReader(provider, commandType, commandText, null);
        }

        public static IDataReader ExecuteReader(DataBaseProvider provider, CommandType commandType, string commandText, DataBaseParameters parameters)
        {
            bool opened = OpenIfClosed(provider);
            try
            {
                // The command is not disposed: the reader still reads through it.
                DbCommand command = CreateCommand(provider, commandType, commandText, parameters);
                try
                {
                    // CloseConnection hands a connection opened here over to the reader, so
                    // closing the reader closes it; a connection the caller opened is left alone.
                    return command.ExecuteReader(opened ? CommandBehavior.CloseConnection : CommandBehavior.Default);
                }
                finally
                {
                    // Runs whether ExecuteReader returned or threw, so the parameter objects are
                    // taken off this command in both cases.
                    command.Parameters.Clear();
                }
            }
            catch
            {
                // Only a connection opened by this call is closed on failure, and the exception is
                // rethrown unchanged. On success nothing closes it here, because the reader holds
                // it.
                if (opened)
                {
                    provider.Connection.Close();
                }
                throw;
            }
        }

        private static T Execute<T>(DataBaseProvider provider, CommandType commandType, string commandText, DataBaseParameters parameters, Func<DbCommand, T> run)
        {
            bool opened = OpenIfClosed(provider);
            try
            {
                using (DbCommand command = CreateCommand(provider, commandType, commandText, parameters))
                {
                    try
                    {
                        // The using disposes the command after Parameters.Clear has run and before
                        // the outer finally closes the connection.
                        return run(command);
                    }
                    finally
                    {
                        // The parameters can then be given to another command.
                        command.Parameters.Clear();
                    }
                }
            }
            finally
            {
                if (opened)
                {
                    provider.Connection.Close();
                }
            }
        }

        private static bool OpenIfClosed(DataBaseProvider provider)
        {
            // Any state other than Closed, including Open or Broken, returns false and leaves the
            // connection as the caller has it.
            if (provider.Connection.State != ConnectionState.Closed)
            {
                return false;
            }
            provider.Connection.Open();
            return true;
        }

        private static DbCommand CreateCommand(DataBaseProvider provider, CommandType commandType, string commandText, DataBaseParameters parameters)
        {
            DbCommand command = provider.CreateCommand(commandType, commandText);
            if (parameters != null)
            {
                foreach (DbParameter parameter in parameters)
                {
                    // The null is replaced on the caller's own parameter object, so the
                    // DBNull.Value remains after the call.
                    if (parameter.Value == null)
                    {
                        parameter.Value = DBNull.Value;
                    }
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }
    }
}
