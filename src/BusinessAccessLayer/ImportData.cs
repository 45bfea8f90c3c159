using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DataAccessLayer;

/// <summary>The employee import: a workbook read through OLE DB, its rows checked and added as employees, the rows that could not be added kept to be mended.</summary>
public partial class ImportData
{
    // The advanced template's fields as the import page's grid and the kept rows (TA_Tbl_ImportMaster) hold them, in the grid's order.
    static readonly string[] Fields = ("Emp_FirstName Emp_MiddleName Emp_LastName Father_Name Mother_Name DateOfBirth DateOfBirth_Record Blood_Group Email_Id " +
        "Contact_Address Permanent_Address Phone_Number Mobile_Number Gender Marital_Status Nationality Religion Personal_EmailID Passport_No Passport_ExpiryDate " +
        "Visa_No Visa_ExpiryDate Employee_Code DateOfJoining Qualification_joiningtime Qualification_Employement CompOff_Eligible OT_Eligible Report_Exclude " +
        "Employee_Status IsDeleted Hostel Designation Grade GradeNo Employee_Type Employee_Category BasicSalary Level1 Level2 Level3 Level4 Level5 Level6 Level7 " +
        "Level8 Level9 Level10").Split(' ');

    static readonly string[] DateFormats = { "dd-MMM-yyyy", "d-MMM-yyyy", "yyyy-MM-dd", "dd/MM/yyyy", "d/M/yyyy" };

    static object By { get { return System.Web.HttpContext.Current?.Session?["EmpAutoID"] ?? DBNull.Value; } }

    public void deleteImportMasterData()
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_ImportMaster");
    }

    /// <summary>The rows of the last import that could not be added (Id, the fields, Error_Message: the faults joined by '~').</summary>
    public DataSet SelectImportErrorData()
    {
        return DBHelper.ExecuteDataSet("select * from TA_Tbl_ImportMaster order by Id");
    }

    /// <summary>The live employees' codes and cards (Employee_Code_Id, SwipeCardNo).</summary>
    public DataSet GetEmployeeInformation()
    {
        return DBHelper.ExecuteDataSet("select Employee_Auto_Id, Employee_Code_Id, SwipeCardNo from TA_Tbl_Employee where Is_Deleted=0");
    }

    /// <summary>The first sheet of a workbook (.xls, .xlsx), read through the Excel OLE DB provider: its first row names the columns, every value is text.</summary>
    public DataSet ReadExcelSheet(FileInfo file)
    {
        string connection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file.FullName + ";Extended Properties='Excel 8.0;HDR=YES;IMEX=1'";
        var ds = new DataSet();
        var sheet = new DataTable("TheData");
        using (var c = new OleDbConnection(connection))
        {
            c.Open();
            DataTable sheets = c.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
            if (sheets.Rows.Count > 0) new OleDbDataAdapter("select * from [" + sheets.Rows[0]["TABLE_NAME"] + "]", connection).Fill(sheet);
        }
        ds.Tables.Add(sheet);
        return ds;
    }

    /// <summary>Mends a kept row with what was typed into the import page's grid (the fields in the grid's order).</summary>
    public void EditImportErrorData(string id, params string[] values)
    {
        var args = new List<object> { "@Id", Convert.ToInt32(id) };
        for (int i = 0; i < Fields.Length; i++) { args.Add("@" + Fields[i]); args.Add(i < values.Length ? (values[i] ?? "").Trim() : ""); }
        DBHelper.ExecuteNonQuery("update TA_Tbl_ImportMaster set " + string.Join(", ", Fields.Select(f => f + "=@" + f)) + " where Id=@Id", args.ToArray());
    }

    /// <summary>The advanced import: checks each row of the data (a DataSet's XML, table TheData), adds the right ones as employees and keeps the others,
    /// with their faults, in place of the rows kept before. From a workbook (1) a date may also be in the sheet's own form.</summary>
    public void InsertGridMasterData(string xml, string demo, int fromWorkbook)
    {
        var ds = new DataSet();
        ds.ReadXml(new StringReader(xml));
        DataTable t = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        bool enterprise = demo == "Enterprise";
        deleteImportMasterData();
        var codes = new HashSet<string>(Existing("Employee_Code_Id"), StringComparer.OrdinalIgnoreCase);
        var cards = new HashSet<string>(Existing("SwipeCardNo"), StringComparer.OrdinalIgnoreCase);
        foreach (DataRow row in t.Rows)
        {
            var v = Fields.Concat(new[] { "Card_Number" }).ToDictionary(f => f, f => Value(row, f), StringComparer.OrdinalIgnoreCase);
            List<string> faults = Check(v, enterprise, fromWorkbook == 1, codes, cards);
            if (faults.Count > 0)
            {
                var args = new List<object> { "@Error_Message", string.Join("~", faults) };
                foreach (var f in v) { args.Add("@" + f.Key); args.Add(f.Value); }
                DBHelper.ExecuteNonQuery("insert into TA_Tbl_ImportMaster(" + string.Join(", ", v.Keys) + ", Error_Message) values(" +
                    string.Join(", ", v.Keys.Select(k => "@" + k)) + ", @Error_Message)", args.ToArray());
                continue;
            }
            codes.Add(v["Employee_Code"]);
            if (v["Card_Number"] != "") cards.Add(v["Card_Number"]);
            var levels = Enumerable.Range(1, 10).Select(i => v["Level" + i]).TakeWhile(n => n != "").ToList();
            AddEmployee(levels, v["Designation"], new Dictionary<string, object> {
                { "Employee_Name", v["Emp_FirstName"] }, { "Employee_MiddleName", v["Emp_MiddleName"] }, { "Employee_LastName", v["Emp_LastName"] },
                { "Father_Name", v["Father_Name"] }, { "Mother_Name", v["Mother_Name"] }, { "DateofBirth", Date(v["DateOfBirth"], fromWorkbook == 1) },
                { "DateofBirth_Record", Date(v["DateOfBirth_Record"], fromWorkbook == 1) }, { "Blood_Group", v["Blood_Group"] }, { "Email_Id", v["Email_Id"] },
                { "Contact_Address", v["Contact_Address"] }, { "Permanent_Address", v["Permanent_Address"] }, { "Phone_Number", v["Phone_Number"] },
                { "Mobile_Number", v["Mobile_Number"] }, { "Gender", v["Gender"] }, { "Marital_Status", v["Marital_Status"] }, { "Nationality", v["Nationality"] },
                { "Religion_Id", DBHelper.ExecuteScalar("select Religion_Id from TA_Tbl_Religion where Religion_Name=@N and Is_Deleted=0 limit 1", "@N", v["Religion"]) },
                { "Personal_MailId", v["Personal_EmailID"] }, { "Passport_No", v["Passport_No"] }, { "Passport_ExpiryDate", Date(v["Passport_ExpiryDate"], fromWorkbook == 1) },
                { "Visa_No", v["Visa_No"] }, { "Visa_ExpiryDate", Date(v["Visa_ExpiryDate"], fromWorkbook == 1) }, { "Employee_Code_Id", v["Employee_Code"] },
                { "Date_Of_Joining", Date(v["DateOfJoining"], fromWorkbook == 1) }, { "Qual_JoiningTime", v["Qualification_joiningtime"] },
                { "Qual_Employment", v["Qualification_Employement"] }, { "CompOff_Eligible", v["CompOff_Eligible"] == "1" }, { "OT_Eligible", v["OT_Eligible"] == "1" },
                { "Report_Exclude", v["Report_Exclude"] == "1" }, { "Is_Active", v["Employee_Status"] != "0" }, { "Is_Deleted", v["IsDeleted"] == "1" },
                { "Hostel", v["Hostel"] == "1" }, { "Grade_Level", enterprise ? Grade(v["Grade"], v["GradeNo"]) : DBNull.Value },
                { "Type_Id", Named("TA_Tbl_EmployeeType", "TypeId", "TypeName", v["Employee_Type"]) },
                { "Category_Id", Named("TA_Tbl_EmployeeCategory", "CategoryId", "CategoryName", v["Employee_Category"]) },
                { "Basic_Salary", Number(v["BasicSalary"]) }, { "SwipeCardNo", v["Card_Number"] == "" ? null : v["Card_Number"] } });
        }
    }

    /// <summary>The simple import (0: first name, card, employee ID, date of joining, designation, a column, then the units from the top level down):
    /// refuses the whole sheet, naming the first fault, when a date of joining can't be read or a code or card is taken; else adds every row.
    /// The advanced import (1) goes through InsertGridMasterData.</summary>
    public void InsertMasterDataEnterPrise(DataSet ds, bool applnMode, int importType)
    {
        DataTable t = ds.Tables[0];
        if (importType == 1)
        {
            var xml = new StringWriter();
            t.WriteXml(xml);
            InsertGridMasterData(xml.ToString(), "", 1);
            return;
        }
        int levelCount = Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Level"));
        var codes = new HashSet<string>(Existing("Employee_Code_Id"), StringComparer.OrdinalIgnoreCase);
        var cards = new HashSet<string>(Existing("SwipeCardNo"), StringComparer.OrdinalIgnoreCase);
        foreach (DataRow row in t.Rows)
        {
            if (!Date(Value(row, "DateOfJoining"), true).HasValue)
                throw new FormatException("Please check the Date Of Joining Format (dd-MMM-yyyy) of " + Value(row, "Emp_FirstName"));
            if (codes.Contains(Value(row, "Employee_ID"))) throw new InvalidOperationException("Employee code Id " + Value(row, "Employee_ID") + " is duplicated");
            if (cards.Contains(Value(row, "Card_Number"))) throw new InvalidOperationException("Card Number " + Value(row, "Card_Number") + " is duplicated");
        }
        foreach (DataRow row in t.Rows)
        {
            var levels = Enumerable.Range(6, Math.Max(0, Math.Min(levelCount, t.Columns.Count - 6))).Select(i => Convert.ToString(row[i]).Trim()).TakeWhile(n => n != "").ToList();
            AddEmployee(levels, Value(row, "Designation"), new Dictionary<string, object> {
                { "Employee_Name", Value(row, "Emp_FirstName") }, { "Employee_Code_Id", Value(row, "Employee_ID") }, { "SwipeCardNo", Value(row, "Card_Number") },
                { "Email_Id", Value(row, "Email_Id") }, { "Date_Of_Joining", Date(Value(row, "DateOfJoining"), true) }, { "Is_Active", true } });
        }
    }

    /// <summary>What is wrong with an advanced row (the messages the import page's grid marks the fields by); none: it can be added.</summary>
    static List<string> Check(Dictionary<string, string> v, bool enterprise, bool loose, HashSet<string> codes, HashSet<string> cards)
    {
        var faults = new List<string>();
        Action<string, string> required = (f, message) => { if (v[f] == "") faults.Add(message); };
        Action<string, string> date = (f, name) => { if (v[f] != "" && !Date(v[f], loose).HasValue) faults.Add("Please check the " + name + " Format (dd-MMM-yyyy)"); };
        Action<string, string> mail = (f, message) => { if (v[f] != "" && !Regex.IsMatch(v[f], @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) faults.Add(message); };
        required("Emp_FirstName", "Please fill Employee First Name");
        required("DateOfBirth", "Please fill Date Of Birth");
        date("DateOfBirth", "Date Of Birth");
        date("DateOfBirth_Record", "Date Of Birth Record");
        required("Contact_Address", "Please fill Contact Address");
        mail("Email_Id", "Please Enter the valid Email ID");
        mail("Personal_EmailID", "Please Enter the valid Personal Email ID");
        required("Gender", "Please fill Gender");
        if (v["Gender"] != "" && v["Gender"] != "Male" && v["Gender"] != "Female") faults.Add("Gender should be either Male or Female");
        required("Employee_Code", "Please fill Employee Code");
        if (v["Employee_Code"] != "" && codes.Contains(v["Employee_Code"])) faults.Add("Duplicated Employee_Code");
        if (v["Card_Number"] != "" && cards.Contains(v["Card_Number"])) faults.Add("Duplicated Card_Number");
        required("DateOfJoining", "Please fill Date Of Joining");
        date("DateOfJoining", "Date Of Joining");
        date("Passport_ExpiryDate", "Passport Expiry Date");
        date("Visa_ExpiryDate", "Visa Expiry Date");
        required("Designation", "Please fill Designation");
        required("Employee_Type", "Please fill Employee Type");
        required("Employee_Category", "Please fill Employee Category");
        required("Level1", "Please fill Oraganization Level");
        foreach (string f in new[] { "CompOff_Eligible", "OT_Eligible", "Report_Exclude", "Employee_Status", "IsDeleted", "Hostel" })
            if (v[f] != "" && v[f] != "0" && v[f] != "1") faults.Add(f + " should be either 0 or 1");
        if (enterprise)
        {
            required("Grade", "Please fill Grade");
            required("GradeNo", "Please fill GradeNo");
            object level = DBHelper.ExecuteScalar("select Grade_Level from TA_Tbl_Grade where Grade_Name=@N and Is_Deleted=0 limit 1", "@N", v["Grade"]);
            if (level != null && v["GradeNo"] != "" && Convert.ToString(level) != v["GradeNo"]) faults.Add("Grade " + v["Grade"] + " has different Grade Level");
        }
        return faults;
    }

    /// <summary>Adds an employee in the unit that the names lead to from the top level down (each unit, and the designation in the company, made when missing).</summary>
    static void AddEmployee(List<string> levels, string designation, Dictionary<string, object> values)
    {
        int unit = 0, company = 0;
        DataTable types = DBHelper.ExecuteDataTable("select Level_Id from TA_Tbl_Level order by Level_Id");
        for (int i = 0; i < levels.Count; i++)
        {
            object id = DBHelper.ExecuteScalar("select Level_Id from TA_Tbl_OrgLevel where Parent_Id=@P and Level_Name=@N and Is_Deleted=0 limit 1", "@P", unit, "@N", levels[i]);
            unit = id != null ? Convert.ToInt32(id) : Convert.ToInt32(DBHelper.ExecuteScalar("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type, Modified_By) " +
                "values(@P, @N, @T, @By); select last_insert_id()", "@P", unit, "@N", levels[i], "@T", i < types.Rows.Count ? types.Rows[i][0] : i + 1, "@By", Convert.ToString(By)));
            if (i == 0) company = unit;
        }
        object title = DBHelper.ExecuteScalar("select TitleId from TA_Tbl_Title where TitleName=@N and CompanyId=@C and Is_Deleted=0 limit 1", "@N", designation, "@C", company)
            ?? DBHelper.ExecuteScalar("insert into TA_Tbl_Title(TitleName, CompanyId, Modified_By, Modified_Date) values(@N, @C, @By, now()); select last_insert_id()",
                "@N", designation, "@C", company, "@By", By);
        values["Level_Id"] = unit == 0 ? (object)DBNull.Value : unit;
        values["Title_Id"] = title;
        values["Title_EffDate"] = values["Level_EffDate"] = values["Date_Of_Joining"];
        values["Modified_By"] = By;
        var args = new List<object>();
        foreach (var v in values) { args.Add("@" + v.Key); args.Add(v.Value is string && (string)v.Value == "" ? null : v.Value); }
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_Employee(" + string.Join(", ", values.Keys) + ", Modified_Date) values(" +
            string.Join(", ", values.Keys.Select(k => "@" + k)) + ", now())", args.ToArray());
    }

    /// <summary>The id of the live lookup row with the name, added when there is none; no name: none.</summary>
    static object Named(string table, string idColumn, string nameColumn, string name)
    {
        if (name == "") return DBNull.Value;
        return DBHelper.ExecuteScalar("select " + idColumn + " from " + table + " where " + nameColumn + "=@N and Is_Deleted=0 limit 1", "@N", name)
            ?? DBHelper.ExecuteScalar("insert into " + table + "(" + nameColumn + ", Modified_By, Modified_Date) values(@N, @By, now()); select last_insert_id()", "@N", name, "@By", By);
    }

    /// <summary>The grade level of an enterprise row: the grade is added when it is new.</summary>
    static object Grade(string name, string level)
    {
        int value;
        if (!int.TryParse(level, out value)) return DBNull.Value;
        if (DBHelper.ExecuteScalar("select Grade_ID from TA_Tbl_Grade where Grade_Name=@N and Is_Deleted=0 limit 1", "@N", name) == null)
            DBHelper.ExecuteNonQuery("insert into TA_Tbl_Grade(Grade_Name, Grade_Level, Modified_By, Modified_Date) values(@N, @L, @By, now())", "@N", name, "@L", value, "@By", By);
        return value;
    }

    static IEnumerable<string> Existing(string column)
    {
        return DBHelper.ExecuteDataTable("select " + column + " from TA_Tbl_Employee where Is_Deleted=0 and ifnull(" + column + ",'')<>''").Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0]));
    }

    /// <summary>A field of a row as trimmed text; a column the row lacks: empty.</summary>
    static string Value(DataRow row, string column)
    {
        return row.Table.Columns.Contains(column) ? Convert.ToString(row[column]).Trim() : "";
    }

    /// <summary>A date as the templates write it (dd-MMM-yyyy; also yyyy-MM-dd, dd/MM/yyyy); loose: also as a sheet shows a date cell. None: not a date.</summary>
    static DateTime? Date(string text, bool loose)
    {
        DateTime value;
        if (DateTime.TryParseExact((text ?? "").Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
            || (loose && DateTime.TryParse((text ?? "").Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out value)))
            return value.Date;
        return null;
    }

    static double Number(string text)
    {
        double value;
        return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value) ? value : 0;
    }
}
