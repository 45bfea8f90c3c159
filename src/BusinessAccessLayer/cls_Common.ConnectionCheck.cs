using System;
using MySqlConnector;

/// <summary>The database configuration page's checks of a connection string that it is given.</summary>
public partial class cls_Common
{
    /// <summary>"1" when the connection opens on a database that holds this program's tables, else "0".</summary>
    public string CheckDatabaseExists(string connectionString)
    {
        try
        {
            using (var con = new MySqlConnection(connectionString))
            using (var cmd = new MySqlCommand("select count(*) from information_schema.tables where table_schema=database() and table_name='TA_Tbl_Login'", con))
            {
                con.Open();
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0 ? "1" : "0";
            }
        }
        catch (Exception)
        {
            return "0";
        }
    }

    /// <summary>The number of logins of the administrators' group (1) with this name and password in that database.</summary>
    public int CheckSuperAdminUser(string connectionString, string userName, string password)
    {
        using (var con = new MySqlConnection(connectionString))
        using (var cmd = new MySqlCommand("select count(*) from TA_Tbl_Login where Login_Name=@N and Password=@P and UserGroup_Id=1", con))
        {
            cmd.Parameters.AddWithValue("@N", userName ?? "");
            cmd.Parameters.AddWithValue("@P", Index.PasswordHash(password ?? ""));
            con.Open();
            return Convert.ToInt32(cmd.ExecuteScalar());
        }
    }
}
