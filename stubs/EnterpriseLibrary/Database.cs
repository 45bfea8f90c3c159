// Stand-in for Enterprise Library's data block as this program's callers use it: pages and the
// AutoCompleteExtender service keep DatabaseFactory.CreateDatabase("DBConnection") in a field (the
// .Sql namespace is imported too). The database is the MariaDB one named by that connection string;
// its connections are MySqlConnector's.
using System;
using System.Configuration;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public abstract class Database
    {
        readonly string connectionString;

        protected Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public MySqlConnection CreateConnection()
        {
            return new MySqlConnection(connectionString);
        }
    }

    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[name];
            if (cs == null) throw new InvalidOperationException("The connection string '" + name + "' is not in the configuration.");
            return new Sql.SqlDatabase(cs.ConnectionString);
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString) : base(connectionString)
        {
        }
    }
}
