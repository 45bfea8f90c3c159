using System.Configuration;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    /// <summary>A connection through SQL Server's client names (the stand-in), opened from the DBConnection connection string on first use.</summary>
    public class DataConnector
    {
        SqlConnection connection;

        public SqlConnection Connection
        {
            get
            {
                if (connection == null)
                {
                    connection = new SqlConnection(ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString);
                    connection.Open();
                }
                return connection;
            }
        }
    }
}
