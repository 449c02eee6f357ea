using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace CylaTec.Utility
{
    public static class Constants
    {
        /// <summary>
        /// Rows on one page of every paged list.
        /// </summary>
        public const int PageSize = 10;
    }

    public static class ErrorMessages
    {
        public const string InvalidLogin = "Invalid email or password.";
    }

    /// <summary>
    /// Appends trace and error text to trace.log and error.log in the folder named by the
    /// "LogFolder" application setting (relative to the application's base folder).
    /// </summary>
    public class LogManager
    {
        private static readonly LogManager instance = new LogManager();
        private static readonly object fileLock = new object();

        public static LogManager LogManagerInstanse
        {
            get { return instance; }
        }

        public void WriteTraceLog(StringBuilder text)
        {
            Append("trace.log", text.ToString());
        }

        public void WriteErrorLog(Exception ex)
        {
            Append("error.log", ex.ToString());
        }

        private static void Append(string fileName, string text)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["LogFolder"] ?? "Logs");
            lock (fileLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, fileName), DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
            }
        }
    }

    public static class AppExtentions
    {
        /// <summary>
        /// One T per row: each column goes into the property of the same name, converted to its
        /// type. DBNull leaves the default; a column with no such property is skipped.
        /// </summary>
        public static List<T> ToCollection<T>(this DataTable table) where T : new()
        {
            List<T> result = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                foreach (DataColumn column in table.Columns)
                {
                    PropertyInfo property = typeof(T).GetProperty(column.ColumnName);
                    if (property == null || !property.CanWrite || row[column] == DBNull.Value)
                    {
                        continue;
                    }
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(item, Convert.ChangeType(row[column], type, CultureInfo.InvariantCulture), null);
                }
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// A column per property of T and a row per item; the table is named after T.
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable table = new DataTable(typeof(T).Name);
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (PropertyInfo property in properties)
            {
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            }
            foreach (T item in items)
            {
                DataRow row = table.NewRow();
                foreach (PropertyInfo property in properties)
                {
                    row[property.Name] = property.GetValue(item, null) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
