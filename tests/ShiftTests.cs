/*
 * Drives the shift list, view, add and modify pages and their two remote endpoints through a
 * logged-in SiteClient, then calls ShiftEvenData and ShiftMasterBL directly to check their rules.
 * The constructor runs Dispose first, so tagged shifts, companies, marker weekly-off rows and the
 * login left by earlier runs are gone before a fresh login is inserted; Dispose clears them again
 * after each test. Tests create shifts through SaveShift, find generated field names and postback
 * targets in the HTML with regexes, and read outcomes from alert calls or the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Shifts (list, view, add, modify, the two remotes, ShiftMasterBL) through the running site, then the rules of their business methods.</summary>
public class ShiftTests : IDisposable
{
    // What the tests type in starts with the tag (shift and company names; short names with "G8"); each test clears what earlier runs left.
    const string Tag = "G08t ";
    /// <summary>
    /// One business object per test instance, shared by the Shift helper and by the direct rule
    /// tests.
    /// </summary>
    readonly ShiftEvenData shifts = new ShiftEvenData();

    public ShiftTests()
    {
        // Cleanup runs before setup too, so rows left by an aborted run cannot trip the unique
        // name and short-name checks.
        Dispose();
        // insert ignore keeps a login that is already there instead of failing on it.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g08admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
    }

    /// <summary>
    /// Rows with TempWeekday_Id -8 are the ones the tests insert to put a shift in use, and only
    /// those are removed.
    /// </summary>
    public void Dispose() => Db.Scalar("delete from TA_Tbl_Shift where Shift_Name like 'G08t %'; delete from TA_Tbl_OrgLevel where Level_Name like 'G08t %'; " +
        "delete from TA_Tbl_Temporary_WeeklyOff_Shifts where TempWeekday_Id=-8; delete from TA_Tbl_Login where Login_Name='g08admin'");

    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Short names are G8 plus six hex digits, eight characters in all, fresh for every call.
    /// </summary>
    static string Short() => "G8" + Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>
    /// Adds an org level of type 1 under parent 0 with a fresh tagged name and returns its id from
    /// last_insert_id.
    /// </summary>
    static int Company() =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", NewName())));

    /// <summary>A shift of the company: in, out, halves and one break ("" for none).</summary>
    int Shift(int company, string name, string shortName, string inTime, string outTime, string fhEnd, string shStart, string brk1 = "", string brk1End = "", int isDefault = 0) =>
        shifts.SaveShift(company, 0, name, shortName, "", new[] { inTime, outTime, inTime, fhEnd, shStart, outTime, brk1, brk1End, "", "", "", "" }, "00:10", "00:10", "00:00", "00:00",
            0, "07:30", "04:00", "03:30", "1", isDefault, 1, 0);

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g08admin", "admin");
        return web;
    }

    /// <summary>
    /// Unlike a bare-name match, this requires a '$' prefix before the id, so only controls inside
    /// a naming container are found.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    static Dictionary<string, string> Fields(SiteClient web, params string[] idValues)
    {
        var fields = new Dictionary<string, string>();
        // Values are passed as typed strings; an odd count throws when the missing value is read.
        for (int i = 0; i < idValues.Length; i += 2) fields[Field(web, idValues[i])] = idValues[i + 1];
        return fields;
    }

    /// <summary>The postback target of a link button, in the grid row that shows the text when one is given.</summary>
    static string Target(SiteClient web, string id, string rowText = null)
    {
        // With rowText, only the first table row containing it is searched; First throws when no
        // row has the text.
        string html = rowText == null ? web.Html : Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // Only __doPostBack and WebForm_DoPostback calls, spelled as here, with a '$'-prefixed
        // target are matched. A row without such a button gives an empty string, which the list
        // test uses to see that an in-use shift has no delete.
        return Regex.Match(html, "(?:__doPostBack|WebForm_DoPostback)\\((?:'|&#39;|&quot;)([^'&]*\\$" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;
    }

    /// <summary>
    /// Every alert text on the page is joined with '|', so no alert gives an empty string.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>What the add and modify pages' Calculate Hours asks the hours remote.</summary>
    static string Hours(SiteClient web, string inTime, string outTime, string fhEnd, string shStart, string brk1 = "", string brk1End = "", string brk2 = "", string brk2End = "") =>
        web.Get("Masters/ShiftRemote.aspx?Shiftin=" + inTime + "&Shiftout=" + outTime + "&BStartTime1=" + brk1 + "&BEndTime1=" + brk1End + "&BStartTime2=" + brk2 +
            "&BEndTime2=" + brk2End + "&BStartTime3=&BEndTime3=&FHStart=" + inTime + "&FHEnd=" + fhEnd + "&SHStart=" + shStart + "&SHEnd=" + outTime);

    [Fact]
    public void AnAddedShiftShowsInTheListAndADuplicateOrAnInvalidTimeIsRefused()
    {
        string name = NewName(), shortName = Short(), company = Company().ToString();
        using (var web = LoggedIn())
        {
            // The remote answers first-half, second-half and total hours joined by '*'. Here
            // 09:00–13:00 is 04:00, 13:30–17:00 is 03:30 and the total is 07:30, with the
            // 13:00–13:30 break left out.
            string[] hours = Hours(web, "09:00", "17:00", "13:00", "13:30", "13:00", "13:30").Split('*');
            Assert.Equal(new[] { "04:00", "03:30", "07:30" }, hours);
            web.Get("Masters/TA_UI_Master_ShiftAdd.aspx");
            // The whole form is built once and posted again for each case, changing one field at a
            // time. The hour fields carry the remote's answer.
            var shift = Fields(web, "ddlCompany", company, "txt_ShiftName", name, "txtShiftShortName", shortName, "txt_ShiftInTime", "09:00", "txt_ShiftOuttime", "17:00",
                "txt_FirstHalfStartTime", "09:00", "txt_FirstHalfEndTime", "13:00", "txt_SecondHalfStartTime", "13:30", "txt_SecondHalfEndTime", "17:00",
                "txt_BreakStratTime1", "13:00", "txt_BreakEndTime1", "13:30", "txtFirstHalfWorkHrs", hours[0], "txtSecondHalfWorkHrs", hours[1], "txt_TotalWorkingHourrs", hours[2]);
            web.PostBack(null, shift, Target(web, "btn_Add"));
            Assert.Equal("Shift saved successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_ShiftDetails.aspx");
            // A list row shows the name, then "in TO out", then the short name.
            Assert.Matches(name + "</span></td><td[^>]*>09:00 TO 17:00</td><td><span[^>]*>" + shortName + "<", web.Html);
            web.Get("Masters/TA_UI_Master_ShiftAdd.aspx");
            // The same form again is refused on the name before the short name is checked.
            web.PostBack(null, shift, Target(web, "btn_Add"));
            Assert.Equal("The shift name already exists.", Alerts(web));
            web.Get("Masters/TA_UI_Master_ShiftAdd.aspx");
            // With a new name the short name is still taken, so that check fires next.
            shift[Field(web, "txt_ShiftName")] = NewName();
            web.PostBack(null, shift, Target(web, "btn_Add"));
            Assert.Equal("The shift short name already exists.", Alerts(web));
            web.Get("Masters/TA_UI_Master_ShiftAdd.aspx");
            shift[Field(web, "txtShiftShortName")] = Short();
            // With both names fresh, the out time 25:70 is the only fault left.
            shift[Field(web, "txt_ShiftOuttime")] = "25:70";
            web.PostBack(null, shift, Target(web, "btn_Add"));
            Assert.Equal("Invalid time format.", Alerts(web));
        }
    }

    [Fact]
    public void AModifiedShiftShowsItsChangeInTheListAndBadTimesAreRefused()
    {
        int company = Company();
        string name = NewName(), changed = NewName(), other = Short();
        int id = Shift(company, name, Short(), "09:00", "17:00", "13:00", "13:30", "13:00", "13:30");
        // A second shift of the company holds the short name that the duplicate case below tries
        // to take.
        Shift(company, NewName(), other, "06:00", "14:00", "10:00", "10:30");
        using (var web = LoggedIn())
        {
            string page = "Masters/TA_UI_Master_ShiftModify.aspx?SID=" + id;
            web.Get(page);
            // The modify page is filled from the stored shift; the value attribute comes before
            // the id in the rendered input.
            Assert.Matches("value=\"" + name + "\"[^>]*txt_ShiftName", web.Html);
            Assert.Matches("value=\"13:30\"[^>]*txt_BreakEndTime1", web.Html);
            // Moving the out time to 18:00 gives 09:00–18:00 less the 13:00–13:30 break, hence a
            // total of 08:30.
            web.PostBack(null, Fields(web, "txt_ShiftName", changed, "txt_ShiftOuttime", "18:00", "txt_SecondHalfEndTime", "18:00", "txt_TotalWorkingHourrs", "08:30"), Target(web, "btn_Save"));
            Assert.Equal("Shift saved successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_ShiftDetails.aspx");
            Assert.Matches(changed + "</span></td><td[^>]*>09:00 TO 18:00<", web.Html);
            // The old name is gone from the list, so the modify renamed the row rather than adding
            // one.
            Assert.DoesNotContain(name, web.Html);

            // Each refusal below starts from a fresh load of the page, so only the one bad field
            // differs from the saved shift.
            web.Get(page);
            web.PostBack(null, Fields(web, "txtShiftShortName", other), Target(web, "btn_Save"));
            Assert.Equal("The shift short name already exists.", Alerts(web));
            web.Get(page);
            // Break 1 at 08:00–08:30 lies before the 09:00 start.
            web.PostBack(null, Fields(web, "txt_BreakStratTime1", "08:00", "txt_BreakEndTime1", "08:30", "txt_BreakStartTime2", "13:00", "txt_BreakEndTime2", "13:30"), Target(web, "btn_Save"));
            Assert.Equal("The break timings should be within the shift timings.", Alerts(web));
            web.Get(page);
            // A second half starting 12:30 falls before the first half's 13:00 end.
            web.PostBack(null, Fields(web, "txt_SecondHalfStartTime", "12:30"), Target(web, "btn_Save"));
            Assert.Equal("The second half start time should be later than or equal to the first half end time.", Alerts(web));
            web.Get(page);
            // An empty total is refused as hours not yet calculated.
            web.PostBack(null, Fields(web, "txt_TotalWorkingHourrs", ""), Target(web, "btn_Save"));
            Assert.Equal("Please click Calculate Hours.", Alerts(web));
        }
        // The first save's 18:00 out time reached the table.
        Assert.Equal("18:00", Db.Scalar("select date_format(Shift_EndTime, '%H:%i') from TA_Tbl_Shift where Shift_Id=@Id", ("@Id", id)));
    }

    [Fact]
    public void AnOvernightShiftWithABreakAfterMidnightIsSavedAndOneOutsideItRefused()
    {
        // 22:00–06:00 crosses midnight, with halves 22:00–02:00 and 02:30–06:00 around a
        // 02:00–02:30 break.
        int id = Shift(Company(), NewName(), Short(), "22:00", "06:00", "02:00", "02:30", "02:00", "02:30");
        using (var web = LoggedIn())
        {
            // Across midnight the remote counts as it does by day: 04:00 plus 03:30 is 07:30.
            Assert.Equal("04:00*03:30*07:30", Hours(web, "22:00", "06:00", "02:00", "02:30", "02:00", "02:30"));
            string page = "Masters/TA_UI_Master_ShiftModify.aspx?SID=" + id;
            web.Get(page);
            // The break 23:30–00:30 itself crosses midnight; the halves are moved to meet it, and
            // the total is eight hours less one, 07:00.
            web.PostBack(null, Fields(web, "txt_BreakStratTime1", "23:30", "txt_BreakEndTime1", "00:30", "txt_FirstHalfEndTime", "23:30", "txt_SecondHalfStartTime", "00:30",
                "txt_TotalWorkingHourrs", "07:00"), Target(web, "btn_Save"));
            Assert.Equal("Shift saved successfully.", Alerts(web));
            web.Get(page);
            // A second break at 07:00–07:30 is after the 06:00 end.
            web.PostBack(null, Fields(web, "txt_BreakStartTime2", "07:00", "txt_BreakEndTime2", "07:30"), Target(web, "btn_Save"));
            Assert.Equal("The break timings should be within the shift timings.", Alerts(web));
        }
        DataRow row = shifts.SelectShiftById(id).Tables[0].Rows[0];
        // SelectShiftById returns a break time in 12-hour form with seconds, so 23:30 reads
        // 11:30:00 PM, while the total comes back as typed.
        Assert.Equal("11:30:00 PM", row["Shift_BreakStartTime1"]);
        Assert.Equal("07:00", row["Shift_TotalWorkingHours"]);
    }

    [Fact]
    public void AnOvernightShiftWithThreeBreaksIsSavedAndOverlappingBreaksRefused()
    {
        int id = Shift(Company(), NewName(), Short(), "22:00", "06:00", "02:00", "02:30", "02:00", "02:30");
        using (var web = LoggedIn())
        {
            string page = "Masters/TA_UI_Master_ShiftModify.aspx?SID=" + id;
            web.Get(page);
            // Three breaks in order across midnight: 23:00–00:10, 00:15–00:45 and 02:00–02:30.
            web.PostBack(null, Fields(web, "txt_BreakStratTime1", "23:00", "txt_BreakEndTime1", "00:10", "txt_BreakStartTime2", "00:15", "txt_BreakEndTime2", "00:45",
                "txt_BreakStartTime3", "02:00", "txt_BreakEndTime3", "02:30"), Target(web, "btn_Save"));
            Assert.Equal("Shift saved successfully.", Alerts(web));
            web.Get(page);
            // Break 2 now starts 00:05, before break 1 ends at 00:10.
            web.PostBack(null, Fields(web, "txt_BreakStratTime1", "23:00", "txt_BreakEndTime1", "00:10", "txt_BreakStartTime2", "00:05", "txt_BreakEndTime2", "00:45",
                "txt_BreakStartTime3", "02:00", "txt_BreakEndTime3", "02:30"), Target(web, "btn_Save"));
            Assert.Equal("Break start time 2 should be later than break end time 1.", Alerts(web));
        }
    }

    [Fact]
    public void TheViewShowsAShiftAndDeletesIt()
    {
        string name = NewName();
        int id = Shift(Company(), name, Short(), "22:00", "06:00", "02:00", "02:30", "02:00", "02:30");
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftView.aspx?ShiftId=" + id);
            Assert.Contains(">" + name + "<", web.Html);
            Assert.Contains(">22:00 TO 06:00<", web.Html);
            // 22:00 TO 02:00 is the first half of the overnight shift, shown beside the full 22:00
            // TO 06:00.
            Assert.Contains(">22:00 TO 02:00<", web.Html);
            Assert.Matches("lbl_brkin1\">02:00<", web.Html);
            // The view deletes through a submit button named btn_Delete rather than a link
            // postback.
            web.PostBack(null, null, submitButton: "btn_Delete");
            Assert.Equal("Shift deleted successfully.", Alerts(web));
        }
        // The delete sets Isdeleted to 1 and leaves the row in the table.
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select Isdeleted from TA_Tbl_Shift where Shift_Id=@Id", ("@Id", id))));
    }

    [Fact]
    public void TheListDeletesAShiftThatIsNotInUse()
    {
        int company = Company();
        string name = NewName(), used = NewName();
        Shift(company, name, Short(), "09:00", "17:00", "13:00", "13:30");
        int usedId = Shift(company, used, Short(), "06:00", "14:00", "10:00", "10:30");
        // A marker weekly-off row referring to the shift puts it in use.
        Db.Scalar("insert into TA_Tbl_Temporary_WeeklyOff_Shifts(TempWeekday_Id, Shift_Id) values(-8, @Id)", ("@Id", usedId));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftDetails.aspx");
            // The in-use shift's row has no delete postback, so Target finds none.
            Assert.Equal("", Target(web, "btnDelete", used));
            web.PostBack(null, null, Target(web, "btnDelete", name));
            Assert.Equal("Shift deleted successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_ShiftDetails.aspx");
            Assert.DoesNotContain(name, web.Html);
            Assert.Contains(used, web.Html);
        }
    }

    [Fact]
    public void ThePatternRemoteOffersTheLiveShiftsForEveryDay()
    {
        string name = NewName(), deleted = NewName();
        int id = Shift(Company(), name, Short(), "09:00", "17:00", "13:00", "13:30");
        // A second shift is deleted with TemporaryDelete, which the remote must leave out.
        shifts.DeleteShiftAll(Shift(Company(), deleted, Short(), "09:00", "17:00", "13:00", "13:30").ToString(), "TemporaryDelete", 1);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftRemote.aspx?Pattern=Weekly");
            // Pattern=Weekly renders seven day lists, each offering the live shift once.
            Assert.Equal(7, Regex.Matches(web.Html, "<option value=" + id + ">" + name + "</option>").Count);
            Assert.DoesNotContain(deleted, web.Html);
            web.Get("Masters/TA_UI_Master_ShiftRemote.aspx?Pattern=Daily");
            Assert.Contains("<select id='sel_daily'", web.Html);
        }
    }

    [Fact]
    public void TheHoursRemoteTakesBreaksOffTheirHalfAndRefusesABreakAcrossAHalfOrADayLongShift()
    {
        using (var web = LoggedIn())
        {
            // Both breaks (15:00–16:00 in all) lie in the 14:00–17:00 half: first half 04:00,
            // second 03:00 less 01:00 is 02:00, total 06:00.
            Assert.Equal("04:00*02:00*06:00", Hours(web, "09:00", "17:00", "13:00", "14:00", "15:00", "15:30", "15:30", "16:00"));
            // The 10:00–10:30 break comes off the first half, giving 03:30; the second half
            // 13:00–17:00 is 04:00; total 07:30.
            Assert.Equal("03:30*04:00*07:30", Hours(web, "09:00", "17:00", "13:00", "13:00", "10:00", "10:30"));
            // A 12:30–13:30 break spans the first half's 13:00 end.
            Assert.Equal("InvalidBreakTime", Hours(web, "09:00", "17:00", "13:00", "13:30", "12:30", "13:30"));
            // In and out both at 08:00 is refused as an invalid shift time.
            Assert.Equal("InvalidShiftTime", Hours(web, "08:00", "08:00", "20:00", "20:00"));
        }
    }

    [Fact]
    public void AShiftSavedThroughShiftMasterBLShowsInTheListAndItsChangeInTheView()
    {
        string name = NewName(), code = Short();
        // CreateDate is given day first, and the break times carry a date part; the view later
        // shows only the time.
        var item = new ShiftMasterBE { _DataConnector = new DataAccessLayer.DataConnector(), ShiftName = name, ShiftCode = code, CreateDate = "25/12/2024", Status = true,
            LoginName = "g08admin", ShiftInTime = "08:00", ShiftOutTime = "16:00", BreakStartTime1 = "01/01/2024 12:00", BreakEndTime1 = "01/01/2024 12:30" };
        Assert.Equal(1, new ShiftMasterBL().InsertData(item));
        int id = Convert.ToInt32(Db.Scalar("select Shift_Id from TA_Tbl_Shift where Shift_ShortName=@C", ("@C", code)));
        // The stored date is 25 December, so InsertData read the date day first.
        Assert.Equal("2024-12-25", Db.Scalar("select date_format(Created_Date, '%Y-%m-%d') from TA_Tbl_Shift where Shift_Id=@Id", ("@Id", id)));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftDetails.aspx");
            Assert.Matches(name + "</span></td><td[^>]*>08:00 TO 16:00<", web.Html);
            item.ShiftOutTime = "17:00";
            // Clearing BreakEndTime1 on update leaves its label empty while the break start stays
            // 12:00.
            item.BreakEndTime1 = "";
            Assert.Equal(1, new ShiftMasterBL().UpdateData(item));
            web.Get("Masters/TA_UI_Master_ShiftView.aspx?ShiftId=" + id);
            Assert.Contains(">08:00 TO 17:00<", web.Html);
            Assert.Matches("lbl_brkin1\">12:00<", web.Html);
            Assert.Matches("lbl_brkout1\"></span>", web.Html);
        }
        // Updating with Status false flags the shift deleted, as the Isdeleted read shows.
        item.Status = false;
        new ShiftMasterBL().UpdateData(item);
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select Isdeleted from TA_Tbl_Shift where Shift_Id=@Id", ("@Id", id))));
        // ConvertDate swaps day and month (25/12/2024 to 12/25/2024), and null gives an empty
        // string.
        Assert.Equal("12/25/2024", ShiftMasterBL.ConvertDate("25/12/2024"));
        Assert.Equal("", ShiftMasterBL.ConvertDate(null));
    }

    [Fact]
    public void ADefaultShiftIsTheCompanysOnlyOneAndNamesAreUniqueAmongTheCompanysLiveShifts()
    {
        int company = Company(), otherCompany = Company();
        string name = NewName(), code = Short();
        int first = Shift(company, name, code, "09:00", "17:00", "13:00", "13:30", isDefault: 1);
        // With one default shift, the company has no other default besides first: 0.
        Assert.Equal(0, shifts.SelectDefaultShiftcountForUpdate(company, first));
        // Saving a second default clears first's DefaultShift flag, and the count of defaults
        // other than first is then 1.
        int second = Shift(company, NewName(), Short(), "06:00", "14:00", "10:00", "10:30", isDefault: 1);
        Assert.Equal(1, shifts.SelectDefaultShiftcountForUpdate(company, first));
        Assert.Equal(false, shifts.SelectShiftById(first).Tables[0].Rows[0]["DefaultShift"]);
        // A shift's own name is not a clash for itself, but it is for another shift of the same
        // company.
        Assert.Equal(0, shifts.CheckShiftNameUpdate(company, first, name));
        Assert.Equal(1, shifts.CheckShiftNameUpdate(company, second, name));
        Assert.Equal(1, shifts.CheckShiftShortNameUpdate(company, 0, code));
        // Names only clash within a company: the other company may use the same name.
        Assert.Equal(0, shifts.CheckShiftNameUpdate(otherCompany, 0, name));
    }

    [Fact]
    public void AShiftInUseCantBeDeletedAndADeletedOneNotRestoredOverALiveNamesake()
    {
        int company = Company();
        string name = NewName(), code = Short();
        int id = Shift(company, name, code, "09:00", "17:00", "13:00", "13:30");
        Assert.Equal(0, shifts.CheckShift_Delete(id));
        Db.Scalar("insert into TA_Tbl_Temporary_WeeklyOff_Shifts(TempWeekday_Id, Shift_Id) values(-8, @Id)", ("@Id", id));
        // CheckShift_Delete gives 1 once a marker row refers to the shift.
        Assert.Equal(1, shifts.CheckShift_Delete(id));
        shifts.DeleteShiftAll(id.ToString(), "TemporaryDelete", 1);
        // A deleted shift with no live namesake gives a restore check of 0, and its name no longer
        // counts in name checks.
        Assert.Equal(0, shifts.CheckShift_Restore(id));
        Assert.Equal(0, shifts.CheckShiftNameUpdate(company, 0, name));
        int twin = Shift(company, name, Short(), "06:00", "14:00", "10:00", "10:30");
        // A live twin now holds the name, so the restore check gives 1.
        Assert.Equal(1, shifts.CheckShift_Restore(id));
        // Removing the twin permanently, with its row gone as the final assert shows, lets
        // RestoreShiftAll bring the first shift back.
        shifts.PermanentDeleteShiftAll(twin.ToString(), "PermanentDelete", 1);
        shifts.RestoreShiftAll(id.ToString(), "Restore", 1);
        Assert.Equal(false, shifts.SelectShiftById(id).Tables[0].Rows[0]["Isdeleted"]);
        Assert.Equal(0, shifts.SelectShiftById(twin).Tables[0].Rows.Count);
    }

    [Fact]
    public void ShiftTimesAreKeptAsTimesOfDayAndQuotesAsTyped()
    {
        // Time reads 12-hour and 24-hour text as a time of day, and empty text as null.
        Assert.Equal(new TimeSpan(22, 0, 0), ShiftEvenData.Time("10:00 PM"));
        Assert.Equal(new TimeSpan(6, 30, 0), ShiftEvenData.Time("06:30"));
        Assert.Null(ShiftEvenData.Time(""));
        // The name is given with its quote doubled and must be stored and read back with a single
        // quote.
        string name = Tag + "O''Neil " + Guid.NewGuid().ToString("N").Substring(0, 4);
        int id = Shift(Company(), name, Short(), "09:00", "17:00", "13:00", "13:30");
        Assert.Equal(name.Replace("''", "'"), shifts.SelectShiftById(id).Tables[0].Rows[0]["Shift_Name"]);
    }
}
