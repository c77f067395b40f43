// Stand-in for the maker's GenericDBManipulation library, which can't be had: runs the page's statements on
// PostgreSQL through Npgsql in place of SQL Server, a statement "Exec name args" as "select * from name(args)".
using System;
using System.Data;
using System.Text.RegularExpressions;
using Npgsql;

namespace GenericDBManipulation
{
    public class DataFetcher
    {
        private readonly NpgsqlConnection connection;

        public DataFetcher(string connectionString)
        {
            connection = new NpgsqlConnection(connectionString);
        }

        private NpgsqlCommand Command(string sql, int timeoutSeconds)
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
            sql = Regex.Replace(sql, @"^\s*Exec\s+(\w+)\s+(.*)$", "select * from $1($2)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return new NpgsqlCommand(sql, connection) { CommandTimeout = timeoutSeconds };
        }

        public DataTable ExecuteTable(string sql, ref int totalCount, ref string exception, int timeoutSeconds)
        {
            DataTable table = new DataTable();
            try
            {
                using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(Command(sql, timeoutSeconds)))
                    totalCount = adapter.Fill(table);
            }
            catch (Exception ex)
            {
                exception = ex.Message;
                totalCount = -1;
            }
            return table;
        }

        public object ExecuteScalar(string sql, ref int totalCount, ref string exception)
        {
            try
            {
                object value = Command(sql, 30).ExecuteScalar();
                totalCount = 0;
                return value;
            }
            catch (Exception ex)
            {
                exception = ex.Message;
                totalCount = -1;
                return null;
            }
        }

        public void CloseConnection()
        {
            connection.Close();
        }
    }
}
