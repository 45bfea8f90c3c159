// Stand-in for System.Data.SqlClient as this program uses it directly (016 data process, 069
// database configuration, 165 shift pattern save, 340 ShiftMasterBL): SqlConnection, SqlCommand
// (text or stored procedure, Parameters.AddWithValue), SqlDataAdapter (Fill, Update),
// SqlCommandBuilder, SqlTransaction (passed as null) and SqlConnectionStringBuilder.
// Compiled into the site so these names win over the framework's; they hand on to MySqlConnector and
// the MariaDB database of the connection string. Each connection runs in MariaDB's MSSQL sql_mode
// (added to the server's) so the SQL written for SQL Server, [brackets] included, stays as it is.
using System.Data.Common;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        internal readonly MySqlConnection Inner = new MySqlConnection();

        public SqlConnection()
        {
            // Also when a data adapter opens the connection itself.
            Inner.StateChange += (s, e) =>
            {
                if (e.CurrentState != ConnectionState.Open) return;
                using (var c = new MySqlCommand("SET SESSION sql_mode = CONCAT(@@sql_mode, ',MSSQL')", Inner)) c.ExecuteNonQuery();
            };
        }

        public SqlConnection(string connectionString) : this()
        {
            Inner.ConnectionString = connectionString;
        }

        public string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public ConnectionState State { get { return Inner.State; } }

        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
        public void Dispose() { Inner.Dispose(); }
    }

    // No caller begins a transaction: commands are given a null one.
    public sealed class SqlTransaction
    {
        SqlTransaction() { }
    }

    public class SqlCommand : IDisposable
    {
        internal readonly MySqlCommand Inner = new MySqlCommand();

        public SqlCommand() { }

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            Inner.CommandText = cmdText;
            Inner.Connection = connection == null ? null : connection.Inner;
        }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction) : this(cmdText, connection) { }

        public CommandType CommandType
        {
            get { return Inner.CommandType; }
            set { Inner.CommandType = value; }
        }

        public MySqlParameterCollection Parameters { get { return Inner.Parameters; } }

        public int ExecuteNonQuery() { return Inner.ExecuteNonQuery(); }
        public void Dispose() { Inner.Dispose(); }
    }

    public class SqlDataAdapter : IDisposable
    {
        internal readonly MySqlDataAdapter Inner;

        public SqlDataAdapter() { Inner = new MySqlDataAdapter(); }
        public SqlDataAdapter(SqlCommand selectCommand) { Inner = new MySqlDataAdapter(selectCommand.Inner); }
        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection) { Inner = new MySqlDataAdapter(selectCommandText, selectConnection.Inner); }

        public int Fill(DataSet dataSet) { return Inner.Fill(dataSet); }
        public int Fill(DataTable dataTable) { return Inner.Fill(dataTable); }
        public int Update(DataTable dataTable) { return Inner.Update(dataTable); }
        public void Dispose() { Inner.Dispose(); }
    }

    // Makes the adapter's insert, update and delete commands from its select.
    public sealed class SqlCommandBuilder
    {
        public SqlCommandBuilder(SqlDataAdapter adapter) { new MySqlCommandBuilder(adapter.Inner); }
    }

    public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string DataSource { set { this["Data Source"] = value; } }
        public string InitialCatalog { set { this["Initial Catalog"] = value; } }
        public string UserID { set { this["User ID"] = value; } }
        public string Password { set { this["Password"] = value; } }
    }
}
