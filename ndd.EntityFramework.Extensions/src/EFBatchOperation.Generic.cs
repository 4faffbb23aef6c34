/*
 * Builds and runs plain INSERT and UPDATE statements for entities, one command per row, and asks
 * EntityMapping for the table, columns, keys and discriminator conditions. InsertAll and UpdateAll
 * each resolve the mapping once. They then pass Execute a callback that fills a fresh command with
 * positional parameters @p0, @p1 and so on, and sets the SQL text once those parameters exist.
 * Execute handles the connection and the transactions. It opens the connection only when it is
 * closed and closes only a connection it opened itself. It uses the context's transaction when
 * there is one, runs without an explicit transaction when only an ambient System.Transactions
 * transaction exists, and otherwise uses a transaction of its own for each batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;

namespace ndd.EntityFramework.Extensions
{
    /// <summary>
    /// Runs one parameterized command per row through the context's connection (or the connection
    /// given), inside the context's open transaction when it has one, otherwise inside a
    /// transaction of its own committed every batchSize rows (all rows at once without a
    /// batchSize).
    /// </summary>
    public class EFBatchOperation<TContext, T>
        where TContext : DbContext
        where T : class
    {
        /// <summary>
        /// Supplies the model mapping, the default connection, the current transaction and the
        /// command timeout.
        /// </summary>
        private readonly TContext _context;

        internal EFBatchOperation(TContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Columns the database fills itself (identity, computed) are left out, so generated keys
        /// are not copied back to the entities.
        /// </summary>
        public void InsertAll<TEntity>(IEnumerable<TEntity> items, DbConnection connection = null, int? batchSize = null)
            where TEntity : class, T
        {
            var mapping = EntityMapping.For(_context, typeof(TEntity));
            // Identity and computed columns stay out of the INSERT, so the database fills them in.
            // For example, an identity Id never appears in the column list.
            var columns = mapping.Columns.Where(c => !c.IsStoreGenerated).ToList();

            Execute(items, connection, batchSize, (command, item) =>
            {
                // Parameter names come from the running parameter count, so each name must be
                // added in the same order as its parameter. Two columns plus one discriminator
                // give three names matched to @p0, @p1 and @p2.
                var names = new List<string>();
                foreach (var column in columns)
                {
                    names.Add(Quote(column.ColumnName));
                    AddParameter(command, EntityMapping.GetValue(item, column.PropertyPath));
                }
                // Discriminator conditions are written as ordinary values, so a type stored in a
                // shared table gets its fixed column value.
                foreach (var condition in mapping.Conditions)
                {
                    names.Add(Quote(condition.Key));
                    AddParameter(command, condition.Value);
                }

                // The VALUES list is read back from the command's parameters. This only matches
                // the names because each row gets a new command whose parameters start at @p0.
                command.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})",
                    TableName(mapping, command.Connection), string.Join(", ", names),
                    string.Join(", ", command.Parameters.Cast<DbParameter>().Select(p => p.ParameterName)));
            });
        }

        /// <summary>
        /// Writes only the columns named by the specification, to the row with the entity's key.
        /// </summary>
        public void UpdateAll<TEntity>(IEnumerable<TEntity> items, Action<UpdateSpecification<TEntity>> updateSpecification, DbConnection connection = null, int? batchSize = null)
            where TEntity : class, T
        {
            var mapping = EntityMapping.For(_context, typeof(TEntity));
            var specification = new UpdateSpecification<TEntity>();
            updateSpecification(specification);

            // Each expression is reduced to a dotted path such as Credential.Password and matched
            // to a column. A property with no column throws at ToList, before any connection is
            // opened.
            var columns = specification.Properties
                .Select(p => string.Join(".", GetPropertyPath(p)))
                .Select(path => mapping.Columns.FirstOrDefault(c => string.Join(".", c.PropertyPath) == path)
                                ?? throw new InvalidOperationException(string.Format("{0} is not a mapped column of {1}.", path, typeof(TEntity).Name)))
                .ToList();
            // Only top-level key properties are marked as keys, so the WHERE clause uses the
            // entity's own key columns.
            var keys = mapping.Columns.Where(c => c.IsKey).ToList();

            // If the specification names nothing, the method returns without enumerating the items
            // or touching the connection.
            if (!columns.Any())
                return;

            Execute(items, connection, batchSize, (command, item) =>
            {
                // The SET parameters are added before the WHERE parameters, so the numbering runs
                // on. With one column and one key the text is SET [Name] = @p0 WHERE [Id] = @p1.
                var sets = columns.Select(c => Quote(c.ColumnName) + " = " + AddParameter(command, EntityMapping.GetValue(item, c.PropertyPath))).ToList();
                var where = keys.Select(c => Quote(c.ColumnName) + " = " + AddParameter(command, EntityMapping.GetValue(item, c.PropertyPath))).ToList();

                command.CommandText = string.Format("UPDATE {0} SET {1} WHERE {2}",
                    TableName(mapping, command.Connection), string.Join(", ", sets), string.Join(" AND ", where));
            });
        }

        #region Helper Methods

        private void Execute<TEntity>(IEnumerable<TEntity> items, DbConnection connection, int? batchSize, Action<DbCommand, TEntity> buildCommand)
        {
            // The items are read once into a list. An empty input returns before the connection is
            // opened.
            var rows = items.ToList();
            if (!rows.Any())
                return;

            var dbConnection = connection ?? _context.Database.Connection;
            // The context's transaction belongs to the context's connection, so it is ignored
            // whenever the caller passes a different connection.
            var contextTransaction = connection == null ? _context.Database.CurrentTransaction?.UnderlyingTransaction : null;
            var ownTransaction = contextTransaction == null && System.Transactions.Transaction.Current == null;
            // A missing, zero or negative batchSize puts every row into one batch. With 25 rows
            // and batchSize 10, the batches hold 10, 10 and 5 rows, and each is committed on its
            // own.
            var size = batchSize.HasValue && batchSize.Value > 0 ? batchSize.Value : rows.Count;

            // This flag records whether Execute opened the connection, so the finally block closes
            // only a connection it opened.
            var opened = false;
            if (dbConnection.State != ConnectionState.Open)
            {
                dbConnection.Open();
                opened = true;
            }

            try
            {
                for (var start = 0; start < rows.Count; start += size)
                {
                    // Without its own transaction this may be null, and the commands then run with
                    // no explicit transaction.
                    var transaction = ownTransaction ? dbConnection.BeginTransaction() : contextTransaction;
                    try
                    {
                        foreach (var row in rows.Skip(start).Take(size))
                        {
                            using (var command = dbConnection.CreateCommand())
                            {
                                command.Transaction = transaction;
                                if (_context.Database.CommandTimeout.HasValue)
                                    command.CommandTimeout = _context.Database.CommandTimeout.Value;

                                // The callback adds parameters and text to the new command, and
                                // only then is the command executed.
                                buildCommand(command, row);
                                command.ExecuteNonQuery();
                            }
                        }

                        // Commit runs only after every row of the batch succeeds. An exception
                        // skips it, and the finally block disposes the uncommitted transaction,
                        // while earlier batches stay committed.
                        if (ownTransaction)
                            transaction.Commit();
                    }
                    finally
                    {
                        if (ownTransaction)
                            transaction.Dispose();
                    }
                }
            }
            finally
            {
                // A connection the caller had already opened is left open.
                if (opened)
                    dbConnection.Close();
            }
        }

        /// <summary>
        /// The name comes from the current parameter count, so names are unique within one command.
        /// A null value is sent as DBNull.Value, which ADO.NET uses for SQL NULL.
        /// </summary>
        private static string AddParameter(DbCommand command, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = "@p" + command.Parameters.Count;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
            return parameter.ParameterName;
        }

        /// <summary>
        /// The schema is named only on SQL Server; the other engines have none.
        /// </summary>
        private static string TableName(EntityMapping mapping, DbConnection connection)
        {
            // For example, schema dbo and table Users give [dbo].[Users] on a SqlConnection, and
            // [Users] on any other connection.
            if (connection is SqlConnection && !string.IsNullOrEmpty(mapping.Schema))
                return Quote(mapping.Schema) + "." + Quote(mapping.Table);

            return Quote(mapping.Table);
        }

        private static string Quote(string name)
        {
            // Closing brackets are doubled, so the name a]b becomes [a]]b].
            return "[" + name.Replace("]", "]]") + "]";
        }

        private static IEnumerable<string> GetPropertyPath<TEntity>(Expression<Func<TEntity, object>> property)
        {
            // A value-type property boxed to object is wrapped in a Convert node. For example, u
            // => u.Age with an int Age becomes Convert(u.Age), so the wrapper is removed first.
            var body = property.Body;
            if (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
                body = unary.Operand;

            var path = new List<string>();
            // The loop walks from the outermost member inward and stops at the parameter.
            // Insert(0) restores the order, so u.Credential.Password gives [Credential, Password].
            // A body that is not a member access gives an empty path, which matches no column.
            for (var member = body as MemberExpression; member != null; member = member.Expression as MemberExpression)
            {
                path.Insert(0, member.Member.Name);
            }

            return path;
        }

        #endregion
    }
}
