/*
 * Runs the program's stored procedures and returns their results as values, lists, objects,
 * readers or data sets. Each public call builds its command through CreateCommand and hands it
 * back through Close. CreateCommand either opens a fresh connection or borrows the connection of
 * the transaction held in the shared field. Close closes only connections that no transaction
 * owns. Calls meant to share a transaction must come after GetTransaction; once the caller commits
 * or rolls back, later calls open their own connections again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;

namespace FentaTix.Web.Utilities
{
    /// <summary>
    /// Calls the stored procedures of the program's database. After GetTransaction every call of this
    /// handler runs on that transaction's connection until the caller commits or rolls it back.
    /// </summary>
    public class SQLHandler
    {
        /// <summary>
        /// Set by GetTransaction and read by every CreateCommand, so one handler carries at most
        /// one transaction; a second GetTransaction replaces it.
        /// </summary>
        private SqlTransaction transaction;

        private SqlCommand CreateCommand(string storedProcedureName, IEnumerable<KeyValuePair<string, object>> parameters)
        {
            SqlConnection connection;
            SqlCommand command = new SqlCommand(storedProcedureName);
            command.CommandType = CommandType.StoredProcedure;
            // After Commit or Rollback, SqlTransaction.Connection is null, so a finished
            // transaction falls through to a new connection instead of being used.
            if (transaction != null && transaction.Connection != null)
            {
                connection = transaction.Connection;
                command.Transaction = transaction;
            }
            else
            {
                connection = new SqlConnection(SystemSetting.FentaTixConnectionString);
                connection.Open();
            }
            command.Connection = connection;
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    // The "@" prefix is added only when missing: "UserID" and "@UserID" both
                    // become "@UserID".
                    string name = parameter.Key.StartsWith("@") ? parameter.Key : "@" + parameter.Key;
                    // A null value is sent as DBNull, which the database receives as SQL NULL.
                    command.Parameters.AddWithValue(name, parameter.Value ?? DBNull.Value);
                }
            }
            return command;
        }

        private void Close(SqlCommand command)
        {
            // A command on the transaction's connection leaves it open for the next call; this
            // handler never closes that connection itself.
            if (command.Transaction == null)
            {
                command.Connection.Close();
            }
        }

        public IDbTransaction GetTransaction()
        {
            // Each call opens a new connection for the transaction, separate from those the calls
            // outside a transaction open.
            SqlConnection connection = new SqlConnection(SystemSetting.FentaTixConnectionString);
            connection.Open();
            transaction = connection.BeginTransaction();
            return transaction;
        }

        public void ExecuteNonQuery(string storedProcedureName, List<KeyValuePair<string, object>> parameters)
        {
            SqlCommand command = CreateCommand(storedProcedureName, parameters);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                Close(command);
            }
        }

        public T ExecuteNonQueryAsGivenType<T>(string storedProcedureName, List<KeyValuePair<string, object>> parameters, string outputParameterName)
        {
            SqlCommand command = CreateCommand(storedProcedureName, parameters);
            try
            {
                // The output parameter is always declared as int and then converted to T; a NULL
                // output gives default(T), such as 0 for int.
                SqlParameter output = command.Parameters.Add(outputParameterName, SqlDbType.Int);
                output.Direction = ParameterDirection.Output;
                command.ExecuteNonQuery();
                return output.Value == DBNull.Value ? default(T) : (T)Convert.ChangeType(output.Value, typeof(T));
            }
            finally
            {
                Close(command);
            }
        }

        public T ExecuteAsScalar<T>(string storedProcedureName, List<KeyValuePair<string, object>> parameters)
        {
            SqlCommand command = CreateCommand(storedProcedureName, parameters);
            try
            {
                object value = command.ExecuteScalar();
                // ExecuteScalar gives null when the procedure returns no rows and DBNull when the
                // first cell is NULL; both become default(T).
                return value == null || value == DBNull.Value ? default(T) : (T)Convert.ChangeType(value, typeof(T));
            }
            finally
            {
                Close(command);
            }
        }

        /// <summary>
        /// The reader closes its connection when it is closed.
        /// </summary>
        public SqlDataReader ExecuteAsDataReader(string storedProcedureName, List<KeyValuePair<string, object>> parameters)
        {
            SqlCommand command = CreateCommand(storedProcedureName, parameters);
            try
            {
                // Outside a transaction, CloseConnection makes closing the reader close the
                // connection; inside one the connection must stay open, so the default behaviour
                // is used. The caller owns the reader and must close it.
                return command.ExecuteReader(command.Transaction == null ? CommandBehavior.CloseConnection : CommandBehavior.Default);
            }
            catch
            {
                // The connection is closed here only when the reader could not be made; on success
                // it lives on with the reader.
                Close(command);
                throw;
            }
        }

        public List<T> ExecuteAsList<T>(string storedProcedureName, List<KeyValuePair<string, object>> parameters)
        {
            SqlCommand command = CreateCommand(storedProcedureName, parameters);
            try
            {
                List<T> list = new List<T>();
                // The reader is disposed before Close runs, so the connection is no longer busy
                // when it is closed.
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(Fill<T>(reader));
                    }
                }
                return list;
            }
            finally
            {
                Close(command);
            }
        }

        public T ExecuteAsObject<T>(string storedProcedureName, List<KeyValuePair<string, object>> parameters)
        {
            List<T> list = ExecuteAsList<T>(storedProcedureName, parameters);
            // All rows are mapped and the first is kept; no rows gives default(T), which is null
            // for a class.
            return list.Count > 0 ? list[0] : default(T);
        }

        public DataSet ExecuteAsDataSet(string storedProcedureName, List<KeyValuePair<string, string>> parameters)
        {
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
            // Unlike the other calls, the list is enumerated here before CreateCommand's null
            // check, so it must not be null; the string values are copied into object pairs.
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                values.Add(new KeyValuePair<string, object>(parameter.Key, parameter.Value));
            }
            SqlCommand command = CreateCommand(storedProcedureName, values);
            try
            {
                DataSet dataSet = new DataSet();
                // The adapter finds the connection already open and leaves it that way, so Close
                // still decides whether it is closed.
                new SqlDataAdapter(command).Fill(dataSet);
                return dataSet;
            }
            finally
            {
                Close(command);
            }
        }

        /// <summary>
        /// Fills the public settable properties of a new T from the columns of the same name.
        /// </summary>
        private static T Fill<T>(IDataRecord record)
        {
            T item = Activator.CreateInstance<T>();
            for (int i = 0; i < record.FieldCount; i++)
            {
                // Columns match properties by name with case ignored, so a column "blogid" fills
                // BlogID; a column with no writable property of that name is skipped.
                PropertyInfo property = typeof(T).GetProperty(record.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                // A NULL cell is skipped, which leaves the property at the value the constructor
                // gave it.
                if (property == null || !property.CanWrite || record.IsDBNull(i))
                {
                    continue;
                }
                // For an int? property the value is converted to int, because Convert.ChangeType
                // cannot target a Nullable type.
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(item, Convert.ChangeType(record.GetValue(i), type), null);
            }
            return item;
        }
    }
}
