/*
 * Tests the transport vehicle and route masters in two ways. Some tests drive the site's pages
 * through SiteClient: they post back to named controls and read the alert scripts and lists in the
 * returned HTML. Others call cls_Master_Transportation directly against the same database. Every
 * row a test seeds carries the "G14t" prefix, so Clean can sweep it by pattern. Clean runs both
 * when an instance is built and when it is disposed, so rows left by an aborted run cannot disturb
 * the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Transport vehicles and routes, through the running site, then their business rules.</summary>
public class TransportationTests : IDisposable
{
    /// <summary>
    /// Every cleanup pattern is 'G14t%', so any vehicle, route, company or employee made here must
    /// start with this prefix or it will outlive the test.
    /// </summary>
    const string Tag = "G14t";

    public TransportationTests()
    {
        // xUnit builds a new instance for each test, so this sweep runs before every test as well
        // as after it.
        Clean();
    }

    public void Dispose()
    {
        Clean();
        // The login is removed only here; LoggedIn re-creates it with insert ignore whenever it is
        // missing.
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g14t'");
    }

    static void Clean()
    {
        // Employees riding a tagged route, tagged or not, are detached first so that no employee
        // row still points at a route deleted in the next statements; routes then go before the
        // vehicles and org levels they name.
        Db.Scalar("update TA_Tbl_Employee e join TA_Tbl_TransportRoute r on r.Id=e.Bus_Id set e.Bus_Id=null where r.Route_Name like 'G14t%'; " +
            "delete from TA_Tbl_Employee where Employee_Code_Id like 'G14t%'; delete from TA_Tbl_TransportRoute where Route_Name like 'G14t%'; " +
            "delete from TA_Tbl_TransportVehicle where VehicleNo like 'G14t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G14t%'");
    }

    /// <summary>
    /// Gives the tag plus the first 8 hex digits of a fresh GUID, for example "G14t3f2a9c1b", so
    /// names differ between tests and between runs.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// The appended select is sent in the same Db.Scalar call as the insert, so last_insert_id()
    /// reports that insert's auto-increment id, which is returned as an int.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// The flag is stored as 1 or 0 in Is_Deleted, so a test can seed an already soft-deleted
    /// vehicle.
    /// </summary>
    static int Vehicle(string no, bool deleted = false) =>
        Insert("insert into TA_Tbl_TransportVehicle(VehicleNo, VehicleDescription, Is_Deleted) values(@N, 'bus', @D)", ("@N", no), ("@D", deleted ? 1 : 0));

    /// <summary>
    /// Creates a top-level unit (parent 0, type 1) with a tagged name, so Clean removes it.
    /// </summary>
    static int Company() => Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", NewName()));

    /// <summary>
    /// A level of 0 means no unit was given, and a fresh company is created just for this route;
    /// any other value is used as the route's Level_ID as it stands.
    /// </summary>
    static int Route(string name, int vehicle, int level = 0, bool deleted = false) =>
        Insert("insert into TA_Tbl_TransportRoute(Route_Name, Route_Description, VehicleID, Level_ID, Is_Deleted) values(@N, 'way', @V, @L, @D)",
            ("@N", name), ("@V", vehicle), ("@L", level == 0 ? Company() : level), ("@D", deleted ? 1 : 0));

    /// <summary>
    /// Employee code and name are both a fresh tagged name, and Bus_Id points at the route; such a
    /// row is what makes a route count as assigned to employees.
    /// </summary>
    static void Rider(int route) =>
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active, Bus_Id) values(@C, @C, 1, @R)", ("@C", NewName()), ("@R", route));

    /// <summary>
    /// Reads one row's Is_Deleted flag by key. The tests expect a null result once the row has been
    /// removed outright, and 1 or 0 while it still exists.
    /// </summary>
    static object Deleted(string table, string key, int id) => Db.Scalar("select Is_Deleted from " + table + " where " + key + "=@I", ("@I", id));

    /// <summary>Signs in as an administrator of its own (the newest login of a name wins).</summary>
    static SiteClient LoggedIn()
    {
        // insert ignore leaves an existing 'g14t' login untouched, so later tests reuse it; the
        // sign-in below uses the password "admin" against this stored value.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g14t', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1)");
        var web = new SiteClient();
        web.Login("g14t", "admin");
        return web;
    }

    /// <summary>
    /// Finds the postback target whose name ends with id, whether the page wrote it with plain
    /// quotes, &amp;#39; or &amp;quot;; group 1 is the whole control name, and the result is empty
    /// when nothing matches.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack\\((?:'|&#39;)|WebForm_DoPostback\\(&quot;|WebForm_PostBackOptions\\(&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>
    /// Cuts the HTML into table rows without letting a match run past the next &lt;tr&gt;, takes
    /// the first row containing text, and returns the quoted target in it ending with id; First
    /// throws when no row contains the text.
    /// </summary>
    static string RowTarget(SiteClient web, string text, string id) =>
        Regex.Match(Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(text)).Value,
            "(?:&#39;|')([^'&]*" + id + ")(?:&#39;|')").Groups[1].Value;

    // ---- Through the running site ----

    [Fact]
    public void AnAddedVehicleShowsInTheListAndARepeatIsRefused()
    {
        string no = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterTransportationVehicleAdd.aspx");
            // Fills in the number and description and raises the save button's postback on the add
            // page just loaded.
            web.PostBack(null, Fields(web, "txtVehicleNo", no, "txtVehicleDesc", "Added by the test"), Target(web, "btn_save"));
            Assert.Contains("alert('Vehicle saved successfully.')", web.Html);
            web.Get("Masters/TA_UI_MasterTransportationVehicleList.aspx");
            Assert.Contains(no, web.Html);
            Assert.Contains("Added by the test", web.Html);

            web.Get("Masters/TA_UI_MasterTransportationVehicleAdd.aspx");
            web.PostBack(null, Fields(web, "txtVehicleNo", no), Target(web, "btn_save"));
            Assert.Contains("alert('The vehicle number already exists.')", web.Html);
            // Exactly one row with this number proves the refused second save inserted nothing.
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_TransportVehicle where VehicleNo=@N", ("@N", no))));
        }
    }

    [Fact]
    public void AChangedVehicleShowsInTheListAndItsViewAndATakenNumberIsRefused()
    {
        string no = NewName(), changed = NewName(), taken = NewName();
        // A second vehicle's number is the one the modify page will be refused.
        int id = Vehicle(no);
        Vehicle(taken);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterTransportationVehicleModify.aspx?VehicleId=" + id);
            Assert.Contains(no, web.Html);
            web.PostBack(null, Fields(web, "txtVehicleNo", taken, "txtVehicleDesc", "x"), Target(web, "btn_save"));
            Assert.Contains("alert('The vehicle number already exists.')", web.Html);
            // Posts again from the page returned by the refused save, so that page must still
            // carry a working form.
            web.PostBack(null, Fields(web, "txtVehicleNo", changed, "txtVehicleDesc", "Changed by the test"), Target(web, "btn_save"));
            Assert.Contains("alert('Vehicle modified successfully.')", web.Html);
            web.Get("Masters/TA_UI_MasterTransportationVehicleList.aspx");
            Assert.Contains(changed, web.Html);
            // The old number vanishing from the list shows the same row was renamed rather than a
            // new one added.
            Assert.DoesNotContain(no, web.Html);
            web.Get("Masters/TA_UI_MasterTransportationVehicleView.aspx?VehicleId=" + id);
            Assert.Contains("Changed by the test", web.Html);
        }
    }

    [Fact]
    public void TheVehicleViewDeletesAFreeVehicleAndHoldsOneInUse()
    {
        int free = Vehicle(NewName()), used = Vehicle(NewName());
        Route(NewName(), used);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterTransportationVehicleView.aspx?VehicleId=" + used);
            // The view page's delete link for a vehicle used by a route must carry ASP.NET's
            // aspNetDisabled class.
            Assert.Contains("aspNetDisabled", Regex.Match(web.Html, "<a[^>]*btn_Delete[^>]*>").Value);
            web.Get("Masters/TA_UI_MasterTransportationVehicleView.aspx?VehicleId=" + free);
            web.PostBack(null, null, Target(web, "btn_Delete"));
            Assert.Contains("alert('Vehicle deleted successfully.')", web.Html);
            // Deleting from the view page is soft: the row stays, with Is_Deleted set to 1.
            Assert.Equal(1L, Convert.ToInt64(Deleted("TA_Tbl_TransportVehicle", "VehicleId", free)));
        }
    }

    [Fact]
    public void TheVehicleListDeletesARowForGoodAndRefusesOneInUse()
    {
        string freeNo = NewName(), usedNo = NewName();
        int free = Vehicle(freeNo), used = Vehicle(usedNo);
        Route(NewName(), used);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterTransportationVehicleList.aspx");
            web.PostBack(null, null, RowTarget(web, usedNo, "btnDelete"));
            Assert.Contains("alert('This vehicle is used by a route and cannot be deleted.')", web.Html);
            web.PostBack(null, null, RowTarget(web, freeNo, "btnDelete"));
            Assert.Contains("alert('Vehicle deleted successfully.')", web.Html);
            // In contrast with the view page, deleting from the list removes the row, so the flag
            // reads null.
            Assert.Null(Deleted("TA_Tbl_TransportVehicle", "VehicleId", free));
        }
    }

    [Fact]
    public void AChangedRouteShowsInTheListAndRefusalsShowTheirMessages()
    {
        string name = NewName(), changed = NewName(), taken = NewName(), vehicleNo = NewName();
        int company = Company(), vehicle = Vehicle(vehicleNo), other = Vehicle(NewName());
        // Both routes share one vehicle and one company, and the second route's name is the one
        // the rename will be refused.
        int id = Route(name, vehicle, company);
        Route(taken, vehicle, company);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterTransportationRouteList.aspx");
            Assert.Contains(name, web.Html);
            Assert.Contains(vehicleNo, web.Html);
            web.PostBack(null, null, RowTarget(web, name, "EditLinkButton"));
            // The edit postback must open the route with its current vehicle preselected in the
            // drop-down.
            Assert.Contains("selected=\"selected\" value=\"" + vehicle + "\"", web.Html);
            web.PostBack(null, Fields(web, "txt_RouteName", changed, "ddl_VehicleNo", other.ToString()), Target(web, "btn_Modify"));
            Assert.Contains("alert('Select all organization levels')", web.Html);
            // Choosing the company through getOrg (ctr=1) is what lets the next save pass the
            // level check that refused the first one.
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            web.PostBack(null, Fields(web, "txt_RouteName", taken, "ddl_VehicleNo", other.ToString()), Target(web, "btn_Modify"));
            Assert.Contains("alert('The route name already exists.')", web.Html);
            // The company is chosen again before the final save, just as before the previous one.
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            web.PostBack(null, Fields(web, "txt_RouteName", changed, "txtRouteDesc", "Changed by the test", "ddl_VehicleNo", other.ToString()), Target(web, "btn_Modify"));
            Assert.Contains("alert('Route modified successfully.')", web.Html);
            web.Get("Masters/TA_UI_MasterTransportationRouteList.aspx");
            Assert.Contains(changed, web.Html);
            Assert.DoesNotContain(name, web.Html);
            // The route's row must now point at the other vehicle.
            Assert.Equal(other, Convert.ToInt32(Db.Scalar("select VehicleID from TA_Tbl_TransportRoute where Id=@I", ("@I", id))));
        }
    }

    [Fact]
    public void TheRouteViewShowsARouteDeletesAFreeOneAndRefusesOneWithRiders()
    {
        string name = NewName(), vehicleNo = NewName();
        int vehicle = Vehicle(vehicleNo);
        int free = Route(name, vehicle), ridden = Route(NewName(), vehicle);
        Rider(ridden);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterTransportationRouteView.aspx?RouteId=" + ridden);
            // This page's delete is posted as a submit button by name, not as a link-button event
            // target.
            web.PostBack(submitButton: "btn_Delete");
            Assert.Contains("alert('This route is assigned to employees and cannot be deleted.')", web.Html);
            // The refusal must leave the ridden route live (Is_Deleted 0).
            Assert.Equal(0L, Convert.ToInt64(Deleted("TA_Tbl_TransportRoute", "Id", ridden)));
            web.Get("Masters/TA_UI_MasterTransportationRouteView.aspx?RouteId=" + free);
            Assert.Contains(name, web.Html);
            Assert.Contains(vehicleNo, web.Html);
            web.PostBack(submitButton: "btn_Delete");
            Assert.Contains("alert('Route deleted successfully.')", web.Html);
            Assert.Equal(1L, Convert.ToInt64(Deleted("TA_Tbl_TransportRoute", "Id", free)));
        }
    }

    [Fact]
    public void TheTransportPageLinksTheListsAndTheMappingListShowsARoute()
    {
        string name = NewName();
        Route(name, Vehicle(NewName()));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterTransportationMappingMain.aspx");
            Assert.Contains("TA_UI_MasterTransportationVehicleList.aspx", web.Html);
            Assert.Contains("TA_UI_MasterTransportationRouteList.aspx", web.Html);
            web.Get("Masters/TA_UI_MasterTransportationMappingList.aspx");
            Assert.Contains(name, web.Html);
        }
    }

    // ---- Business rules ----

    [Fact]
    public void VehicleNumberChecksCountOnlyOtherLiveVehiclesAndUndoTheDoubledQuote()
    {
        // These tests call the class directly against the same database as the pages.
        var transport = new cls_Master_Transportation();
        // The apostrophe tests quote handling: callers pass the name with ' doubled, and the check
        // must still match the stored single quote.
        string no = NewName() + "'s";
        int id = Vehicle(no);
        // The doubled-quote form counts the stored vehicle (1), so the check undoes the doubling
        // before comparing.
        Assert.Equal(1, transport.CheckVehicleNO_Insert(no.Replace("'", "''")));
        // Passing the vehicle's own id excludes that row, so it does not clash with itself (0).
        Assert.Equal(0, transport.CheckVehicleNO_Update(no.Replace("'", "''"), id));
        transport.Delete_Vehicles("TemporaryDelete", id.ToString(), 1);
        // After the soft delete the number counts as free (0), so only live vehicles are compared.
        Assert.Equal(0, transport.CheckVehicleNO_Insert(no));
        // The one-argument form looks up this vehicle's stored number and counts other live
        // vehicles holding it: 0 now, and 1 after the insert below takes the number.
        Assert.Equal(0, transport.CheckVehicleNO_Update(id));
        Vehicle(no);
        Assert.Equal(1, transport.CheckVehicleNO_Update(id));
    }

    [Fact]
    public void AVehicleIsHeldByEveryRouteThatUsesItEvenADeletedOne()
    {
        var transport = new cls_Master_Transportation();
        int a = Vehicle(NewName()), b = Vehicle(NewName());
        // Takes a comma-separated id list and reports 1 as soon as any of the vehicles is used by
        // a route.
        Assert.Equal(0, transport.CheckVehicleNoBYVehicleID(a + "," + b));
        Route(NewName(), b, deleted: true);
        // A route that is itself soft-deleted still holds its vehicle, and a space after the comma
        // is accepted.
        Assert.Equal(1, transport.CheckVehicleNoBYVehicleID(a + ", " + b));
        Assert.Equal(0, transport.CheckVehicleNoBYVehicleID(a.ToString()));
    }

    [Fact]
    public void DeleteModesMarkRestoreAndRemoveSeveralAtOnce()
    {
        var transport = new cls_Master_Transportation();
        int a = Vehicle(NewName()), b = Vehicle(NewName());
        // One call soft-deletes several comma-separated ids, so the flag sum is 2.
        transport.Delete_Vehicles("TemporaryDelete", a + "," + b, 1);
        Assert.Equal(2L, Convert.ToInt64(Db.Scalar("select sum(Is_Deleted) from TA_Tbl_TransportVehicle where VehicleId in (@A, @B)", ("@A", a), ("@B", b))));
        transport.Delete_Vehicles("Restore", b.ToString(), 1);
        Assert.Equal(0L, Convert.ToInt64(Deleted("TA_Tbl_TransportVehicle", "VehicleId", b)));
        transport.Delete_Vehicles("PermanentDelete", a.ToString(), 1);
        Assert.Null(Deleted("TA_Tbl_TransportVehicle", "VehicleId", a));
        // A mode name other than those used above is rejected with ArgumentException.
        Assert.Throws<ArgumentException>(() => transport.DeleteRouteDetails("Archive", b.ToString(), 1));
    }

    [Fact]
    public void OnlySuperAdminListsDeletedVehiclesAndRoutesAndTheRouteDropDownOffersLiveVehicles()
    {
        var transport = new cls_Master_Transportation();
        string no = NewName(), route = NewName();
        int vehicle = Vehicle(no, deleted: true);
        Route(route, vehicle, deleted: true);
        // Tells whether any row of the first table has column equal to value when read as a
        // string.
        Func<System.Data.DataSet, string, string, bool> has = (ds, column, value) => ds.Tables[0].Rows.Cast<System.Data.DataRow>().Any(r => Convert.ToString(r[column]) == value);
        // Both the empty role and "Administrator" hide soft-deleted rows, while "SuperAdmin" lists
        // them.
        Assert.False(has(transport.SelectTransportationVehicleDetails(""), "VehicleNo", no));
        Assert.True(has(transport.SelectTransportationVehicleDetails("SuperAdmin"), "VehicleNo", no));
        Assert.False(has(transport.SelectTransportationRouteMasterDetails("Administrator"), "Route_Name", route));
        Assert.True(has(transport.SelectTransportationRouteMasterDetails("SuperAdmin"), "Route_Name", route));
        // The detail query returns its deleted flag in a column named Isdeleted, holding the
        // string "True" rather than a number.
        Assert.Equal("True", transport.SelectTransportationVehicleDetailsById(vehicle).Tables[0].Rows[0]["Isdeleted"]);
    }

    [Fact]
    public void RouteNameChecksAndRidersFollowTheRules()
    {
        var transport = new cls_Master_Transportation();
        string name = NewName() + "'s";
        int vehicle = Vehicle(NewName());
        int id = Route(name, vehicle);
        // Own id excluded gives 0; an id of 0 excludes nothing, so the same name counts as taken
        // (1).
        Assert.Equal(0, transport.CheckRouteName_Update(name.Replace("'", "''"), id));
        Assert.Equal(1, transport.CheckRouteName_Update(name.Replace("'", "''"), 0));
        transport.DeleteRouteDetails("TemporaryDelete", id.ToString(), 1);
        // As with vehicles, the one-argument form checks the stored route's name against other
        // live routes: 0 after the soft delete, 1 once a new live route reuses the name.
        Assert.Equal(0, transport.CheckRouteName_Update(id));
        Route(name, vehicle);
        Assert.Equal(1, transport.CheckRouteName_Update(id));
        Assert.Equal(0, transport.GetRouteCountFromEmployee(id));
        Rider(id);
        Rider(id);
        // Counts employees whose Bus_Id is the route: 0 before the riders, 2 after two.
        Assert.Equal(2, transport.GetRouteCountFromEmployee(id));
    }
}
