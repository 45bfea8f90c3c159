/*
 * Each call opens its own connection, runs one command and disposes the connection before
 * returning. No connection or transaction spans two calls.
 */
using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace DataAccessLayer
{
    /// <summary>
    /// Opens a connection from the DBConnection connection string and runs SQL with parameters.
    /// Parameters are given as name/value pairs: ("@Id", 5, "@Name", "x").
    /// </summary>
    public static class DBHelper
    {
        /// <summary>What a save procedure does (ShiftMasterBL: spTMGShiftMaster's operation).</summary>
        public enum Operation { Inserted = 1, Update = 2 }

        static MySqlCommand Command(MySqlConnection con, string sql, object[] args)
        {
            var cmd = new MySqlCommand(sql, con);
            // Reads name, value pairs. A trailing name without a value is ignored, and a null
            // value is sent as DBNull.
            for (int i = 0; i + 1 < args.Length; i += 2)
                cmd.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
            return cmd;
        }

        static MySqlConnection Open()
        {
            // A missing DBConnection entry throws here, before any SQL runs.
            var con = new MySqlConnection(ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString);
            con.Open();
            return con;
        }

        public static DataSet ExecuteDataSet(string sql, params object[] args)
        {
            using (var con = Open())
            using (var da = new MySqlDataAdapter(Command(con, sql, args)))
            {
                var ds = new DataSet();
                // Fill adds one table per result set, in statement order.
                da.Fill(ds);
                return ds;
            }
        }

        public static DataTable ExecuteDataTable(string sql, params object[] args)
        {
            // Takes only the first table; SQL that yields no result set makes Tables[0] throw.
            return ExecuteDataSet(sql, args).Tables[0];
        }

        public static int ExecuteNonQuery(string sql, params object[] args)
        {
            using (var con = Open())
                return Command(con, sql, args).ExecuteNonQuery();
        }

        public static object ExecuteScalar(string sql, params object[] args)
        {
            using (var con = Open())
                return Command(con, sql, args).ExecuteScalar();
        }
    }
}
