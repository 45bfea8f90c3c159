using MySqlConnector;

/// <summary>The test database that test.sh loads fresh (db/schema.sql, db/seed.sql).</summary>
public static class Db
{
    public const string ConnectionString = "Server=127.0.0.1;Database=timeattendance;Uid=ta;Pwd=ta";

    public static MySqlConnection Open()
    {
        var connection = new MySqlConnection(ConnectionString);
        connection.Open();
        return connection;
    }

    public static object Scalar(string sql, params (string name, object value)[] parameters)
    {
        using (var connection = Open())
        using (var command = new MySqlCommand(sql, connection))
        {
            foreach (var p in parameters) command.Parameters.AddWithValue(p.name, p.value);
            return command.ExecuteScalar();
        }
    }
}
