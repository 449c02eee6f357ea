using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using MySqlConnector;

namespace CylaTec.DataAccess
{
    /// <summary>
    /// Parameter types the business classes name; each maps onto a MySqlDbType.
    /// </summary>
    public enum DbType
    {
        Int16,
        Int32,
        Int64,
        Decimal,
        String,
        Text,
        Date,
        Xml
    }

    public enum ParameterDirection
    {
        Input
    }

    /// <summary>
    /// One stored procedure parameter as the business classes build it.
    /// </summary>
    public class CommandParameters
    {
        public CommandParameters(DbType type, string name, object value, ParameterDirection direction, int size)
        {
            Type = type;
            Name = name;
            Value = value;
            Direction = direction;
            Size = size;
        }

        public DbType Type { get; private set; }
        public string Name { get; private set; }
        public object Value { get; private set; }
        public ParameterDirection Direction { get; private set; }
        public int Size { get; private set; }
    }

    /// <summary>
    /// Runs stored procedures on MariaDB through MySqlConnector. The connection string is the
    /// "CylaTec" entry of the configuration file (Web.config for the site).
    /// </summary>
    public class DataOperation : IDisposable
    {
        private MySqlConnection connection;

        public DataOperation()
        {
            connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["CylaTec"].ConnectionString);
        }

        public DataSet ExecuteDataSet(string procedure)
        {
            return ExecuteDataSet(procedure, null, null);
        }

        public DataSet ExecuteDataSet(string procedure, List<CommandParameters> parameters)
        {
            return ExecuteDataSet(procedure, parameters, null);
        }

        /// <summary>
        /// Every result set of the procedure, in order; tableNames, when given, names them.
        /// </summary>
        public DataSet ExecuteDataSet(string procedure, List<CommandParameters> parameters, string[] tableNames)
        {
            DataSet result = new DataSet();
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(CreateCommand(procedure, parameters)))
            {
                adapter.Fill(result);
            }
            for (int i = 0; tableNames != null && i < tableNames.Length && i < result.Tables.Count; i++)
            {
                result.Tables[i].TableName = tableNames[i];
            }
            return result;
        }

        public int ExecuteNonQuery(string procedure, List<CommandParameters> parameters)
        {
            using (MySqlCommand command = CreateCommand(procedure, parameters))
            {
                Open();
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// First column of the first row, or null when the procedure returns no row.
        /// </summary>
        public object ExecuteScalar(string procedure, List<CommandParameters> parameters)
        {
            using (MySqlCommand command = CreateCommand(procedure, parameters))
            {
                Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// As ExecuteNonQuery, for procedures that take a whole DataTable in a DbType.Xml parameter.
        /// </summary>
        public int ExecuteSqlNonQuery(string procedure, List<CommandParameters> parameters)
        {
            return ExecuteNonQuery(procedure, parameters);
        }

        public void Dispose()
        {
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }

        private void Open()
        {
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
        }

        private MySqlCommand CreateCommand(string procedure, List<CommandParameters> parameters)
        {
            MySqlCommand command = new MySqlCommand(procedure, connection);
            command.CommandType = CommandType.StoredProcedure;
            foreach (CommandParameters parameter in parameters ?? new List<CommandParameters>())
            {
                MySqlParameter sqlParameter = command.Parameters.Add(parameter.Name, ToMySqlDbType(parameter.Type));
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                sqlParameter.Value = ToValue(parameter);
            }
            return command;
        }

        private static object ToValue(CommandParameters parameter)
        {
            DataTable table = parameter.Value as DataTable;
            if (parameter.Type == DbType.Xml && table != null)
            {
                // A DataTable travels as its XML: one element per row, one child per column.
                if (string.IsNullOrEmpty(table.TableName))
                {
                    table.TableName = "Row";
                }
                using (StringWriter writer = new StringWriter())
                {
                    table.WriteXml(writer);
                    return writer.ToString();
                }
            }
            return parameter.Value ?? DBNull.Value;
        }

        private static MySqlDbType ToMySqlDbType(DbType type)
        {
            switch (type)
            {
                case DbType.Int16: return MySqlDbType.Int16;
                case DbType.Int32: return MySqlDbType.Int32;
                case DbType.Int64: return MySqlDbType.Int64;
                case DbType.Decimal: return MySqlDbType.Decimal;
                case DbType.Date: return MySqlDbType.Date;
                case DbType.String: return MySqlDbType.VarChar;
                default: return MySqlDbType.LongText;
            }
        }
    }
}
