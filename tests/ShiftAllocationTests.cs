/*
 * Tests shift allocation end to end through the running site with SiteClient, then calls
 * ShiftAllocationEvendata directly for the business rules. Each test instance first clears rows
 * tagged "G28t", ensures the g28admin login, and creates a company level, one employee with a
 * random tagged code, a day shift and a night shift. Dispose clears the same rows, the login's
 * picker rows and the login. Pages are driven by a GET followed by PostBack, using form names
 * found in the returned HTML, and results are read back from the per-day columns of the permanent
 * allocation table through Day and Days. Browser tests must run Choose before saving or deleting,
 * so that the picker puts the employee into the login's choice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Shift allocation (add, view, delete, the employee picker and its answer) through the running site, then the rules of its business methods.</summary>
public class ShiftAllocationTests : IDisposable
{
    // What the tests type in starts with the tag; each test first clears what earlier runs left. The pages take dates from today on: B is ten days ahead
    // (in the active year or the next); the business rules run on December 2030 (1 December a Sunday).
    const string Tag = "G28t";
    /// <summary>
    /// Ids of the rows this instance creates. xUnit builds a new instance for every Fact, so each
    /// test gets fresh rows.
    /// </summary>
    readonly int company, employee, shift, night, login;
    /// <summary>
    /// The tag plus six hex characters of a new Guid, so the code is unique per test and still
    /// matches the "G28t%" pattern that Clear deletes by.
    /// </summary>
    readonly string code;

    public ShiftAllocationTests()
    {
        // Clearing first removes rows left by a run that stopped before Dispose, so counts and
        // lookups see only this test's data.
        Clear();
        // insert ignore keeps an existing login row. The stored hash is of "admin", the plain
        // password that LoggedIn sends.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g28admin', @Pw, 1, 1)", ("@Pw", Index.PasswordHash("admin")));
        // This is the login's Employee_Auto_Id, not a login id. The picker's TempShiftAllocation
        // rows are keyed by it.
        login = Convert.ToInt32(Db.Scalar("select Employee_Auto_Id from TA_Tbl_Login where Login_Name='g28admin'"));
        // Db.Scalar runs the insert and select last_insert_id() as one batch and returns the new
        // level id. Parent 0 makes this a top-level unit.
        company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('G28t Co', 1, 0); select last_insert_id()"));
        code = Tag + Guid.NewGuid().ToString("N").Substring(0, 6);
        // The employee is active and not deleted, and sits under the new company so the picker
        // lists it.
        employee = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, Is_Deleted) values(@C, 'G28t Emp', @L, 1, 0); select last_insert_id()",
            ("@C", code), ("@L", company)));
        shift = Shift("D", "09:00", "17:00");
        // This shift crosses midnight (22:00 to 08:00), which the overlap test relies on.
        night = Shift("N", "22:00", "08:00");
    }

    /// <summary>Removes what the tests typed in (and their choice of employees).</summary>
    static void Clear() => Db.Scalar(
            "delete a from TA_Tbl_PermanentShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId where e.Employee_Code_Id like 'G28t%'; " +
            "delete a from TA_Tbl_TemporaryShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId where e.Employee_Code_Id like 'G28t%'; " +
            "delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Code_Id like 'G28t%'; " +
            "delete from TA_Tbl_TempShiftAllocation where EmployeeId like 'G28t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G28t%'; " +
            "delete from TA_Tbl_Shift where Shift_Name like 'G28t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G28t%'");

    public void Dispose()
    {
        Clear();
        // Clear's patterns match employee codes, not the login, so the picker rows are removed
        // here by LoginEmployeeId before the login itself.
        Db.Scalar("delete from TA_Tbl_TempShiftAllocation where LoginEmployeeId=@L; delete from TA_Tbl_Login where Login_Name='g28admin'", ("@L", login));
    }

    /// <summary>
    /// Inserts with an empty short name, then sets it to "G28", the kind and the new id. For
    /// example, kind "D" with id 40 gives "G28D40", so every short name is unique. last_insert_id
    /// still returns the insert's id after the update.
    /// </summary>
    int Shift(string kind, string start, string end) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Level_Id) values(@N, '', @S, @E, @L); " +
            "update TA_Tbl_Shift set Shift_ShortName=concat('G28', @K, Shift_Id) where Shift_Id=last_insert_id(); select last_insert_id()",
            ("@N", "G28t " + kind), ("@K", kind), ("@S", start), ("@E", end), ("@L", company)));

    /// <summary>
    /// Reads back the generated short name, which the view and the import show and accept.
    /// </summary>
    string Short(int id) => Convert.ToString(Db.Scalar("select Shift_ShortName from TA_Tbl_Shift where Shift_Id=@Id", ("@Id", id)));

    // A Tuesday ahead (the pages refuse past dates), so the five days allocated fall before any weekly off.
    static readonly DateTime B = DateTime.Today.AddDays(1 + ((int)DayOfWeek.Tuesday - (int)DateTime.Today.AddDays(1).DayOfWeek + 7) % 7);
    /// <summary>
    /// Gives dates such as "03-Dec-2030" in invariant culture, the form the pages' date boxes take.
    /// </summary>
    static string D(DateTime d) => d.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// The column name is built from the day of the month, so day 19 reads Day19Shift. ifnull
    /// returns 0 when the employee has no row for that month, so a missing month and a cleared day
    /// both read 0.
    /// </summary>
    int Day(DateTime d) =>
        Convert.ToInt32(Db.Scalar("select ifnull((select Day" + d.Day + "Shift from TA_Tbl_PermanentShiftAllocation where EmployeeId=@E and Year=@Y and Month=@M), 0)", ("@E", employee), ("@Y", d.Year), ("@M", d.Month)));
    /// <summary>
    /// Reads the December 2030 row used by the business-rule tests.
    /// </summary>
    int Day(int day) => Day(new DateTime(2030, 12, day));
    /// <summary>
    /// Reads count consecutive days. Each day looks up its own month row, so a range may cross a
    /// month end.
    /// </summary>
    int[] Days(DateTime from, int count) => Enumerable.Range(0, count).Select(i => Day(from.AddDays(i))).ToArray();

    /// <summary>
    /// insert ignore creates the month row only when it is missing, then the update sets the one
    /// day. The table argument lets tests write the temporary table too. The tests write -1 where
    /// the import writes "Off".
    /// </summary>
    void Set(DateTime d, int shiftId, string table = "TA_Tbl_PermanentShiftAllocation") =>
        Db.Scalar("insert ignore into " + table + "(EmployeeId, Year, Month) values(@E, @Y, @M); update " + table + " set Day" + d.Day + "Shift=@S where EmployeeId=@E and Year=@Y and Month=@M",
            ("@E", employee), ("@Y", d.Year), ("@M", d.Month), ("@S", shiftId));

    /// <summary>
    /// Each test logs in with a fresh client, which the caller disposes through using.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g28admin", "admin");
        return web;
    }

    /// <summary>
    /// Finds the full form name whose last $-separated part is id, for example
    /// "ctl00$BodyContentPH$ddlShifts" for "ddlShifts". Unprefixed names also match. Returns ""
    /// when nothing matches.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>
    /// Takes id/value pairs and keys each value by its resolved form name. An odd count makes
    /// idValues[i + 1] throw.
    /// </summary>
    static Dictionary<string, string> Fields(SiteClient web, params string[] idValues)
    {
        var fields = new Dictionary<string, string>();
        for (int i = 0; i < idValues.Length; i += 2) fields[Field(web, idValues[i])] = idValues[i + 1];
        return fields;
    }

    /// <summary>
    /// Joins every alert('...') argument with "|", so an Assert.Equal on the result also checks
    /// that there was exactly one alert.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>
    /// Drops scripts and tags and collapses whitespace, so grid cells read as one spaced string
    /// such as "code G28t Emp 2030 December".
    /// </summary>
    static string Text(SiteClient web) => Regex.Replace(Regex.Replace(web.Html, "<script.*?</script>|<[^>]+>", " ", RegexOptions.Singleline), "\\s+", " ");

    /// <summary>Opens the page, then picks the company and the employee in the picker (as its frame does) and comes back to the page.</summary>
    void Choose(SiteClient web, string page)
    {
        web.Get(page);
        // Selects the company level from which the picker then lists employees.
        web.Get("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ctr=1&ses=0");
        web.Get("Transactions/PopUp/ShiftAllocation.aspx");
        // butGo searches by the employee code; the next assert checks that the code came back in
        // the grid.
        web.PostBack(null, new Dictionary<string, string> { ["txtEmpCodeID"] = code }, null, "butGo");
        Assert.Contains(code, web.Html);
        // ctl02 is the first data row of an ASP.NET grid. Ticking it and pressing btn_done1 stores
        // that employee as the login's choice.
        web.PostBack(null, new Dictionary<string, string> { ["grv_Shift$ctl02$deletethis"] = "on" }, null, "btn_done1");
        Assert.Contains("window.top.location.href", web.Html);
        // Reloads the page so it shows the chosen employee.
        web.Get(page);
    }

    const string AddPage = "Transactions/TA_UI_Transaction_ShiftAllocationAdd.aspx";

    void Allocate(SiteClient web, int shiftId, string from, string to)
    {
        Choose(web, AddPage);
        Assert.Contains(code, Text(web));
        // Fields resolves the three names from the page loaded by Choose.
        var f = Fields(web, "ddlShifts", shiftId.ToString(), "txt_StartDate", from, "txt_ToDate", to);
        // The Kind radio group is posted with the rbtnShifts option.
        f[Field(web, "Kind")] = "rbtnShifts";
        // Dropping the weekly-off list posts no off days, so every day of the range gets the
        // shift.
        f.Remove(Field(web, "lstWeeklyOffDays"));
        web.PostBack(null, f, null, Field(web, "btn_Save"));
    }

    [Fact]
    public void AShiftAllocatedToAnEmployeeForAPeriodShowsInTheView()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transaction_ShiftAllocation.aspx");
            // The list page links to the add page.
            Assert.Contains("TA_UI_Transaction_ShiftAllocationAdd.aspx", web.Html);
            Allocate(web, shift, D(B), D(B.AddDays(4)));
            Assert.Equal("Shift allocated successfully", Alerts(web));
            // Reads the day before B through the day after B+4. The zeros at both ends show that
            // only the five chosen days got the shift.
            Assert.Equal(new[] { 0, shift, shift, shift, shift, shift, 0 }, Days(B.AddDays(-1), 7));
            // A successful save empties the login's picker choice.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_TempShiftAllocation where LoginEmployeeId=@L", ("@L", login))));

            web.Get("Transactions/ShiftAllocationView_Popup.aspx?Shift=Permanent");
            // The view popup needs the company level chosen, just as the picker does.
            web.Get("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ctr=1&ses=0");
            web.PostBack("Transactions/ShiftAllocationView_Popup.aspx?Shift=Permanent", new Dictionary<string, string> { ["txtEmployeeId"] = code, ["txtFromDate"] = D(B), ["txtToDate"] = D(B.AddDays(4)) }, null, "btn_View");
            // The header row holds the code, the name, the year and the month's full name.
            Assert.Contains(code + " G28t Emp " + B.Year + " " + B.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture), Text(web));
            // The short name appears once per allocated day, five times in all.
            Assert.Equal(5, Regex.Matches(Text(web), Short(shift)).Count);
            // Narrowing the view to B alone leaves one grid row, so Edit$0 and Update$0 address
            // it.
            web.PostBack(null, new Dictionary<string, string> { ["txtFromDate"] = D(B), ["txtToDate"] = D(B) }, null, "btn_View");
            web.PostBack(null, null, "grv_Shift", eventArgument: "Edit$0");
            web.PostBack(null, Fields(web, "ddlDay" + B.Day + "Shift", night.ToString()), "grv_Shift", eventArgument: "Update$0");
            // Only B changed to the night shift; B+1 keeps the day shift.
            Assert.Equal(new[] { night, shift }, Days(B, 2));
        }
    }

    [Fact]
    public void DeletingAPeriodClearsTheEmployeesShiftsOfThoseDaysOnly()
    {
        // B to B+3 are set directly, without the page.
        for (int i = 0; i < 4; i++) Set(B.AddDays(i), shift);
        using (var web = LoggedIn())
        {
            Choose(web, "Transactions/TA_UI_Transaction_ShiftAllocationDelete.aspx");
            Assert.Contains(code, Text(web));
            web.PostBack(null, Fields(web, "txt_StartDate", D(B.AddDays(1)), "txt_ToDate", D(B.AddDays(2))), null, Field(web, "btn_Delete"));
            Assert.Contains("Shift allocation has been deleted successfully", Alerts(web));
            // Deleting B+1 to B+2 leaves the days on either side untouched.
            Assert.Equal(new[] { shift, 0, 0, shift }, Days(B, 4));
        }
    }

    [Fact]
    public void ASaveWithoutEmployeesOrWithTheDatesReversedIsRefused()
    {
        using (var web = LoggedIn())
        {
            // Choose is skipped here, so no employee is in the login's choice.
            web.Get(AddPage);
            var f = Fields(web, "txt_StartDate", D(B), "txt_ToDate", D(B.AddDays(4)));
            f[Field(web, "Kind")] = "rbtnShifts";
            web.PostBack(null, f, null, Field(web, "btn_Save"));
            // This refusal appears in the page text, not as an alert.
            Assert.Contains("Click the Add button to select employees for the shift allocation", Text(web));
            Allocate(web, shift, D(B.AddDays(4)), D(B));
            Assert.Equal("Schedule from date should be earlier than the schedule to date", Alerts(web));
            // The reversed range wrote nothing, shown here by the middle day.
            Assert.Equal(0, Day(B.AddDays(2)));
        }
    }

    [Fact]
    public void AnEmployeeWhoseShiftOfTheDayBeforeRunsIntoTheNewOneIsLeftOut()
    {
        // The night shift on the day before runs to 08:00 on B, past the early shift's 06:00
        // start.
        Set(B.AddDays(-1), night);
        var early = Shift("E", "06:00", "14:00");
        using (var web = LoggedIn())
        {
            Allocate(web, early, D(B), D(B.AddDays(1)));
            // StartsWith is used because the message goes on to list every code left out.
            Assert.StartsWith("Shift not allocated: the shifts overlap for the employees " + code, Alerts(web));
            Assert.Equal(0, Day(B));
        }
    }

    [Fact]
    public void TheAnswerPageAddsAndRemovesAnEmployeeOfTheChoiceOnce()
    {
        using (var web = LoggedIn())
        {
            // Counts this employee's rows in the login's choice.
            string count() => Convert.ToString(Db.Scalar("select count(*) from TA_Tbl_TempShiftAllocation where LoginEmployeeId=@L and EmpID=@E", ("@L", login), ("@E", employee)));
            web.Get("System Settings/AjaxShiftAllocation.aspx?EmpId=" + employee + "&Mode=Insert");
            web.Get("System Settings/AjaxShiftAllocation.aspx?EmpId=" + employee + "&Mode=Insert");
            // Inserting twice leaves one row, so the answer page does not add duplicates.
            Assert.Equal("1", count());
            web.Get("System Settings/AjaxShiftAllocation.aspx?EmpId=" + employee + "&Mode=Delete");
            Assert.Equal("0", count());
        }
    }

    [Fact]
    public void TheNeighbouringDaysShiftComesFromTheTemporaryAllocationBeforeThePermanentOne()
    {
        // The 19th has the day shift in the permanent table and the night shift in the temporary
        // one. The 27th has -1 in the permanent table only.
        Set(new DateTime(2030, 12, 19), shift); Set(new DateTime(2030, 12, 27), -1); Set(new DateTime(2030, 12, 19), night, "TA_Tbl_TemporaryShiftAllocation");
        DataRow r = new ShiftAllocationEvendata().SelectPermanentTemporaryShiftDates(new DateTime(2030, 12, 19), new DateTime(2030, 12, 27), employee.ToString()).Tables[0].Rows[0];
        // P_ columns come from the permanent row and T_ columns from the temporary row.
        Assert.Equal(shift, Convert.ToInt32(r["P_FromShiftId"]));
        Assert.Equal(-1, Convert.ToInt32(r["P_ToShiftId"]));
        Assert.Equal(night, Convert.ToInt32(r["T_FromShiftId"]));
        // The temporary row exists but has no value for the 27th, so the column is null.
        Assert.Equal(DBNull.Value, r["T_ToShiftId"]);
    }

    [Fact]
    public void TheDeleteClearsOnlyAListOfDayColumnsAndStopsAtLeave()
    {
        var bl = new ShiftAllocationEvendata();
        Set(new DateTime(2030, 12, 5), shift); Set(new DateTime(2030, 12, 6), shift);
        // Puts the employee into the login's choice, which Update_ShiftAllocation applies the
        // column list to.
        bl.InsertEmpDetails(employee, code, "G28t Emp", login);
        // A list that also assigns Year leaves Day5 unchanged, so nothing of it is applied.
        bl.Update_ShiftAllocation("Day5Shift=0,Year=2000", 2030, 12, login.ToString());
        Assert.Equal(shift, Day(5));
        bl.Update_ShiftAllocation("Day5Shift=0", 2030, 12, login.ToString());
        // The plain list clears the 5th only, and the 6th keeps its shift.
        Assert.Equal(new[] { 0, shift }, new[] { Day(5), Day(6) });
        // Mode "SD" with dates in M/d/yyyy form returns an empty string when no leave falls in the
        // range.
        Assert.Equal("", bl.CheckLeaveAndPermissionWhileDeleteEmpShift(login.ToString(), "12/01/2030", "12/10/2030", "SD").Tables[0].Rows[0][0]);
        // A leave from the 8th to the 12th overlaps the 1st to 10th range checked next.
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date) values(@E, 1, '2030-12-08', '2030-12-12')", ("@E", employee));
        Assert.Equal("Alert_LeaveExistsCannotDeleteShift", bl.CheckLeaveAndPermissionWhileDeleteEmpShift(login.ToString(), "12/01/2030", "12/10/2030", "SD").Tables[0].Rows[0][0]);
        // Removes the login's choice rows written by InsertEmpDetails.
        bl.DeleteEmpShiftDetails(login);
    }

    [Fact]
    public void TheImportTakesShortNamesOffAndWeekdaysOffAndRefusesUnknownShifts()
    {
        var t = new DataTable("Tbl_ShiftAlloc");
        // The DataSet and table names become the XML element names the import reads. It also takes
        // Year, Mon and Day1 to Day31.
        foreach (var c in new[] { "Employee_Code_Id", "Employee_Name", "Company_Name", "Year", "Mon" }.Concat(Enumerable.Range(1, 31).Select(i => "Day" + i))) t.Columns.Add(c);
        DataRow row = t.NewRow();
        // Day2 holds a short name, Day3 holds "Off" and Day4 is empty. Days left unset are not
        // written to the XML.
        row["Employee_Code_Id"] = code; row["Year"] = "2030"; row["Mon"] = "12"; row["Day2"] = Short(shift); row["Day3"] = "Off"; row["Day4"] = "";
        t.Rows.Add(row);
        var ds = new DataSet("Dst_ShiftAlloc"); ds.Tables.Add(t);
        var w = new System.IO.StringWriter(); ds.WriteXml(w);
        var bl = new ShiftAllocationEvendata();
        // Sunday is 1 in the weekday list: 1 December 2030.
        Assert.StartsWith("Msg:", Convert.ToString(bl.EmployeeShiftAllcationImport(w.ToString(), "1", false).Tables[0].Rows[0]["Message"]));
        // The 1st is a Sunday in the weekday list, so it gets -1, as does "Off" on the 3rd. The
        // empty 4th stays 0.
        Assert.Equal(new[] { -1, shift, -1, 0 }, new[] { Day(1), Day(2), Day(3), Day(4) });

        row["Day2"] = Short(night); row["Day4"] = Short(night);
        w = new System.IO.StringWriter(); ds.WriteXml(w);
        // With the last argument true, the 2nd keeps its earlier shift and only the empty 4th
        // takes the night shift.
        bl.EmployeeShiftAllcationImport(w.ToString(), "", true);
        Assert.Equal(new[] { shift, night }, new[] { Day(2), Day(4) });

        row["Day5"] = "G28tNoSuchShift";
        w = new System.IO.StringWriter(); ds.WriteXml(w);
        DataTable refused = bl.EmployeeShiftAllcationImport(w.ToString(), "", false).Tables[0];
        // An unknown short name refuses the row: the returned table lists the employee's code, and
        // the 5th is not written.
        Assert.Equal(code, refused.Rows[0]["Employee_Id"]);
        Assert.Equal(0, Day(5));
    }
}
