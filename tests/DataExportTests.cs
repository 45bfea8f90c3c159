/*
 * Exercises the payroll data export end to end, first through the running site's FTP
 * configuration, export and custom field pages, then by calling ExportData and
 * MonthClosureEventData directly. Helpers seed a company, its employees, a January closure and
 * payroll summary rows straight into the database, and each test gets fresh names from Tag so runs
 * never share rows. Site tests log in as g39admin, pick the company by a postback whose target is
 * the company list, then post the export with its chosen fields. Dispose deletes every G39 row,
 * children before closures and closures before companies, and the constructor calls it first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The FTP configuration, the data export to a file or by FTP, the custom fields, through the running site; then the rules of their business methods.</summary>
public class DataExportTests : IDisposable
{
    // Companies are named "G39t..." (no space: the export's file names carry them), employee codes "G39..."; each test clears what earlier runs left.
    readonly MonthClosureEventData closures = new MonthClosureEventData();
    /// <summary>
    /// Holds the business methods for the FTP configuration and the custom field names and formats;
    /// closures holds the payroll queries.
    /// </summary>
    readonly ExportData export = new ExportData();

    public DataExportTests()
    {
        // Clearing before seeding removes what an earlier, interrupted run left. Insert ignore
        // keeps the login to one row should it still exist.
        Dispose();
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g39admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
    }

    /// <summary>
    /// The payroll tables and the custom field and format rows are found through the closure or
    /// company, so they go before TA_Tbl_MonthClosure and TA_Tbl_OrgLevel, whose rows the
    /// subqueries need.
    /// </summary>
    public void Dispose() => Db.Scalar(
        "delete from TA_Tbl_PayrollSummary where MonthClosure_Id in (select MonthClosure_Id from TA_Tbl_MonthClosure where OrgLevel_Id in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G39t%')); " +
        "delete from TA_Tbl_PayrollDaily where MonthClosure_Id in (select MonthClosure_Id from TA_Tbl_MonthClosure where OrgLevel_Id in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G39t%')); " +
        "delete from TA_Tbl_PayrollLeave where MonthClosure_Id in (select MonthClosure_Id from TA_Tbl_MonthClosure where OrgLevel_Id in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G39t%')); " +
        "delete from TA_Tbl_MonthClosure where OrgLevel_Id in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G39t%'); " +
        "delete from TA_Tbl_ExportCustomFields where CompanyID in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G39t%'); " +
        "delete from TA_Tbl_ExportCustomFormat where CompanyID in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G39t%'); " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'G39%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G39t%'; delete from TA_Tbl_Login where Login_Name='g39admin'");

    /// <summary>
    /// Six hex digits of a new Guid keep names and codes distinct across tests and runs. They hold
    /// no space, so they fit the export's file names.
    /// </summary>
    static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>
    /// Appends last_insert_id to the insert so the same call answers the new row's id.
    /// </summary>
    static int Id(string sql, params (string, object)[] args) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", args));

    static int Company(out string name)
    {
        name = "G39t" + Tag();
        return Id("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0)", ("@N", name));
    }

    static int Employee(int company, string code) =>
        Id("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, @C, @L)", ("@C", code), ("@L", company));

    /// <summary>January 2025 of the company.</summary>
    static int Closure(int company) => Id("insert into TA_Tbl_MonthClosure(OrgLevel_Id, MonthClosure_Month, MonthClosure_Year, MonthClosure_StartDate, MonthClosure_EndDate) " +
        "values(@C, 'January', 2025, '2025-01-01', '2025-01-31')", ("@C", company));

    /// <summary>
    /// Minutes go in whole numbers and days as decimals. The export shows days with two places, so
    /// 21.5 comes out as 21.50.
    /// </summary>
    static void Summary(int closure, int employee, decimal present, decimal absent, int normOT, int holidayOT) =>
        Db.Scalar("insert into TA_Tbl_PayrollSummary(MonthClosure_Id, Employee_Auto_Id, PresentDays, AbsentDays, NormOTMins, HolidayOTMins) values(@M, @E, @P, @A, @N, @H)",
            ("@M", closure), ("@E", employee), ("@P", present), ("@A", absent), ("@N", normOT), ("@H", holidayOT));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g39admin", "admin");
        return web;
    }

    /// <summary>
    /// Finds a control's posted name: the id itself, or the id after a naming-container prefix
    /// ending in a dollar sign. An id not on the page gives an empty string.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>
    /// Takes alternating id and value arguments and keys each value by the control's posted name.
    /// An odd count throws on the missing value.
    /// </summary>
    static Dictionary<string, string> Fields(SiteClient web, params string[] idValues)
    {
        var fields = new Dictionary<string, string>();
        for (int i = 0; i < idValues.Length; i += 2) fields[Field(web, idValues[i])] = idValues[i + 1];
        return fields;
    }

    /// <summary>
    /// Collects the text of every alert call on the page, trimmed and joined by a bar. A page
    /// without alerts gives an empty string, so an unexpected second alert makes equality checks
    /// fail.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('\\s*([^']*?)\\s*'\\)").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>
    /// Walks up from the test's base directory to the first folder holding start.sh and resolves
    /// the path there. It throws when no ancestor has that file.
    /// </summary>
    static string Project(string path)
    {
        for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "start.sh"))) return Path.Combine(dir.FullName, path);
        throw new DirectoryNotFoundException(path);
    }

    /// <summary>The export link's postback target (a validating postback once the page's validators are set up).</summary>
    static string ExportTarget(SiteClient web) => Regex.Match(web.Html, "[\\w$]*\\$btn_Export(?=&#39;|&quot;|\")").Value;

    [Fact]
    public void TheFtpConfigurationIsSavedAndAnAddressThatIsNoAddressIsRefused()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/ExportData/FTPConfigurationForORCL.aspx");
            // The save button is taken from its encoded __doPostBack call, since the page posts
            // through script instead of a submit field.
            string save = Regex.Match(web.Html, "__doPostBack\\(&#39;([^&]*\\$btnSave)&#39;").Groups[1].Value;
            // A value that does not parse as an address is refused with an alert, and the next
            // post shows the save of a real address.
            web.PostBack(null, Fields(web, "txtAddress", "no address", "txtUserName", "g39", "txtPassword", "secret", "txtPort", "2121"), save);
            Assert.Equal("Incorrect Configuration", Alerts(web));
            web.PostBack(null, Fields(web, "txtAddress", "ftp://127.0.0.1:2121/export", "txtUserName", "g39", "txtPassword", "secret", "txtPort", "2121"), save);
            Assert.StartsWith("FTP configuration saved successfully", Alerts(web));
            web.Get("Transactions/ExportData/FTPConfigurationForORCL.aspx");
            Assert.Contains("value=\"ftp://127.0.0.1:2121/export\"", web.Html);
        }
        DataRow ftp = export.SelectFTPConfiguration().Tables[0].Rows[0];
        // The password is stored encrypted under the key "Password"; decrypting the stored row
        // gives back what was typed.
        Assert.Equal("secret", Cryptographys.Cryptography.Decrypt(ftp["Password"].ToString(), "Password"));
    }

    [Fact]
    public void AnExportByFtpLandsTheFileOnTheFtpServerAndOneWithoutFtpIsDownloaded()
    {
        int company = Company(out string name), closure = Closure(company);
        Summary(closure, Employee(company, "G39A" + Tag()), 20, 2, 90, 0);
        string code = "G39B" + Tag();
        Summary(closure, Employee(company, code), 21.5m, 0, 0, 30);
        export.InsertUpdateFTPConfiguration("ftp://127.0.0.1:2121/export", "g39", Cryptographys.Cryptography.Encrypt("secret", "Password"), "2121");
        // Two seconds back from now keeps the write-time filter below from missing the new file
        // over clock granularity, while older runs' files stay out.
        DateTime start = DateTime.Now.AddSeconds(-2);
        using (var web = LoggedIn())
        {
            web.Get("System Settings/ExportDataForORCL.aspx");
            // Posting the company with its own list as the target runs the change handler first,
            // as the auto-postback does, before the export post.
            web.PostBack(null, Fields(web, "ddlCompany", company.ToString()), Field(web, "ddlCompany"));
            web.PostBack(null, Fields(web, "ddlDuration", closure.ToString(), "hdn_SelectedFieldNames", "employee_code,PresentDays,HolidayOTMins", "ExportType", "rbExportToCSV",
                "FTP", "rbFTPYes"), ExportTarget(web));
            // The upload alert names the file as company, payroll, month and year plus a varying
            // suffix, which the pattern leaves open.
            Assert.Matches("^" + name + "_Payroll_January_2025_.*\\.csv : Uploaded sucessfully$", Alerts(web));
            // The FTP server's files land under .run/ftp/export in the project. Single fails if no
            // new file, or more than one, matches this company.
            string file = Directory.GetFiles(Project(".run/ftp/export"), name + "_Payroll_January_2025_*.csv").Single(f => File.GetLastWriteTime(f) >= start);
            string[] lines = File.ReadAllLines(file);
            // The header carries the chosen fields in order with a space on each side of every
            // name.
            Assert.Equal(" employee_code , PresentDays , HolidayOTMins ", lines[0]);
            Assert.Contains(code + ",21.50,30", lines);

            web.PostBack(null, Fields(web, "ddlDuration", closure.ToString(), "hdn_SelectedFieldNames", "employee_code,AbsentDays", "ExportType", "rbExportToCSV", "FTP", "rbFTPNo"),
                ExportTarget(web));
            // Without FTP the CSV is the response body itself; only the two chosen columns come
            // back, so PresentDays is absent.
            Assert.Contains(code + ",0.00", web.Html);
            Assert.DoesNotContain("PresentDays", web.Html);
        }
    }

    [Fact]
    public void TheOrganizationExportGivesTheCompanysPayrollUnderTheCustomFieldNames()
    {
        int company = Company(out string name), closure = Closure(company), other = Company(out string otherName);
        string code = "G39C" + Tag(), stranger = "G39D" + Tag();
        Summary(closure, Employee(company, code), 19, 3, 0, 0);
        Summary(closure, Employee(other, stranger), 22, 0, 0, 0);
        var fields = new DataTable();
        foreach (string c in new[] { "OptionType", "FieldName", "UserDefinedFieldName", "FieldType", "DataType", "CompanyID" }) fields.Columns.Add(c);
        // EmpNo renames employee_code for this company. AbsentDays has no user-defined name and
        // keeps its own.
        fields.Rows.Add("All", "employee_code", "EmpNo", "Normal", "S", company);
        fields.Rows.Add("All", "AbsentDays", "", "Normal", "S", company);
        export.Insert_CustomFieldData(fields);
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_ExportData.aspx");
            web.PostBack(null, Fields(web, "ddlCompany", company.ToString()), Field(web, "ddlCompany"));
            Assert.Contains(">EmpNo</option>", web.Html);
            web.PostBack(null, Fields(web, "ddlDuration", closure.ToString(), "hdn_SelectedFieldNames", "employee_code,AbsentDays", "ExportType", "rbExportToCSV"), ExportTarget(web));
            // The header uses EmpNo in place of employee_code, and the body starts with it, with
            // no page markup before.
            Assert.StartsWith(" EmpNo , AbsentDays ", web.Html);
            Assert.Contains(code + ",3.00", web.Html);
            // The other company's employee has a summary in no closure of this company, so it
            // never appears.
            Assert.DoesNotContain(stranger, web.Html);
        }
    }

    [Fact]
    public void CustomFieldNamesAreSavedAndADuplicateNameIsRefused()
    {
        int company = Company(out string name);
        using (var web = LoggedIn())
        {
            web.Get("System Settings/ExportData_FieldName.aspx?Option=All&DailyOrSummarizedData=S");
            web.PostBack(null, Fields(web, "ddlCompany", company.ToString()), Field(web, "ddlCompany"));
            string[] boxes = Regex.Matches(web.Html, "name=\"([^\"]*\\$txtUserDEfinedField)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            // The All option with summarized data offers fifteen renamable fields, one box each.
            Assert.Equal(15, boxes.Length);
            // Unlike the other pages' buttons, this save target carries no container prefix.
            string save = Regex.Match(web.Html, "__doPostBack\\(&#39;(btnSave)&#39;").Groups[1].Value;
            web.PostBack(null, new Dictionary<string, string> { { boxes[0], "EmpNo" }, { boxes[1], "EmpNo" } }, save);
            Assert.Equal("Duplicate field name exists for EmpNo", Alerts(web));
            // A refused save writes nothing, so the company still has no custom names.
            Assert.Equal(0, export.GetCustomFieldNamesForExportData("All", "S", company).Tables[0].Rows.Count);
            web.PostBack(null, new Dictionary<string, string> { { boxes[0], "EmpNo" }, { boxes[1], "" } }, save);
            Assert.StartsWith("Saved successfully.", Alerts(web));
        }
        DataTable saved = export.GetCustomFieldNamesForExportData("All", "S", company).Tables[0];
        Assert.Equal(15, saved.Rows.Count);
        Assert.Equal("EmpNo", saved.Rows[0]["column_name"]);
        // The blank second box saves the field under its own name, employee_name.
        Assert.Equal("employee_name", saved.Rows[1]["column_name"]);
    }

    [Fact]
    public void TheSmsLogExportPageOpens()
    {
        using (var web = LoggedIn())
        {
            web.Get("Masters/ExportData.aspx?SMSLog=SMSLogDetails");
            Assert.Equal(System.Net.HttpStatusCode.OK, web.Status);
            Assert.DoesNotContain("Exception", web.Html);
        }
    }

    [Fact]
    public void ChosenFieldsThatTheSourceLacksAreDroppedAndNoneLeftGivesTheDefaults()
    {
        string[] allowed = { "employee_code", "PresentDays", "AbsentDays" };
        // Of the chosen list, only names in the allowed list survive, each backtick-quoted once.
        // The bracketed Employee_Code matches employee_code despite brackets and case; the second
        // AbsentDays and the token holding a backtick and semicolon are dropped.
        Assert.Equal("`employee_code`, `AbsentDays`", MonthClosureEventData.Columns("[Employee_Code], AbsentDays, x`; drop table y, AbsentDays", allowed, allowed));
        // When no chosen name survives, the default list given as the third argument is used.
        Assert.Equal("`employee_code`", MonthClosureEventData.Columns("nothing", allowed, new[] { "employee_code" }));
    }

    [Fact]
    public void ThePayrollGivesOnlyTheCompanysEmployeesSummarizedOrPerDay()
    {
        int company = Company(out string name), closure = Closure(company), other = Company(out string otherName);
        string code = "G39E" + Tag();
        int employee = Employee(company, code);
        Summary(closure, employee, 20, 1, 0, 0);
        Summary(closure, Employee(other, "G39F" + Tag()), 20, 1, 0, 0);
        Db.Scalar("insert into TA_Tbl_PayrollDaily(MonthClosure_Id, Employee_Auto_Id, Att_Date, Attn_Code, In_Time) values(@M, @E, '2025-01-03', 'P', '2025-01-03 09:05:00'), " +
            "(@M, @E, '2025-01-02', 'A', null)", ("@M", closure), ("@E", employee));
        // The company's node list scopes the payroll query, which is why the other company's
        // employee is left out.
        string nodes = new Rpt_Common().getNodes(company, "0");
        // S answers the summary with exactly the chosen columns, in the chosen order.
        DataTable summary = closures.Payroll("employee_code,PresentDays", "January", 2025, company, nodes, "1", closure, "Administrator", company, "S").Tables[0];
        Assert.Equal(new[] { "employee_code", "PresentDays" }, summary.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Equal(code, Assert.Single(summary.Rows.Cast<DataRow>())["employee_code"]);
        DataTable daily = closures.Payroll("", "January", 2025, company, nodes, "1", closure, "Administrator", company, "D").Tables[0];
        // D answers one row per day ordered by date, and In_Time comes back as the time of day
        // alone.
        Assert.Equal(new[] { "2025-01-02", "2025-01-03" }, daily.Rows.Cast<DataRow>().Select(r => r["Att_Date"].ToString()));
        Assert.Equal("09:05:00", daily.Rows[1]["In_Time"]);
        // The duration label joins month and year with the closure's start and end dates in
        // dd-MMM-yyyy.
        Assert.Equal("January 2025 (01-Jan-2025 - 31-Jan-2025)", closures.SelectPayrollDurtaion(company).Tables[0].Rows[0]["Duration"]);
        Assert.Equal(name, closures.SelectMonthCloseDetailsByIDview(closure).Tables[0].Rows[0]["name"]);
    }

    [Fact]
    public void OvertimeAndAttendanceGiveOneRowPerTypeThatHasMinutesOrDays()
    {
        int company = Company(out string name), closure = Closure(company);
        Summary(closure, Employee(company, "G39G" + Tag()), 20, 2, 90, 0);
        string nodes = new Rpt_Common().getNodes(company, "0");
        DataTable ot = closures.PayrollByOverTime("", "January", 2025, company, nodes, "1", closure, "Administrator", company).Tables[0];
        DataRow normal = Assert.Single(ot.Rows.Cast<DataRow>());
        Assert.Equal("Normal", normal["ot_type"]);
        // The summary's 90 normal overtime minutes come out as 1.5 hours. Holiday overtime is
        // zero, so it gives no row.
        Assert.Equal(1.5m, Convert.ToDecimal(normal["ot_hours"]));
        DataTable byEmployee = closures.PayrollByOverTime("employee_code,NormOTMins,HolidayOTMins", "January", 2025, company, nodes, "1", closure, "Administrator", company).Tables[0];
        Assert.Single(byEmployee.Rows.Cast<DataRow>());
        DataTable attendance = closures.PayrollByAttandance("", "January", 2025, company, nodes, "1", closure, "Administrator", company).Tables[0];
        // The summary's days give one row per code, A with 2.00 and P with 20.00. The test sorts
        // them because the query's order is not checked.
        Assert.Equal(new[] { "A:2.00", "P:20.00" }, attendance.Rows.Cast<DataRow>().Select(r => r["attn_code"] + ":" + r["no_of_days"]).OrderBy(s => s));
    }

    [Fact]
    public void LeaveUploadedByFtpIsNotGivenAgain()
    {
        int company = Company(out string name), closure = Closure(company), employee = Employee(company, "G39H" + Tag());
        Db.Scalar("insert into TA_Tbl_PayrollLeave(MonthClosure_Id, Employee_Auto_Id, Leave_FromDate, Leave_Todate, LeaveType, NoOfDays) values(@M, @E, '2025-01-06', '2025-01-07', 'CL', 2), " +
            "(@M, @E, '2025-01-20', '2025-01-20', 'SL', 1)", ("@M", closure), ("@E", employee));
        DataSet leave = closures.PayrollByLeave("", closure, "Administrator", company, "D", "1");
        Assert.Equal(2, leave.Tables[0].Rows.Count);
        var xml = new StringWriter();
        // The second table, written as XML, is what UpdateFlagFTPUpload takes to mark those leave
        // rows as uploaded.
        leave.Tables[1].WriteXml(xml);
        closures.UpdateFlagFTPUpload(xml.ToString());
        DataSet again = closures.PayrollByLeave("", closure, "Administrator", company, "D", "1");
        // With the last argument "1" flagged rows are no longer given, while the second table
        // still lists both.
        Assert.Equal(0, again.Tables[0].Rows.Count);
        Assert.Equal(2, again.Tables[1].Rows.Count);
        // With "0" the flag is ignored and both rows come back.
        Assert.Equal(2, closures.PayrollByLeave("", closure, "Administrator", company, "D", "0").Tables[0].Rows.Count);
        // S sums the employee's days, 2 plus 1 giving 3.
        Assert.Equal(3m, Convert.ToDecimal(closures.PayrollByLeave("", closure, "Administrator", company, "S", "1").Tables[0].Rows[0]["NoOfDays"]));
    }

    [Fact]
    public void SavingTheFieldsAgainReplacesThemAndTheFormatsAreKeptOncePerOption()
    {
        int company = Company(out string name);
        export.InsertUpdateCustomFormatForExportData("OT", "dd/MM/yyyy", "HH:mm", "dd/MM/yyyy HH:mm", "Root", "Row", "S", company);
        // A second save for the same option, data kind and company replaces the first format
        // instead of adding a row.
        export.InsertUpdateCustomFormatForExportData("OT", "yyyy-MM-dd", "HH:mm", "dd/MM/yyyy HH:mm", "Payroll", "Employee", "S", company);
        DataRow format = Assert.Single(export.GetCustomFormatsForExportData("OT", "S", company).Tables[0].Rows.Cast<DataRow>());
        Assert.Equal("yyyy-MM-dd", format["DateFormat"]);
        Assert.Equal("Employee", format["XML_FirstChildTag"]);
        // Formats are kept per summarized or daily kind, so D finds none of the S format.
        Assert.Equal(0, export.GetCustomFormatsForExportData("OT", "D", company).Tables[0].Rows.Count);
        var fields = new DataTable();
        foreach (string c in new[] { "OptionType", "FieldName", "UserDefinedFieldName", "FieldType", "DataType", "CompanyID" }) fields.Columns.Add(c);
        fields.Rows.Add("OT", "employee_code", "Code", "", "S", company);
        export.Insert_CustomFieldData(fields);
        // Deleting by option before inserting again leaves one row, where two inserts alone would
        // not.
        export.DeleteCustomDataBasedOnOptionType("OT", "S", company);
        export.Insert_CustomFieldData(fields);
        DataRow field = Assert.Single(export.GetCustomFieldNamesForExportData("OT", "S", company).Tables[0].Rows.Cast<DataRow>());
        // An empty field type is saved as Normal.
        Assert.Equal("Normal", field["FieldType"]);
        Assert.Equal("Code", field["column_name"]);
    }
}
