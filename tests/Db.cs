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

    static readonly object groupLock = new object();

    /// <summary>A user group other than the seed's SuperAdmin (group 1), named Administrator, with group 1's flags and every right of it:
    /// for the tests of the paths that the pages keep from SuperAdmin (deleted rows hidden, bulk actions, past-date checks).</summary>
    public static int AdministratorGroup()
    {
        lock (groupLock)
        {
            object id = Scalar("select UserGroup_Id from TA_Tbl_UserGroup where GroupName='Administrator'");
            if (id != null) return System.Convert.ToInt32(id);
            int group = System.Convert.ToInt32(Scalar("insert into TA_Tbl_UserGroup(GroupName, HasSpecialRights, IndividualUsers, Reports_BasedOn, Allow_LeaveApproval_PastEntry) " +
                "select 'Administrator', HasSpecialRights, IndividualUsers, Reports_BasedOn, Allow_LeaveApproval_PastEntry from TA_Tbl_UserGroup where UserGroup_Id=1; select last_insert_id()"));
            Scalar("insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) select @G, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv from TA_Tbl_UserRights where UserGroup_Id=1; " +
                "insert into TA_Tbl_DashboardRights(UserGroup_Id, DataId, ViewPrev, Dash_Display, Grid_Display, Chart_Display) select @G, DataId, ViewPrev, Dash_Display, Grid_Display, Chart_Display from TA_Tbl_DashboardRights where UserGroup_Id=1", ("@G", group));
            return group;
        }
    }

    /// <summary>Moves the login into a new group of that name with every page right of group 1 and no special rights: for the ordinary
    /// path of the pages that SuperAdmin and special rights skip.</summary>
    public static void OrdinaryGroup(string name, string login)
    {
        int group = System.Convert.ToInt32(Scalar("insert into TA_Tbl_UserGroup(GroupName) values(@N); select last_insert_id()", ("@N", name)));
        Scalar("insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) select @G, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv from TA_Tbl_UserRights where UserGroup_Id=1; " +
            "update TA_Tbl_Login set UserGroup_Id=@G where Login_Name=@L", ("@G", group), ("@L", login));
    }
}
