/*
 * Tests shift exchange, shift export, nearest-shift allocation and shift re-allocation through the
 * running site, and through ShiftAllocationEvendata, ShiftExchangeEventData, ShiftEvenData and
 * GetReports directly. Each test instance clears rows tagged "G29t", ensures the g29admin login,
 * and creates a company and two employees whose codes share a random suffix and double as swipe
 * card numbers. It also creates a day shift and a late shift, and gives the first employee the day
 * shift and the second the late shift on a date in the active year. Exchanges and nearest-shift
 * saves are read back from the temporary allocation table through Temp. Punch writes processed
 * attendance rows keyed by the employee code. Dispose clears the same rows and removes the login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Shift exchange (list, add, picker, answers) and shift export through the running site, then the rules of their business methods.</summary>
public class ShiftExchangeTests : IDisposable
{
    const string Tag = "G29t";
    /// <summary>
    /// Ids of the rows each test instance creates; the two shifts are the ones the employees hold
    /// on date.
    /// </summary>
    readonly int company, emp1, emp2, day, late, login;
    readonly string code1, code2;
    readonly DateTime date;

    public ShiftExchangeTests()
    {
        Clear();
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g29admin', @Pw, 1, 1)", ("@Pw", Index.PasswordHash("admin")));
        login = Convert.ToInt32(Db.Scalar("select Employee_Auto_Id from TA_Tbl_Login where Login_Name='g29admin'"));
        company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('G29t Co', 1, 0); select last_insert_id()"));
        string g = Guid.NewGuid().ToString("N").Substring(0, 6);
        // Both codes carry the same random suffix. The letters "a" and "b" keep them distinct and
        // in that sort order.
        code1 = Tag + "a" + g; code2 = Tag + "b" + g;
        emp1 = Employee(code1, "G29t One", company);
        emp2 = Employee(code2, "G29t Two", company);
        day = Shift("Day", "09:00", "17:00");
        late = Shift("Late", "13:00", "21:00");
        // A day of the active year (the list shows that year's exchanges).
        date = Convert.ToDateTime(Db.Scalar("select From_Date from TA_Tbl_YearSettings where Is_Active=1 order by YearSettings_Id desc limit 1")).AddDays(10);
        // Permanent allocations on date: employee 1 has the day shift (09:00 to 17:00) and
        // employee 2 the late shift (13:00 to 21:00).
        Set(emp1, date, day);
        Set(emp2, date, late);
    }

    /// <summary>
    /// Exchange rows are matched through Employee1_Id. Processed rows are matched by code because
    /// Punch stores the code there. Child rows go before employees, shifts and the level.
    /// </summary>
    static void Clear() => Db.Scalar(
        "delete x from TA_Tbl_ShiftExchange x join TA_Tbl_Employee e on e.Employee_Auto_Id=x.Employee1_Id where e.Employee_Code_Id like 'G29t%'; " +
        "delete a from TA_Tbl_PermanentShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId where e.Employee_Code_Id like 'G29t%'; " +
        "delete a from TA_Tbl_TemporaryShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId where e.Employee_Code_Id like 'G29t%'; " +
        "delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Code_Id like 'G29t%'; " +
        "delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G29t%'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'G29t%'; delete from TA_Tbl_Shift where Shift_Name like 'G29t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G29t%'");

    public void Dispose()
    {
        Clear();
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g29admin'");
    }

    /// <summary>
    /// The swipe card number equals the code, so processed rows written under the code belong to
    /// the employee.
    /// </summary>
    static int Employee(string code, string name, int level) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, Is_Deleted, SwipeCardNo) values(@C, @N, @L, 1, 0, @C); select last_insert_id()", ("@C", code), ("@N", name), ("@L", level)));

    /// <summary>
    /// Short names come out as "G29", the kind and the id, for example "G29Day57". The export and
    /// nearest-shift tests look for that form.
    /// </summary>
    int Shift(string kind, string start, string end) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Level_Id) values(@N, '', @S, @E, @L); " +
            "update TA_Tbl_Shift set Shift_ShortName=concat('G29', @K, Shift_Id) where Shift_Id=last_insert_id(); select last_insert_id()",
            ("@N", "G29t " + kind), ("@K", kind), ("@S", start), ("@E", end), ("@L", company)));

    /// <summary>
    /// Writes one day for the given employee, creating the month row if it is missing. This is the
    /// permanent table unless another table is passed.
    /// </summary>
    static void Set(int employee, DateTime d, int shiftId, string table = "TA_Tbl_PermanentShiftAllocation") =>
        Db.Scalar("insert ignore into " + table + "(EmployeeId, Year, Month) values(@E, @Y, @M); update " + table + " set Day" + d.Day + "Shift=@S where EmployeeId=@E and Year=@Y and Month=@M",
            ("@E", employee), ("@Y", d.Year), ("@M", d.Month), ("@S", shiftId));

    /// <summary>
    /// Reads a day from the temporary table, or 0 when the employee has no row for that month.
    /// </summary>
    static int Temp(int employee, DateTime d) =>
        Convert.ToInt32(Db.Scalar("select ifnull((select Day" + d.Day + "Shift from TA_Tbl_TemporaryShiftAllocation where EmployeeId=@E and Year=@Y and Month=@M), 0)", ("@E", employee), ("@Y", d.Year), ("@M", d.Month)));

    static string D(DateTime d) => d.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g29admin", "admin");
        return web;
    }

    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;
    /// <summary>
    /// Finds the postback target whose last $-separated part is id, with the quotes either
    /// HTML-encoded as &amp;#39; or plain. The first successful group is returned, and First throws
    /// when neither form is present.
    /// </summary>
    static string Link(SiteClient web, string id) => Regex.Match(web.Html, "__doPostBack\\(&#39;([^&]*\\$" + Regex.Escape(id) + ")&#39;|__doPostBack\\('([^']*\\$" + Regex.Escape(id) + ")'").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value;
    /// <summary>
    /// Each alert's text is taken up to its first apostrophe; Contains checks tolerate other alerts
    /// on the page.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));
    /// <summary>
    /// The visible page text, used for grid contents.
    /// </summary>
    static string Text(SiteClient web) => Regex.Replace(Regex.Replace(web.Html, "<script.*?</script>|<[^>]+>", " ", RegexOptions.Singleline), "\\s+", " ");

    const string AddPage = "Transactions/TA_UI_Transaction_ShiftExchange.aspx";

    void Exchange(SiteClient web, int companyId, string first, string second)
    {
        web.Get(AddPage);
        // Posts the company, the exchange date and both employee codes under their resolved form
        // names.
        var f = new Dictionary<string, string> { [Field(web, "ddlCompany")] = companyId.ToString(), [Field(web, "txt_E1Date")] = D(date), [Field(web, "txt_Ecode1")] = first, [Field(web, "txt_Ecode2")] = second };
        // Fires btn_Save's postback target.
        web.PostBack(null, f, Link(web, "btn_Save"));
    }

    [Fact]
    public void AnExchangeSwapsTheTwoShiftsOfTheDayAndShowsInTheList()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transaction_ShiftExchangeList.aspx");
            // The Add link of the list page leads to the add page, as the path check confirms.
            web.PostBack(null, null, Link(web, "btn_Add"));
            Assert.EndsWith(AddPage, web.Url.AbsolutePath);
            Exchange(web, company, code1, code2);
            Assert.Contains("Shifts exchanged successfully", Alerts(web));
            // The swap is written to the temporary table: employee 1 now has the late shift and
            // employee 2 the day shift.
            Assert.Equal(late, Temp(emp1, date));
            Assert.Equal(day, Temp(emp2, date));
            web.Get("Transactions/TA_UI_Transaction_ShiftExchangeList.aspx");
            // A list row reads the date, each code with its name, and the shift each had before
            // the swap.
            Assert.Contains(D(date) + " " + code1 + " - G29t One G29t Day " + code2 + " - G29t Two G29t Late", Text(web));
        }
    }

    [Fact]
    public void AnEmployeeOfAnotherCompanyIsRefused()
    {
        // A second company that neither employee belongs to.
        var other = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('G29t Other', 1, 0); select last_insert_id()"));
        using (var web = LoggedIn())
        {
            Exchange(web, other, code1, code2);
            Assert.Contains("Employee 1 does not exist in this company", Alerts(web));
            // Nothing is written to the temporary table for the refused exchange.
            Assert.Equal(0, Temp(emp1, date));
        }
    }

    [Fact]
    public void AShiftThatRunsIntoTheNextDaysShiftIsRefused()
    {
        // Employee 2's night shift runs to 10:00. After a swap employee 1 would hold it, past the
        // next day's 09:00 start set below.
        var night = Shift("Night", "22:00", "10:00");
        Set(emp2, date, night);
        Set(emp1, date.AddDays(1), day);
        using (var web = LoggedIn())
        {
            Exchange(web, company, code1, code2);
            Assert.Contains("The shift overlaps the shift of a neighbouring day for employee 1", Alerts(web));
            // Employee 2 gets nothing either, so the refused exchange writes for neither side.
            Assert.Equal(0, Temp(emp2, date));
        }
    }

    [Fact]
    public void ALeaveOnTheDayStopsTheExchange()
    {
        // A one-day leave for employee 2 on the exchange date.
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date) values(@E, 0, @D, @D)", ("@E", emp2), ("@D", date));
        using (var web = LoggedIn())
        {
            Exchange(web, company, code1, code2);
            Assert.Contains("A leave exists for an employee on this date", Alerts(web));
            Assert.Equal(0, Temp(emp1, date));
        }
    }

    [Fact]
    public void TheListSearchWithTheDatesReversedIsRefused()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transaction_ShiftExchangeList.aspx");
            // Start and end dates reversed by one day.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtStartDate")] = D(date.AddDays(1)), [Field(web, "txtEndDate")] = D(date) }, Link(web, "btn_Search"));
            // This message is checked in the raw HTML rather than as an alert.
            Assert.Contains("From date should be less than to date", web.Html);
        }
    }

    [Fact]
    public void TheAnswerPagesGiveTheEmployeesNameAndShiftOfTheDay()
    {
        using (var web = LoggedIn())
        {
            // The name answer is the employee id, ",~," and the name. An unknown code gives the
            // fixed text on the next line.
            Assert.Equal(emp1 + ",~,G29t One", web.Get("Transactions/EmpName/ShiftExchange.aspx?EmpId=" + code1));
            Assert.Equal("Invalid EmployeeCode", web.Get("Transactions/EmpName/ShiftExchange.aspx?EmpId=" + Tag + "none"));
            // Answers the name of the shift the employee holds on the date, or "NotAllocated" for
            // a day without one, such as date+2.
            Assert.Equal("G29t Late", web.Get("Transactions/AjaxShiftExchange.aspx?EDate=" + D(date) + "&EmpId=" + code2));
            Assert.Equal("NotAllocated", web.Get("Transactions/AjaxShiftExchange.aspx?EDate=" + D(date.AddDays(2)) + "&EmpId=" + code2));
        }
    }

    [Fact]
    public void ThePickerFindsTheEmployeesOfTheChosenUnit()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/PopUp/ShiftExchange.aspx?Txt=txt_Ecode1");
            web.Get("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ctr=1&ses=0");
            // The picker is opened again after the unit is chosen, so it lists that unit's
            // employees.
            web.Get("Transactions/PopUp/ShiftExchange.aspx?Txt=txt_Ecode1");
            // Searching by code2 lists only that employee.
            web.PostBack(null, new Dictionary<string, string> { ["txtEmployeeId"] = code2 }, "butGo");
            Assert.Contains(code2 + " G29t Two", Text(web));
            Assert.DoesNotContain(code1, Text(web));
        }
    }

    [Fact]
    public void TheExportWritesTheShiftsOfTheDates()
    {
        // Employee 1's next day is set to -1 in the temporary table.
        Set(emp1, date.AddDays(1), -1, "TA_Tbl_TemporaryShiftAllocation");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transaction_ShiftExport.aspx");
            // The export covers date and date+1 for employee 1, as CSV.
            var f = new Dictionary<string, string> { [Field(web, "txtStartDate")] = D(date), [Field(web, "txtEndDate")] = D(date.AddDays(1)), [Field(web, "txtEmployeeId")] = code1, [Field(web, "ddlExport")] = "csv" };
            web.PostBack(null, f, Link(web, "btnExport"));
            // The CSV body comes back as the response text, with the header on the first line.
            var lines = web.Html.Split('\n');
            Assert.Contains("Employee Name", lines[0]);
            var row = lines.Single(l => l.Contains(code1));
            // date shows the day shift's short name, and the -1 on date+1 shows as "Off".
            Assert.Contains("G29Day" + day, row);
            Assert.Contains("Off", row);
        }
    }

    [Fact]
    public void TheDaysShiftsComeFromTheTemporaryAllocationWhereItHasOne()
    {
        var bl = new ShiftAllocationEvendata();
        Set(emp1, date, late, "TA_Tbl_TemporaryShiftAllocation");
        var perm = bl.SelectPermanentShiftAllocationForDates(date.AddDays(-1), date.AddDays(1), emp1.ToString()).Tables[0];
        // SelectPermanentShiftAllocationForDates returns one row per date with ShiftDate and
        // ShiftId, taken from the permanent table only. date therefore keeps the day shift despite
        // the temporary late one.
        Assert.Equal(new[] { day }, perm.Rows.Cast<System.Data.DataRow>().Where(r => (DateTime)r["ShiftDate"] == date).Select(r => (int)r["ShiftId"]).ToArray());
        // SelectShiftId takes the temporary shift where one exists.
        Assert.Equal(late, new ShiftExchangeEventData().SelectShiftId(code1, date.Year.ToString(), date.Month.ToString(), date.Day.ToString()));
        // 0 until InsertTempShiftAllocation creates employee 2's month row, then 1.
        Assert.Equal(0, bl.CheckTempShiftAllocation(emp2, date.Year, date.Month));
        bl.InsertTempShiftAllocation(emp2, date.Year, date.Month, login, "", "");
        Assert.Equal(1, bl.CheckTempShiftAllocation(emp2, date.Year, date.Month));
    }

    /// <summary>
    /// The date is stored as dd/MM/yyyy text. OutTime is left empty.
    /// </summary>
    static void Punch(string card, DateTime d, int shiftId, string inTime) =>
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, Shift_Id, InTime, OutTime) values(@C, @D, @S, @I, '')",
            ("@C", card), ("@D", d.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)), ("@S", shiftId), ("@I", inTime));

    /// <summary>
    /// Wraps GetReports with fixed filters for one employee and one day as an Administrator. A
    /// shift of 0 means no shift filter.
    /// </summary>
    static System.Data.DataTable Nearest(string code, DateTime d, int shift = 0) =>
        new GetReports().GetNearestShiftDetails_ShiftAllocation(D(d), code, shift, "", 0, 0, "Administrator", "", 0, 0, "Both", 0, D(d)).Tables[0];

    const string NearestPage = "Transactions/TA_UI_Transaction_NearestShiftAllocation.aspx";

    [Fact]
    public void TheNearestShiftOfALatePunchIsListedAndSavedForTheDay()
    {
        // The Odd shift starts at 13:07. A 13:06 punch is 1 minute from it, 6 from the late shift
        // and over 4 hours from the held day shift, so Odd is nearest.
        int odd = Shift("Odd", "13:07", "21:07");
        Punch(code1, date, day, "13:06");
        using (var web = LoggedIn())
        {
            web.Get(NearestPage);
            var f = new Dictionary<string, string> { [Field(web, "txtFromDate")] = D(date), [Field(web, "txtToDate")] = D(date), [Field(web, "txtEmployeeId")] = code1 };
            web.PostBack(null, f, "ctl00$BodyContentPH$btn_View");
            // A row shows the punch time, the held shift with its start, and the nearest shift
            // with its start.
            Assert.Contains(code1 + " G29t One " + D(date) + " 13:06 G29Day" + day + " (09:00) G29Odd" + odd + " (13:07)", Text(web));
            var box = Regex.Match(web.Html, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
            // The tick alone is not enough; hdnSelectRow carries the count of chosen rows.
            web.PostBack(null, new Dictionary<string, string> { [box] = "on", [Field(web, "hdnSelectRow")] = "1" }, Link(web, "btnSave"));
            Assert.Contains("Nearest shifts saved successfully", Alerts(web));
        }
        // Saving writes the nearest shift to the temporary table.
        Assert.Equal(odd, Temp(emp1, date));
        // Once saved, the punch is nearest its own shift and drops off the list.
        Assert.Equal(0, Nearest(code1, date).Rows.Count);
    }

    [Fact]
    public void SavingWithNoRowTickedIsRefused()
    {
        Shift("Odd", "13:07", "21:07");
        Punch(code1, date, day, "13:06");
        using (var web = LoggedIn())
        {
            web.Get(NearestPage);
            var f = new Dictionary<string, string> { [Field(web, "txtFromDate")] = D(date), [Field(web, "txtToDate")] = D(date), [Field(web, "txtEmployeeId")] = code1 };
            web.PostBack(null, f, "ctl00$BodyContentPH$btn_View");
            web.PostBack(null, null, Link(web, "btnSave"));
            Assert.Contains("Select at least one row", Alerts(web));
        }
        // The refusal leaves the temporary table untouched.
        Assert.Equal(0, Temp(emp1, date));
    }

    [Fact]
    public void APunchNearestItsOwnShiftOrOnAnOtherShiftFilterIsNotListed()
    {
        int odd = Shift("Odd", "13:07", "21:07");
        // 09:02 is nearest employee 1's own 09:00 shift, so it is not listed.
        Punch(code1, date, day, "09:02");
        // Employee 2 holds the late shift and punches at 13:07, exactly Odd's start.
        Punch(code2, date, late, "13:07");
        Assert.Equal(0, Nearest(code1, date).Rows.Count);
        Assert.Equal(odd, Convert.ToInt32(Nearest(code2, date).Rows[0]["ShiftID"]));
        Assert.Equal(company, Convert.ToInt32(Nearest(code2, date).Rows[0]["CompanyId"]));
        // A shift filter matches the held shift, so filtering on the day shift finds nothing for
        // employee 2 and filtering on the late shift finds one row.
        Assert.Equal(0, Nearest(code2, date, day).Rows.Count);
        Assert.Equal(1, Nearest(code2, date, late).Rows.Count);
    }

    [Fact]
    public void TheTemporaryAllocationGoesBeforeThePermanentOneAndTheSaveSetsTheProcessedShift()
    {
        // A 12:58 punch on the day shift is 2 minutes from the late shift's 13:00 start, so the
        // late shift is listed as nearest.
        Punch(code1, date, day, "12:58");
        Assert.Equal(late, Convert.ToInt32(Nearest(code1, date).Rows[0]["ShiftID"]));
        Set(emp1, date, late, "TA_Tbl_TemporaryShiftAllocation");
        // Once the temporary table holds the late shift, the punch is nearest the held shift and
        // is not listed.
        Assert.Equal(0, Nearest(code1, date).Rows.Count);
        // Writes the shift into the temporary table for the given day.
        new ShiftAllocationEvendata().InsertNearestShiftDetails(emp1, date.AddDays(1), day);
        Assert.Equal(day, Temp(emp1, date.AddDays(1)));
        Punch(code2, date, day, "12:58");
        new ShiftAllocationEvendata().InsertNearestShiftDetails(emp2, date, late);
        // The save also sets the shift of the employee's processed row.
        Assert.Equal(late, Convert.ToInt32(Db.Scalar("select Shift_Id from TA_Tbl_ProcessedData where Employee_Code_Id=@C", ("@C", code2))));
    }

    const string ReAllocPage = "Transactions/TA_UI_Transactions_ShiftReAllocation.aspx";

    /// <summary>
    /// Builds the employee-list XML the business methods take, with one EmployeeAutoID per Table
    /// element.
    /// </summary>
    static string Xml(params int[] ids) => "<DocumentElement>" + string.Concat(ids.Select(x => "<Table><EmployeeAutoID>" + x + "</EmployeeAutoID></Table>")) + "</DocumentElement>";

    [Fact]
    public void ReAllocationMovesTheChosenEmployeeFromTheShiftForTheDates()
    {
        // Employee 1 now holds the day shift on both dates; employee 2 holds the late shift.
        Set(emp1, date.AddDays(1), day);
        using (var web = LoggedIn())
        {
            web.Get(ReAllocPage);
            string level = Field(web, "ucOrganizationLevel$1");
            // Posting the level control as the event target loads the company into the page.
            web.PostBack(fields: new Dictionary<string, string> { { level, company.ToString() } }, eventTarget: level);
            // Lists those who hold the day shift from date to date+1.
            var f = new Dictionary<string, string> { [Field(web, "txtFromDate")] = D(date), [Field(web, "txtToDate")] = D(date.AddDays(1)), [Field(web, "ddlCurrentShift")] = day.ToString() };
            web.PostBack(null, f, "ctl00$BodyContentPH$btn_View");
            Assert.Contains(code1 + " G29t One", Text(web));
            Assert.DoesNotContain(code2, Text(web));
            string box = Regex.Match(web.Html, "name=\"([^\"]*grv_Check)\"").Groups[1].Value;
            // The checkbox posts back as its own event target, as an auto-postback control does.
            web.PostBack(null, new Dictionary<string, string> { [box] = "on" }, box);
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "ddlShiftToBeChanged")] = late.ToString() }, Link(web, "btnSave"));
            // A successful save answers with a location.replace script.
            Assert.Contains("location.replace", web.Html);
        }
        // Both days in the range moved from the day shift to the late shift in the permanent
        // table.
        Assert.Equal(late, Convert.ToInt32(Db.Scalar("select Day" + date.Day + "Shift from TA_Tbl_PermanentShiftAllocation where EmployeeId=@E and Year=@Y and Month=@M", ("@E", emp1), ("@Y", date.Year), ("@M", date.Month))));
        Assert.Equal(late, Convert.ToInt32(Db.Scalar("select Day" + date.AddDays(1).Day + "Shift from TA_Tbl_PermanentShiftAllocation where EmployeeId=@E and Year=@Y and Month=@M", ("@E", emp1), ("@Y", date.Year), ("@M", date.Month))));
    }

    [Fact]
    public void ReAllocationChangesOnlyTheOldShiftsDaysAndTheirProcessedShift()
    {
        var bl = new ShiftAllocationEvendata();
        Set(emp1, date.AddDays(1), late);
        Set(emp1, date, late, "TA_Tbl_TemporaryShiftAllocation");
        Punch(code1, date, day, "09:00");
        int night = Shift("Night", "22:00", "07:00");
        // Each case changes a day only when it holds the old shift. The column for date maps late
        // to night; the column for date+1 maps day to night.
        string cols = "Day" + date.Day + "Shift = case Day" + date.Day + "Shift when " + late + " then " + night + " else Day" + date.Day + "Shift end," +
            "Day" + (date.Day + 1) + "Shift = case Day" + (date.Day + 1) + "Shift when " + day + " then " + night + " else Day" + (date.Day + 1) + "Shift end";
        // The list is applied to each employee in the XML.
        bl.ShiftReAllocation(cols, date.Year, date.Month, login.ToString(), Xml(emp1));
        // date held late in the temporary table, so it becomes night.
        Assert.Equal(night, Temp(emp1, date));
        // The permanent day shift on date is not late, so it stays.
        Assert.Equal(day, new ShiftAllocationEvendata().SelectPermanentShiftAllocationForDates(date, date, emp1.ToString()).Tables[0].Rows[0]["ShiftId"]);
        // The permanent late shift on date+1 is not the day shift, so it stays.
        Assert.Equal(late, new ShiftAllocationEvendata().SelectPermanentShiftAllocationForDates(date.AddDays(1), date.AddDays(1), emp1.ToString()).Tables[0].Rows[0]["ShiftId"]);
        bl.ShiftReAllocation("Day1Shift=5; drop table x", date.Year, date.Month, login.ToString(), Xml(emp1));
        // The processed row on date, which holds the day shift, takes the night shift that the
        // temporary table now holds for that day.
        bl.ShiftReAllocation_Reprocess_ProcessedData(date, date, Xml(emp1), day);
        Assert.Equal(night, Convert.ToInt32(Db.Scalar("select Shift_Id from TA_Tbl_ProcessedData where Employee_Code_Id=@C", ("@C", code1))));
    }

    [Fact]
    public void TheListHoldsThoseWithTheShiftOnADayAndANightShiftRunningIntoAHeldShiftIsAnOverlap()
    {
        Set(emp1, date, late, "TA_Tbl_TemporaryShiftAllocation");
        // A filter of "G29t" lists both employees holding the late shift on date: employee 1
        // through the temporary table, employee 2 through the permanent one.
        var list = new ShiftEvenData().SelectEmployeeForShiftReAllocation(date.ToString("yyyy-MM-dd"), date.ToString("yyyy-MM-dd"), "", late, "G29t", "Administrator", company, login).Tables[0];
        Assert.Equal(new[] { code1, code2 }, list.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Employee_Code_Id"]).ToArray());
        // Employee 1's permanent day shift is overridden by the temporary late shift, so nobody
        // holds the day shift.
        Assert.Empty(new ShiftEvenData().SelectEmployeeForShiftReAllocation(date.ToString("yyyy-MM-dd"), date.ToString("yyyy-MM-dd"), "", day, "G29t", "Administrator", company, login).Tables[0].Rows);
        int longNight = Shift("LongNight", "22:00", "10:00");
        // The night shift runs to 10:00, into employee 1's 09:00 day shift. Employee 2's late
        // shift starts at 13:00.
        var over = new ShiftAllocationEvendata().SelectOverLappedEmployee(longNight, login, Xml(emp1, emp2));
        Assert.Equal(new[] { emp1 }, over.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0])).ToArray());
        // The second table gives the codes of the employees reported in the first.
        Assert.Equal(code1, over.Tables[1].Rows[0][0]);
        Assert.Empty(new ShiftAllocationEvendata().SelectOverLappedEmployee(late, login, Xml(emp1, emp2)).Tables[0].Rows);
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date) values(@E, 0, @D, @D)", ("@E", emp2), ("@D", date));
        // Mode "SRA" checks leave for the employees in the XML over the date range.
        string Leave(string xml) => (string)new ShiftAllocationEvendata().CheckLeaveAndPermissionWhileDeleteEmpShift(xml, date.ToString("yyyy-MM-dd"), date.ToString("yyyy-MM-dd"), "SRA").Tables[0].Rows[0][0];
        Assert.Equal("", Leave(Xml(emp1)));
        // Employee 2's leave on date stops a re-allocation that includes employee 2.
        Assert.Equal("Alert_LeaveExistsCannotReAllocateShift", Leave(Xml(emp1, emp2)));
    }
}
