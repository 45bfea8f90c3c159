/*
 * Drives the punch type, attendance code, transport route and route mapping pages through a
 * logged-in SiteClient. Each test seeds its own rows directly in the database. It then walks from
 * the list page's add button to the add page, saves once, saves a repeat and checks the refusal
 * alert, and finally checks the list page and the table. Every seeded name starts with the class
 * tag, so the constructor and Dispose can delete by prefix.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The punch type, attendance code, route and route mapping add pages, through the running site.</summary>
public class PunchTypeAndRouteTests : IDisposable
{
    /// <summary>
    /// Prefix on every generated name; the LIKE 'H03r%' patterns in Dispose only find rows whose
    /// names start with it.
    /// </summary>
    const string Tag = "H03r";

    public PunchTypeAndRouteTests()
    {
        // Clearing before seeding removes rows left by a run that never reached Dispose; "insert
        // ignore" keeps the login insert from failing if that row is already present.
        Dispose();
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('h03route', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
    }

    /// <summary>
    /// Order matters: employees' Bus_Id is nulled before they are deleted, and punch types are
    /// deleted through their terminal join before the terminals themselves, so the join can still
    /// find them.
    /// </summary>
    public void Dispose() => Db.Scalar("update TA_Tbl_Employee set Bus_Id=null where Employee_Code_Id like 'H03r%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'H03r%'; " +
        "delete p from TA_Tbl_PunchTypes p join TA_Tbl_Terminal t on t.Terminal_Id=p.Terminal_Id where t.Terminal_ReaderID like 'H03r%'; delete from TA_Tbl_Terminal where Terminal_ReaderID like 'H03r%'; " +
        "delete from TA_Tbl_AttandanceCode where AttandanceCode like 'H03r%'; delete from TA_Tbl_TransportRoute where Route_Name like 'H03r%'; " +
        "delete from TA_Tbl_TransportVehicle where VehicleNo like 'H03r%'; delete from TA_Tbl_OrgLevel where Level_Name like 'H03r%'; delete from TA_Tbl_Login where Login_Name='h03route'");

    /// <summary>
    /// The tag plus the first 8 hex digits of a new GUID, e.g. "H03r3f9a1c2b", 12 characters and
    /// different on each call.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Appends last_insert_id() to the same batch so the returned scalar is the new row's auto id,
    /// read in the same command as the insert.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// A top-level org level (parent 0, type 1), used as the company for attendance codes and
    /// routes.
    /// </summary>
    static int Company() => Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", NewName()));

    static int Vehicle() => Insert("insert into TA_Tbl_TransportVehicle(VehicleNo) values(@N)", ("@N", NewName()));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("h03route", "admin");
        return web;
    }

    /// <summary>
    /// Finds the postback call whose target name ends in the given id, accepting raw, &amp;#39; or
    /// &amp;quot; quotes and an optional container prefix ending in $; yields an empty string when
    /// nothing matches.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack|WebForm_DoPostback)\\((?:'|&#39;|&quot;)((?:[^'&]*\\$)?" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    static System.Collections.Generic.Dictionary<string, string> Fields(SiteClient web, params string[] idValue)
    {
        var fields = new System.Collections.Generic.Dictionary<string, string>();
        // Takes id/value pairs: each even-index id is turned into its form field name through
        // Field, and the item after it becomes the value; an odd-length array throws on the last
        // index.
        for (int i = 0; i < idValue.Length; i += 2) fields[Field(web, idValue[i])] = idValue[i + 1];
        return fields;
    }

    /// <summary>
    /// Returns the first table row containing the text; the (?!&lt;tr) guard keeps a match from
    /// running into a following row, and First throws when no row matches, failing the test.
    /// </summary>
    static string Row(SiteClient web, string text) =>
        Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(text)).Value;

    [Fact]
    public void ATypedPunchTypeShowsInTheListAndARepeatedValueIsRefused()
    {
        string reader = NewName();
        int terminal = Insert("insert into TA_Tbl_Terminal(Terminal_ReaderID) values(@N)", ("@N", reader));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_PunchTypes_List.aspx");
            web.PostBack(eventTarget: Target(web, "btn_add"));
            Assert.EndsWith("TA_UI_Master_PunchTypes_Add.aspx", web.Url.AbsolutePath);
            var typed = Fields(web, "ddl_TerminalId", terminal.ToString(), "ddl_PunchTypes", "Break In", "txt_Value", "H3");
            web.PostBack(fields: typed, eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('Saved successfully.');location.replace('TA_UI_Master_PunchTypes_List.aspx')", web.Html);
            web.Get("Masters/TA_UI_Master_PunchTypes_Add.aspx");
            // Same terminal and value "H3" with a different type, so only the value repeats.
            web.PostBack(fields: Fields(web, "ddl_TerminalId", terminal.ToString(), "ddl_PunchTypes", "Break Out", "txt_Value", "H3"), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('This terminal already has a punch type with this value.')", web.Html);
            web.Get("Masters/TA_UI_Master_PunchTypes_List.aspx");
            Assert.Contains("Break In", Row(web, reader));
            // Exactly one row for the terminal shows the refused repeat wrote nothing.
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_PunchTypes where Terminal_Id=@T", ("@T", terminal))));
        }
    }

    [Fact]
    public void ATypedAttendanceCodeShowsInTheListAndARepeatIsRefused()
    {
        int company = Company();
        string code = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_AttandanceCode.aspx");
            web.PostBack(eventTarget: Target(web, "btn_add"));
            Assert.EndsWith("TA_UI_Master_AttandanceCodeAdd.aspx", web.Url.AbsolutePath);
            web.PostBack(fields: Fields(web, "ddlCompany", company.ToString(), "ddlAttandance", "Leave", "txt_AttandanceCode", code), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('Saved successfully.');location.replace('TA_UI_Master_AttandanceCode.aspx')", web.Html);
            web.Get("Masters/TA_UI_Master_AttandanceCodeAdd.aspx");
            // Same code and company with a different attendance type, so the refusal must come
            // from the code alone.
            web.PostBack(fields: Fields(web, "ddlCompany", company.ToString(), "ddlAttandance", "Absent", "txt_AttandanceCode", code), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('The attendance code already exists for this company.')", web.Html);
            web.Get("Masters/TA_UI_Master_AttandanceCode.aspx");
            Assert.Contains("Leave", Row(web, code));
        }
    }

    [Fact]
    public void ATypedRouteShowsInTheListAndARepeatedNameIsRefused()
    {
        int company = Company(), vehicle = Vehicle();
        string name = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterTransportationRouteList.aspx");
            web.PostBack(eventTarget: Target(web, "btn_add"));
            Assert.EndsWith("TA_UI_MasterTransportationRouteAdd.aspx", web.Url.AbsolutePath);
            // The company is not among the posted fields; it is chosen by requesting the org page
            // for its level before the save, and the final assertion expects the route to carry
            // that level.
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            web.PostBack(fields: Fields(web, "ddl_VehicleNo", vehicle.ToString(), "txt_RouteName", name, "txtRouteDesc", "H03r way"), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Saved successfully.')", web.Html);
            web.Get("Masters/TA_UI_MasterTransportationRouteAdd.aspx");
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            // The second save omits the description, repeating only the name.
            web.PostBack(fields: Fields(web, "ddl_VehicleNo", vehicle.ToString(), "txt_RouteName", name), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('The route name already exists.')", web.Html);
            web.Get("Masters/TA_UI_MasterTransportationRouteList.aspx");
            Assert.Contains(name, web.Html);
            // Checks the route was stored under the company chosen through the org page.
            Assert.Equal(company, Convert.ToInt32(Db.Scalar("select Level_ID from TA_Tbl_TransportRoute where Route_Name=@N", ("@N", name))));
        }
    }

    [Fact]
    public void MappedEmployeesShowOnTheirRouteInTheMappingListAndNoneTickedIsRefused()
    {
        string route = NewName(), code = NewName();
        int routeId = Insert("insert into TA_Tbl_TransportRoute(Route_Name, VehicleID, Level_ID) values(@N, @V, @L)", ("@N", route), ("@V", Vehicle()), ("@L", Company()));
        int employee = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active) values(@C, 'H03r Rider', 1)", ("@C", code));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterTransportationMappingList.aspx");
            // Here the add button is sent as a submit button by its field name rather than as a
            // postback target.
            web.PostBack(submitButton: Field(web, "btn_add"));
            Assert.EndsWith("TA_UI_MasterTransportationMappingAdd.aspx", web.Url.AbsolutePath);
            web.PostBack(fields: Fields(web, "ddl_Route", routeId.ToString()), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Select an employee.')", web.Html);
            // Checkbox names end in $ and an index; the box for this employee is found by its
            // value equalling the employee id, read from the page returned by the refused save.
            string box = Regex.Match(web.Html, "name=\"([^\"]*chk_Employees\\$\\d+)\" value=\"" + employee + "\"").Groups[1].Value;
            var fields = Fields(web, "ddl_Route", routeId.ToString());
            fields[box] = employee.ToString();
            web.PostBack(fields: fields, eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Saved successfully.')", web.Html);
            web.Get("Masters/TA_UI_MasterTransportationMappingList.aspx");
            Assert.Contains(route, Row(web, code));
            // Bus_Id holds the route id the employee was mapped to.
            Assert.Equal(routeId, Convert.ToInt32(Db.Scalar("select Bus_Id from TA_Tbl_Employee where Employee_Auto_Id=@E", ("@E", employee))));
        }
    }
}
