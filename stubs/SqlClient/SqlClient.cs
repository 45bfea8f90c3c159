// Stand-in for System.Data.SqlClient as this program uses it directly (the data process, the
// database configuration, the shift pattern save, ShiftMasterBL): SqlConnection, SqlCommand
// (text or stored procedure, Parameters.AddWithValue), SqlDataAdapter (Fill, Update),
// SqlCommandBuilder, SqlTransaction (passed as null) and SqlConnectionStringBuilder.
// Compiled into the site so these names win over the framework's; they hand on to MySqlConnector and
// the MariaDB database of the connection string. Each connection runs in MariaDB's MSSQL sql_mode
// (added to the server's) so the SQL written for SQL Server, [brackets] included, stays as it is.
// The card update of the employee pages reaches a terminal's own database: see SqlConnection.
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
            // A terminal's own database, in the OLE DB form that the terminal data type page stores ("Provider=SQLOLEDB.1;Data Source=...;
            // Initial Catalog=..."), is a host this machine lacks: it is kept in this machine's database, the site's own.
            Terminal = new DbConnectionStringBuilder { ConnectionString = connectionString }.ContainsKey("Provider");
            Inner.ConnectionString = Terminal ? Configuration.ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString : connectionString;
        }

        internal readonly bool Terminal;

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
            this.connection = connection;
        }

        readonly SqlConnection connection;

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction) : this(cmdText, connection) { }

        public CommandType CommandType
        {
            get { return Inner.CommandType; }
            set { Inner.CommandType = value; }
        }

        public MySqlParameterCollection Parameters { get { return Inner.Parameters; } }

        public int ExecuteNonQuery()
        {
            try { return Inner.ExecuteNonQuery(); }
            catch (MySqlException e) when (e.ErrorCode == MySqlErrorCode.NoSuchTable && connection != null && connection.Terminal)
            {
                // The terminal's card table (e.g. "insert into USERINFO(CardNo) ...") is made here on its first card.
                Text.RegularExpressions.Match insert = Text.RegularExpressions.Regex.Match(Inner.CommandText, @"^\s*insert\s+into\s+([\w.]+)\s*\(([^)]*)\)", Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (!insert.Success) throw;
                using (var create = new MySqlCommand("create table if not exists " + insert.Groups[1].Value + "(" +
                    string.Join(", ", Array.ConvertAll(insert.Groups[2].Value.Split(','), c => c.Trim() + " varchar(100) null")) + ")", Inner.Connection))
                    create.ExecuteNonQuery();
                return Inner.ExecuteNonQuery();
            }
        }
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
