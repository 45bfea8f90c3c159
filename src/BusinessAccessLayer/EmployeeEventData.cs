using System;
using System.Data;
using DataAccessLayer;

/// <summary>Employee events: log-in and log-out times, the demo type chosen at the gate.</summary>
public partial class EmployeeEventData
{
    public DataSet GetLastLoginTime(string loginName)
    {
        return DBHelper.ExecuteDataSet("select Last_Login_Time as LastLoginTime, Last_Logout_Time as LastLogoutTime from TA_Tbl_Login where Login_Name=@Login", "@Login", loginName);
    }

    public void InsertUpdateLastLogin(string loginName)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Login set Last_Login_Time=now() where Login_Name=@Login", "@Login", loginName);
    }

    public void InsertUpdateLastLogout(string loginName)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Login set Last_Logout_Time=now() where Login_Name=@Login", "@Login", loginName);
    }

    public void InsertandUpdateDemoType(string demoType)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_Settings(Setting_Name, Setting_Value) values('DemoType', @Type)", "@Type", demoType);
    }

    /// <summary>The live states of a country (ID, Title).</summary>
    public DataSet SelectStates(int countryId)
    {
        return DBHelper.ExecuteDataSet("select Lookup_Id as ID, Lookup_Name as Title from TA_Tbl_Lookup where Lookup_Type=2 and Parent_Id=@Id and Is_Deleted=0 order by Lookup_Name", "@Id", countryId);
    }

    /// <summary>The live cities of a state (ID, Title).</summary>
    public DataSet SelectCities(int stateId)
    {
        return DBHelper.ExecuteDataSet("select Lookup_Id as ID, Lookup_Name as Title from TA_Tbl_Lookup where Lookup_Type=3 and Parent_Id=@Id and Is_Deleted=0 order by Lookup_Name", "@Id", stateId);
    }

    /// <summary>The live employee categories (CategoryId, CategoryName) for the lists.</summary>
    public DataSet SelectCategoryDetailsEmployee(string employeeId)
    {
        return DBHelper.ExecuteDataSet("select CategoryId, CategoryName from TA_Tbl_EmployeeCategory where Is_Deleted=0 order by CategoryName");
    }

    /// <summary>The live employee types (TypeId, TypeName) for the lists.</summary>
    public DataSet SelectTypeDetailsEmployee(string employeeId)
    {
        return DBHelper.ExecuteDataSet("select TypeId, TypeName from TA_Tbl_EmployeeType where Is_Deleted=0 order by TypeName");
    }

    /// <summary>The live designations of every company, each name once (TitleId, TitleName).</summary>
    public DataSet select_CommonDesignation()
    {
        return DBHelper.ExecuteDataSet("select min(TitleId) as TitleId, TitleName from TA_Tbl_Title where Is_Deleted=0 group by TitleName order by TitleName");
    }

    // The employee pages (list, add, view, modify) and their checks.

    /// <summary>Names reach the business methods with their quotes doubled for SQL text; parameters take them plain.</summary>
    static string Plain(string name)
    {
        return (name ?? "").Trim().Replace("''", "'");
    }

    /// <summary>A date the pages give as yyyy-MM-dd (or another date text) for a parameter; empty or unreadable: NULL.</summary>
    static object Day(string date)
    {
        DateTime value;
        if (DateTime.TryParseExact((date ?? "").Trim(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value)
            || DateTime.TryParse((date ?? "").Trim(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value))
            return value.Date;
        return DBNull.Value;
    }

    /// <summary>The first name, middle and last names of an employee row (alias e) as one name.</summary>
    const string FullName = "concat_ws(' ', e.Employee_Name, nullif(e.Employee_MiddleName,''), nullif(e.Employee_LastName,''))";

    /// <summary>The SQL that finds the top unit (the company) of the unit @Level.</summary>
    const string CompanyOf = "(with recursive c as (select Level_Id, Parent_Id, 0 as Depth from TA_Tbl_OrgLevel where Level_Id=@Level union all " +
        "select o.Level_Id, o.Parent_Id, c.Depth+1 from TA_Tbl_OrgLevel o join c on o.Level_Id=c.Parent_Id where c.Depth<50) select Level_Id from c order by Depth desc limit 1)";

    /// <summary>The employee list: live employees (deleted ones too for SuperAdmin) that match the filters: name and code (parts), the unit chosen
    /// (and the units under it), card status ("Exists"/"NotExists", with the card number typed), status (1 active, 2 inactive), category, type and
    /// gender ("Both": any); a group of individual users sees only the user. Level rights ("0" or empty: every unit) limit the units.</summary>
    public DataSet Search_EmployeeDetailsbyName(string name, string code, string userGroupName, string levelRights, string gradeLevel, string swipeOption,
        string swipeCardNo, short parentLevelId, int employeeId, bool applnMode, int status, int categoryId, int typeId, string gender, int empAutoId)
    {
        return DBHelper.ExecuteDataSet(
            "with recursive u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where Level_Id=@Parent union all " +
            "select o.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel o join u on o.Parent_Id=u.Level_Id where u.Depth<50) " +
            "select e.Employee_Auto_Id as Employee_Id, " + FullName + " as Employee_Name, e.Employee_Code_Id, t.TitleName as Designation, o.Level_Name as LevelName, " +
            "if(e.Is_Active=1,'Active','Inactive') as Employee_Status, if(e.Is_Deleted=1,'True','False') as IsDeleted, e.SwipeCardNo, e.Email_Id " +
            "from TA_Tbl_Employee e left join TA_Tbl_Title t on t.TitleId=e.Title_Id left join TA_Tbl_OrgLevel o on o.Level_Id=e.Level_Id " +
            "where (e.Is_Deleted=0 or @Group='SuperAdmin') and " + FullName + " like concat('%',@Name,'%') and e.Employee_Code_Id like concat('%',@Code,'%') " +
            "and (@Parent<=0 or e.Level_Id in (select Level_Id from u)) and (@Rights in ('0','') or find_in_set(e.Level_Id, @Rights)) " +
            "and (@Swipe<>'Exists' or (ifnull(e.SwipeCardNo,'')<>'' and e.SwipeCardNo like concat('%',@Card,'%'))) and (@Swipe<>'NotExists' or ifnull(e.SwipeCardNo,'')='') " +
            "and (@Status=0 or e.Is_Active=(@Status=1)) and (@Category<=0 or e.Category_Id=@Category) and (@Type<=0 or e.Type_Id=@Type) " +
            "and (ifnull(@Gender,'Both') in ('Both','') or e.Gender=@Gender) " +
            "and (ifnull((select IndividualUsers from TA_Tbl_UserGroup where GroupName=@Group limit 1),0)<>1 or e.Employee_Auto_Id=@Self) order by Employee_Name",
            "@Name", Plain(name), "@Code", (code ?? "").Trim(), "@Group", userGroupName ?? "", "@Rights", levelRights ?? "", "@Swipe", swipeOption ?? "",
            "@Card", Plain(swipeCardNo), "@Parent", (int)parentLevelId, "@Status", status, "@Category", categoryId, "@Type", typeId, "@Gender", gender, "@Self", empAutoId);
    }

    /// <summary>How much holds on to the employee (a login, employees who report to them or whose leave they sanction): while any does, it can't be deleted.</summary>
    public int CountEmployee(int employeeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select (select count(*) from TA_Tbl_Login where Employee_Auto_Id=@Id) + " +
            "(select count(*) from TA_Tbl_Employee where Employee_Auto_Id<>@Id and (Reporting_To=@Id or Leave_Sanc_Authority=@Id))", "@Id", employeeId));
    }

    /// <summary>Deletes the comma separated employees: "TemporaryDelete" marks them deleted, "Restore" brings them back, "PermanentDelete" removes them and their family and leave rows.</summary>
    public void delete_Employees(string employeeIds, string mode, int modifiedBy, bool applnMode)
    {
        string ids = (employeeIds ?? "").Replace(" ", "");
        if (mode == "PermanentDelete")
            DBHelper.ExecuteNonQuery("delete from TA_Tbl_EmployeeFamily where find_in_set(Employee_Auto_Id, @Ids); delete from TA_Tbl_EmpLeavePolicyDetails where find_in_set(Employee_Auto_Id, @Ids); " +
                "delete from TA_Tbl_EmpLeavePolicy where find_in_set(Employee_Auto_Id, @Ids); delete from TA_Tbl_EmpLeaveBalance where find_in_set(Employee_Auto_Id, @Ids); " +
                "delete from TA_Tbl_YearClosure where find_in_set(Employee_Auto_Id, @Ids); delete from TA_Tbl_Employee where find_in_set(Employee_Auto_Id, @Ids)", "@Ids", ids);
        else
            DBHelper.ExecuteNonQuery("update TA_Tbl_Employee set Is_Deleted=@Deleted, Modified_By=@By, Modified_Date=now() where find_in_set(Employee_Auto_Id, @Ids)",
                "@Ids", ids, "@Deleted", mode != "Restore", "@By", modifiedBy);
    }

    /// <summary>An employee's code and status (Employee_Code_Id, Employee_Status), to check a restore.</summary>
    public DataSet GetEmployeesDetailsForDuplicationChecking(string employeeId)
    {
        return DBHelper.ExecuteDataSet("select Employee_Code_Id, Is_Active as Employee_Status from TA_Tbl_Employee where Employee_Auto_Id=@Id", "@Id", Convert.ToInt32(employeeId));
    }

    /// <summary>How many live employees of the company that the unit belongs to (0: of any company) have the code.</summary>
    public int CheckDuplicateEmployeeCode(string code, int levelId, bool applnMode)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "with recursive c as (select Level_Id, Parent_Id, 0 as Depth from TA_Tbl_OrgLevel where Level_Id=@Level union all " +
            "select o.Level_Id, o.Parent_Id, c.Depth+1 from TA_Tbl_OrgLevel o join c on o.Level_Id=c.Parent_Id where c.Depth<50), " +
            "top as (select Level_Id from c order by Depth desc limit 1), " +
            "u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where Level_Id in (select Level_Id from top) union all " +
            "select o.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel o join u on o.Parent_Id=u.Level_Id where u.Depth<50) " +
            "select count(*) from TA_Tbl_Employee where Is_Deleted=0 and Employee_Code_Id=@Code and (@Level<=0 or Level_Id in (select Level_Id from u))",
            "@Code", (code ?? "").Trim(), "@Level", levelId));
    }

    /// <summary>How many other live employees have the code.</summary>
    public int CheckDuplicateEmployeeCodeupdate(string code, int employeeId, bool applnMode)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Employee where Is_Deleted=0 and Employee_Code_Id=@Code and Employee_Auto_Id<>@Id",
            "@Code", (code ?? "").Trim(), "@Id", employeeId));
    }

    /// <summary>How many live employees carry the card: "Add" all of them, "Modify" all but the employee; none for an empty card.</summary>
    public int CheckDuplicateEmployeeSwipeCardAddupdate(string swipeCardNo, string employeeId, string type)
    {
        int id = type == "Modify" ? Convert.ToInt32(string.IsNullOrEmpty(employeeId) ? "0" : employeeId) : 0;
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Employee where Is_Deleted=0 and @Card<>'' and SwipeCardNo=@Card and Employee_Auto_Id<>@Id",
            "@Card", (swipeCardNo ?? "").Trim(), "@Id", id));
    }

    /// <summary>How many other live employees (all of them for a new one, id 0) have the mail address.</summary>
    public int CheckDuplicateEmailID(string tag, int employeeId, string emailId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Employee where Is_Deleted=0 and @Mail<>'' and Email_Id=@Mail and Employee_Auto_Id<>@Id",
            "@Mail", (emailId ?? "").Trim(), "@Id", employeeId));
    }

    /// <summary>The user groups for the employee pages (groupId, groupName).</summary>
    public DataSet select_Usergroupdetails()
    {
        return DBHelper.ExecuteDataSet("select UserGroup_Id as groupId, GroupName as groupName from TA_Tbl_UserGroup order by GroupName");
    }

    /// <summary>The live countries (ID, Title).</summary>
    public DataSet SelectCountries()
    {
        return DBHelper.ExecuteDataSet("select Lookup_Id as ID, Lookup_Name as Title from TA_Tbl_Lookup where Lookup_Type=1 and Is_Deleted=0 order by Lookup_Name");
    }

    /// <summary>The live religions (Id, Name).</summary>
    public DataSet SelectReligion()
    {
        return DBHelper.ExecuteDataSet("select Religion_Id as Id, Religion_Name as Name from TA_Tbl_Religion where Is_Deleted=0 order by Religion_Id");
    }

    /// <summary>The entrances: the terminals (Entrance_Name, Terminal_ReaderID).</summary>
    public DataSet LoadInEntrance()
    {
        return DBHelper.ExecuteDataSet("select ifnull(Terminal_Name, Terminal_ReaderID) as Entrance_Name, Terminal_ReaderID from TA_Tbl_Terminal where IsDeleted=0 order by Entrance_Name");
    }

    /// <summary>Keeps the entrance of the employee with the code (reader "0": none).</summary>
    public void Insert_EmployeeEntranceDetails(string employeeCode, int readerId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_EmployeeEntrance where Employee_Code_Id=@Code; " +
            "insert into TA_Tbl_EmployeeEntrance(Employee_Code_Id, Terminal_ReaderID) select @Code, @Reader from dual where @Reader<>'0'",
            "@Code", (employeeCode ?? "").Trim(), "@Reader", Convert.ToString(readerId));
    }

    /// <summary>The live titles (TitleId, TitleName) of the company that the unit is or stands under.</summary>
    public DataSet select_Designationdetails(int levelId)
    {
        return DBHelper.ExecuteDataSet("select TitleId, TitleName from TA_Tbl_Title where Is_Deleted=0 and CompanyId=" + CompanyOf + " order by TitleName", "@Level", levelId);
    }

    /// <summary>Who may be chosen as the reporting person or leave sanctioning authority for a title: the live employees (Employee_Id, Employee_FirstName).</summary>
    public DataSet SelectReportingPerson(int designationId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Auto_Id as Employee_Id, " + FullName + " as Employee_FirstName from TA_Tbl_Employee e where e.Is_Deleted=0 order by Employee_FirstName");
    }

    /// <summary>How many live employee categories and types work flexible timings: with none, the pages hide the employee's flexible timing choice.</summary>
    public int SelectFlexibleEmployeeDetails(int companyId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select (select count(*) from TA_Tbl_EmployeeCategory where Is_Deleted=0 and IsFlexible=1) + " +
            "(select count(*) from TA_Tbl_EmployeeType where Is_Deleted=0 and IsFlexible=1)"));
    }

    /// <summary>How many live leave policies with the id are for employees of this category, type, gender and religion (a policy's 0 / 'Both': anyone).</summary>
    public int ValidateLeavePolicyByFilters(int categoryId, int typeId, string gender, int religionId, int policyId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeavePolicy where Policy_Id=@Policy and Is_Deleted=0 and (Category_Id=0 or Category_Id=@Category) " +
            "and (Type_Id=0 or Type_Id=@Type) and (Gender='Both' or Gender=@Gender) and (Religion_Id=0 or Religion_Id=@Religion)",
            "@Policy", policyId, "@Category", categoryId, "@Type", typeId, "@Gender", (gender ?? "").Trim(), "@Religion", religionId));
    }

    static readonly string EmployeeColumns = "Level_Id, UserGroup_Ids, Title_Id, Bus_Id, Employee_Name, Employee_MiddleName, Employee_LastName, Father_Name, Mother_Name, " +
        "DateofBirth, DateofBirth_Record, Blood_Group, Email_Id, Contact_Address, Permanent_Address, Phone_Number, Mobile_Number, Gender, Marital_Status, Nationality, " +
        "Religion_Id, Photo, Personal_MailId, Passport_No, Passport_ExpiryDate, Visa_No, Visa_ExpiryDate, Vehicle_Type, Vehicle_No, Anniversary_Date, City_Id, District, " +
        "State_Id, Country_Id, Spouse_No, Children_No, Employee_Code_Id, Date_Of_Joining, Reporting_To, Leave_Sanc_Authority, Prev_Experience, Basic_Salary, Hostel, " +
        "User_Name, Emp_Password, Qual_JoiningTime, Qual_Employment, OutDoorJob, CompOff_Eligible, OT_Eligible, ESI_Eligible, PF_Eligible, Report_Exclude, Is_Active, " +
        "SwipeCardNo, Category_Id, Type_Id, Modified_By, Basic_Salary_EffDate, Title_EffDate, Level_EffDate, Category_EffDate, Type_EffDate, Is_Flexible, InActive_Date, " +
        "CustomField1, CustomField2, CustomField3, CustomField4, CustomField5";

    /// <summary>The employee columns' values in the order of EmployeeColumns, as name/value pairs (@P0, @P1, ...); a 0 id is kept as none.</summary>
    static object[] EmployeeValues(params object[] values)
    {
        var args = new object[values.Length * 2];
        for (int i = 0; i < values.Length; i++)
        {
            object v = values[i];
            if (v is int && (int)v == 0 && (i == 0 || i == 2 || i == 3 || i == 20 || i == 30 || i == 32 || i == 33 || i == 38 || i == 39 || i == 55 || i == 56)) v = DBNull.Value;
            args[2 * i] = "@P" + i;
            args[2 * i + 1] = v;
        }
        return args;
    }

    /// <summary>Adds an employee with the details of the add page.</summary>
    public void Insert_EmployeeDetails(int levelId, string userGroups, int designationId, int busId, string firstName, string middleName, string lastName,
        string fatherName, string motherName, string dateOfBirth, string dateOfBirthRecord, string bloodGroup, string emailId, string contactAddress,
        string permanentAddress, string phone, string mobile, string gender, string maritalStatus, string nationality, int religionId, byte[] photo,
        string personalMailId, string passportNo, string passportExpiry, string visaNo, string visaExpiry, string vehicleType, string vehicleNo,
        string anniversaryDate, int cityId, string district, int stateId, int countryId, int spouseNo, int childrenNo, string employeeCode, string dateOfJoining,
        int reportingTo, int leaveSancAuthority, float prevExperience, float basicSalary, bool hostel, string userName, string password, string qualJoining,
        string qualEmployment, bool outdoor, bool compOffEligible, bool otEligible, bool esiEligible, bool pfEligible, bool reportExclude, bool isActive,
        string swipeCardNo, int categoryId, int typeId, int modifiedBy, string basicSalaryEffDate, string designationEffDate, int yearSettingsId,
        string levelEffDate, string categoryEffDate, string typeEffDate, int isFlexible, string inActiveDate, string customField1, string customField2,
        string customField3, string customField4, string customField5, bool applnMode)
    {
        string[] columns = EmployeeColumns.Split(new[] { ", " }, StringSplitOptions.None);
        for (int i = 0; i < columns.Length; i++) columns[i] = "@P" + i;
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_Employee(" + EmployeeColumns + ", Modified_Date) values(" + string.Join(", ", columns) + ", now())",
            EmployeeValues(levelId, userGroups, designationId, busId, Plain(firstName), Plain(middleName), Plain(lastName), Plain(fatherName), Plain(motherName),
                Day(dateOfBirth), Day(dateOfBirthRecord), bloodGroup, emailId, contactAddress, permanentAddress, phone, mobile, (gender ?? "").Trim(), maritalStatus,
                nationality, religionId, photo, personalMailId, passportNo, Day(passportExpiry), visaNo, Day(visaExpiry), vehicleType, vehicleNo, Day(anniversaryDate),
                cityId, district, stateId, countryId, spouseNo, childrenNo, (employeeCode ?? "").Trim(), Day(dateOfJoining), reportingTo, leaveSancAuthority,
                prevExperience, basicSalary, hostel, userName, password, qualJoining, qualEmployment, outdoor, compOffEligible, otEligible, esiEligible, pfEligible,
                reportExclude, isActive, (swipeCardNo ?? "").Trim(), categoryId, typeId, modifiedBy, Day(basicSalaryEffDate), Day(designationEffDate), Day(levelEffDate),
                Day(categoryEffDate), Day(typeEffDate), isFlexible, isActive ? DBNull.Value : Day(inActiveDate), customField1, customField2, customField3, customField4, customField5));
    }

    /// <summary>Saves the details of the modify page; without a new photo (null) the stored one stays.</summary>
    public void update_Employeedetails(int employeeId, int levelId, string userGroups, int designationId, int busId, string firstName, string middleName,
        string lastName, string fatherName, string motherName, string dateOfBirth, string dateOfBirthRecord, string bloodGroup, string emailId,
        string contactAddress, string permanentAddress, string phone, string mobile, string gender, string maritalStatus, string nationality, int religionId,
        byte[] photo, string personalMailId, string passportNo, string passportExpiry, string visaNo, string visaExpiry, string vehicleType, string vehicleNo,
        string anniversaryDate, int cityId, string district, int stateId, int countryId, int spouseNo, int childrenNo, string employeeCode, string dateOfJoining,
        int reportingTo, int leaveSancAuthority, float prevExperience, float basicSalary, bool hostel, string userName, string password, string qualJoining,
        string qualEmployment, int outdoor, int compOffEligible, int otEligible, int esiEligible, int pfEligible, int reportExclude, int isActive,
        string swipeCardNo, int categoryId, int typeId, int modifiedBy, string basicSalaryEffDate, string designationEffDate, int yearSettingsId,
        string levelEffDate, string categoryEffDate, string typeEffDate, int isFlexible, string inActiveDate, string customField1, string customField2,
        string customField3, string customField4, string customField5, bool applnMode)
    {
        string[] columns = EmployeeColumns.Split(new[] { ", " }, StringSplitOptions.None);
        for (int i = 0; i < columns.Length; i++) columns[i] = columns[i] == "Photo" ? "Photo=ifnull(@P" + i + ", Photo)" : columns[i] + "=@P" + i;
        string sets = string.Join(", ", columns);
        var args = new System.Collections.Generic.List<object>(EmployeeValues(levelId, userGroups, designationId, busId, Plain(firstName), Plain(middleName),
            Plain(lastName), Plain(fatherName), Plain(motherName), Day(dateOfBirth), Day(dateOfBirthRecord), bloodGroup, emailId, contactAddress, permanentAddress,
            phone, mobile, (gender ?? "").Trim(), maritalStatus, nationality, religionId, photo, personalMailId, passportNo, Day(passportExpiry), visaNo, Day(visaExpiry),
            vehicleType, vehicleNo, Day(anniversaryDate), cityId, district, stateId, countryId, spouseNo, childrenNo, (employeeCode ?? "").Trim(), Day(dateOfJoining),
            reportingTo, leaveSancAuthority, prevExperience, basicSalary, hostel, userName, password, qualJoining, qualEmployment, outdoor == 1, compOffEligible == 1,
            otEligible == 1, esiEligible == 1, pfEligible == 1, reportExclude == 1, isActive == 1, (swipeCardNo ?? "").Trim(), categoryId, typeId, modifiedBy,
            Day(basicSalaryEffDate), Day(designationEffDate), Day(levelEffDate), Day(categoryEffDate), Day(typeEffDate), isFlexible,
            isActive == 1 ? DBNull.Value : Day(inActiveDate), customField1, customField2, customField3, customField4, customField5));
        args.Add("@Id"); args.Add(employeeId);
        DBHelper.ExecuteNonQuery("update TA_Tbl_Employee set " + sets + ", Modified_Date=now() where Employee_Auto_Id=@Id", args.ToArray());
    }

    /// <summary>The id of the newest employee with the code in the unit: the one the add page has just saved.</summary>
    public int select_MaxEmpID(string employeeCode, int levelId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select ifnull(max(Employee_Auto_Id),0) from TA_Tbl_Employee where Employee_Code_Id=@Code and Level_Id=@Level",
            "@Code", (employeeCode ?? "").Trim(), "@Level", levelId));
    }

    /// <summary>An employee with every detail the view and modify pages show, the names of what the ids point at, and whether it is deleted (Isdeleted 'True'/'False').</summary>
    public DataSet Select_EmployeeDetailsbyId(int employeeId)
    {
        return DBHelper.ExecuteDataSet(
            "select e.Employee_Auto_Id as Employee_Id, e.Employee_Name as Employee_FirstName, e.Employee_MiddleName, e.Employee_LastName, e.Father_Name as Father_name, " +
            "e.Mother_Name as Mother_name, e.DateofBirth, e.DateofBirth_Record, e.Level_EffDate as LevelEffDate, e.Blood_Group, e.Email_Id as EmailId, e.Contact_Address, " +
            "e.Permanent_Address, e.Phone_Number, e.Mobile_Number, e.Photo, e.Gender, e.Marital_Status as Marital_status, e.Nationality, e.Religion_Id as ReligionId, " +
            "r.Religion_Name as Religion, e.Personal_MailId as Personal_mailid, e.Country_Id as country, e.State_Id as state, e.City_Id as Native_Place, " +
            "co.Lookup_Name as CountryName, st.Lookup_Name as StateName, ci.Lookup_Name as City, o.Level_Name as LevelName, e.Level_Id as LevelID, e.Is_Flexible as IsFlexible, " +
            "e.UserGroup_Ids as UserGroup_Id, (select group_concat(g.GroupName order by g.GroupName separator ', ') from TA_Tbl_UserGroup g where find_in_set(g.UserGroup_Id, e.UserGroup_Ids)) as groupName, " +
            "e.Title_Id as Designation_Id, t.TitleName, e.Title_EffDate as EDesigEffectDate, e.Reporting_To, e.Leave_Sanc_Authority, " +
            "concat_ws(' ', rp.Employee_Name, nullif(rp.Employee_MiddleName,''), nullif(rp.Employee_LastName,'')) as Reporting, " +
            "concat_ws(' ', sa.Employee_Name, nullif(sa.Employee_MiddleName,''), nullif(sa.Employee_LastName,'')) as SancAuth, e.Passport_No, e.Passport_ExpiryDate as Passport_expirydate, " +
            "e.Visa_No, e.Visa_ExpiryDate as Visa_expirydate, e.Vehicle_Type, e.Vehicle_No, e.Anniversary_Date, (select ifnull(tm.Terminal_Name, tm.Terminal_ReaderID) " +
            "from TA_Tbl_EmployeeEntrance en join TA_Tbl_Terminal tm on tm.Terminal_ReaderID=en.Terminal_ReaderID where en.Employee_Code_Id=e.Employee_Code_Id limit 1) as Entrance_Name, " +
            "e.District, e.Spouse_No, e.Children_No, e.Employee_Code_Id, e.Bus_Id, b.Route_Name as Bus, e.Date_Of_Joining as DateOfJoining, e.Prev_Experience, e.Basic_Salary, " +
            "e.Basic_Salary_EffDate as EPayEffectDate, e.Category_Id as CategoryId, c.CategoryName, e.Category_EffDate as CategoryEffDate, e.Type_Id as TypeId, ty.TypeName, " +
            "e.Type_EffDate as TypeEffDate, e.User_Name as UserName, e.Emp_Password as Emp_password, e.Qual_JoiningTime, e.Qual_Employment, e.OutDoorJob, e.OT_Eligible, " +
            "e.CompOff_Eligible, e.ESI_Eligible, e.PF_Eligible, e.Report_Exclude, e.Is_Active as Employee_Status, e.InActive_Date as InActiveDate, e.Hostel, e.SwipeCardNo, " +
            "e.CustomField1, e.CustomField2, e.CustomField3, e.CustomField4, e.CustomField5, if(e.Is_Deleted=1,'True','False') as Isdeleted " +
            "from TA_Tbl_Employee e left join TA_Tbl_Religion r on r.Religion_Id=e.Religion_Id left join TA_Tbl_Lookup co on co.Lookup_Id=e.Country_Id " +
            "left join TA_Tbl_Lookup st on st.Lookup_Id=e.State_Id left join TA_Tbl_Lookup ci on ci.Lookup_Id=e.City_Id left join TA_Tbl_OrgLevel o on o.Level_Id=e.Level_Id " +
            "left join TA_Tbl_Title t on t.TitleId=e.Title_Id left join TA_Tbl_Employee rp on rp.Employee_Auto_Id=e.Reporting_To " +
            "left join TA_Tbl_Employee sa on sa.Employee_Auto_Id=e.Leave_Sanc_Authority left join TA_Tbl_TransportRoute b on b.Id=e.Bus_Id " +
            "left join TA_Tbl_EmployeeCategory c on c.CategoryId=e.Category_Id left join TA_Tbl_EmployeeType ty on ty.TypeId=e.Type_Id where e.Employee_Auto_Id=@Id", "@Id", employeeId);
    }

    /// <summary>How many raw punches the card has: a card that has punched is not written to the terminals again.</summary>
    public int RawDataCountEmployee(string swipeCardNo)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_RawData where SwipeCardNo=@Card", "@Card", (swipeCardNo ?? "").Trim()));
    }

    /// <summary>Adds the card to a terminal database's card table (through its connection string), unless it is there.</summary>
    public void BioAdminUpdate(string connectionString, string tableName, string flag, string cardField, string swipeCardNo)
    {
        if (string.IsNullOrEmpty(swipeCardNo) || string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(cardField)) return;
        using (var connection = new System.Data.SqlClient.SqlConnection(connectionString))
        {
            connection.Open();
            var command = new System.Data.SqlClient.SqlCommand("insert into " + tableName + "(" + cardField + ") select @Card where not exists(select 1 from " + tableName +
                " where " + cardField + "=@Card)", connection);
            command.Parameters.AddWithValue("@Card", swipeCardNo.Trim());
            command.ExecuteNonQuery();
        }
    }

    /// <summary>Adds a child (relation C) or spouse (S) of an employee.</summary>
    static void InsertFamily(string relation, int employeeId, string name, string dateOfBirth, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_EmployeeFamily(Employee_Auto_Id, Relation, Name, DOB, Modified_By) values(@Emp, @Rel, @Name, @Dob, @By)",
            "@Emp", employeeId, "@Rel", relation, "@Name", (name ?? "").Trim(), "@Dob", Day(dateOfBirth), "@By", modifiedBy);
    }

    public void InsertChildrenDetails(int employeeId, string name, string dateOfBirth, int modifiedBy)
    {
        InsertFamily("C", employeeId, name, dateOfBirth, modifiedBy);
    }

    public void InsertSpouseDetails(int employeeId, string name, string dateOfBirth, int modifiedBy)
    {
        InsertFamily("S", employeeId, name, dateOfBirth, modifiedBy);
    }

    public void delete_EmployeeChildren(int employeeId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_EmployeeFamily where Employee_Auto_Id=@Emp and Relation='C'", "@Emp", employeeId);
    }

    public void delete_EmployeeSpouse(int employeeId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_EmployeeFamily where Employee_Auto_Id=@Emp and Relation='S'", "@Emp", employeeId);
    }

    /// <summary>Gives an employee a leave policy for a period.</summary>
    public void InsertLeavePolicy(int employeeId, int policyId, string fromDate, string toDate, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id, From_Date, To_Date, Modified_By) values(@Emp, @Policy, @From, @To, @By)",
            "@Emp", employeeId, "@Policy", policyId, "@From", Day(fromDate), "@To", Day(toDate), "@By", modifiedBy);
    }

    /// <summary>The newest employee leave policy's id.</summary>
    public int select_MaxEmpLeavepolicyID()
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select ifnull(max(Emp_LeavePolicy_Id),0) from TA_Tbl_EmpLeavePolicy"));
    }

    /// <summary>The id of the employee's leave policy for the period (0 when none).</summary>
    public int select_MaxEmpLeavepolicyIDUpdated(string fromDate, string toDate, int employeeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select ifnull(max(Emp_LeavePolicy_Id),0) from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@Emp and From_Date<=>@From and To_Date<=>@To",
            "@Emp", employeeId, "@From", Day(fromDate), "@To", Day(toDate)));
    }

    /// <summary>The days of a leave type under an employee's leave policy.</summary>
    public void InsertEmpLeavePolicyDetails(int employeeId, int empLeavePolicyId, int policyId, int leaveTypeId, decimal days, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_EmpLeavePolicyDetails(Emp_LeavePolicy_Id, Employee_Auto_Id, Policy_Id, LeaveType_Id, No_Of_Days, Modified_By) values(@EmpPolicy, @Emp, @Policy, @Type, @Days, @By)",
            "@EmpPolicy", empLeavePolicyId, "@Emp", employeeId, "@Policy", policyId, "@Type", leaveTypeId, "@Days", days, "@By", modifiedBy);
    }

    /// <summary>Removes an employee's leave policies and their leave type days.</summary>
    public void delete_EmployeeLeavePolicy(int employeeId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_EmpLeavePolicyDetails where Employee_Auto_Id=@Emp; delete from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@Emp", "@Emp", employeeId);
    }

    /// <summary>An employee's leave policies (Emp_LeavePolicy_Id, policy_Id, PolicyName, From_Date, To_Date), the newest first, one row per leave type of each (Emp_LeavePolicyId, LeaveType, No_Of_Days).</summary>
    public DataSet select_EmpLeavepolicyLeaveDetails(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select ep.Emp_LeavePolicy_Id, ep.Emp_LeavePolicy_Id as Emp_LeavePolicyId, ep.Policy_Id as policy_Id, p.PolicyName, ep.From_Date, ep.To_Date, " +
            "ifnull(lt.LeaveType,'') as LeaveType, ifnull(d.No_Of_Days,0) as No_Of_Days from TA_Tbl_EmpLeavePolicy ep join TA_Tbl_LeavePolicy p on p.Policy_Id=ep.Policy_Id " +
            "left join TA_Tbl_EmpLeavePolicyDetails d on d.Emp_LeavePolicy_Id=ep.Emp_LeavePolicy_Id left join TA_Tbl_LeaveType lt on lt.LeaveType_Id=d.LeaveType_Id " +
            "where ep.Employee_Auto_Id=@Emp order by ep.From_Date desc, ep.Emp_LeavePolicy_Id desc, d.LeaveType_Id", "@Emp", employeeId);
    }

    /// <summary>An employee's leave policies by period (LeavePolicy_Id, PolicyName, FromDate, ToDate), the oldest first.</summary>
    public DataSet select_EmpLeavepolicyDetails(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select ep.Policy_Id as LeavePolicy_Id, p.PolicyName, ep.From_Date as FromDate, ep.To_Date as ToDate from TA_Tbl_EmpLeavePolicy ep " +
            "join TA_Tbl_LeavePolicy p on p.Policy_Id=ep.Policy_Id where ep.Employee_Auto_Id=@Emp order by ep.From_Date, ep.Emp_LeavePolicy_Id", "@Emp", employeeId);
    }

    /// <summary>A leave policy's leave types with their yearly days (PolicyName, LeaveType_Id, LeaveType, MaxDays_applicable).</summary>
    public DataSet select_EmpLeavePolicyDetails(int policyId)
    {
        return DBHelper.ExecuteDataSet("select p.PolicyName, d.LeaveType_Id, lt.LeaveType, d.MaxDays_applicable from TA_Tbl_LeavePolicy p join TA_Tbl_LeavePolicyDetails d on d.Policy_Id=p.Policy_Id " +
            "join TA_Tbl_LeaveType lt on lt.LeaveType_Id=d.LeaveType_Id where p.Policy_Id=@Policy order by lt.LeaveType", "@Policy", policyId);
    }

    /// <summary>How many live leave applications of the employee fall in the period (dates yyyy-MM-dd or parseable): a policy period in use can't be removed.</summary>
    public int CheckLeaveAndPermissionIsExistsWhileDeleteEmpLeavePolicy(int employeeId, string fromDate, string toDate)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveApplication where Is_Deleted=0 and Employee_Auto_Id=@Emp and From_Date<=@To and To_Date>=@From",
            "@Emp", employeeId, "@From", Convert.ToDateTime(fromDate).Date, "@To", Convert.ToDateTime(toDate).Date));
    }

    /// <summary>The leave type's name and the days of it the employee has taken (LeaveType, Leave_Taken: null when none).</summary>
    public DataSet GetCurrentLeaveQuota(int employeeId, int leaveTypeId)
    {
        return DBHelper.ExecuteDataSet("select lt.LeaveType, (select sum(a.No_Of_Days) from TA_Tbl_LeaveApplication a where a.Is_Deleted=0 and a.Employee_Auto_Id=@Emp and a.LeaveType_Id=lt.LeaveType_Id) as Leave_Taken " +
            "from TA_Tbl_LeaveType lt where lt.LeaveType_Id=@Type", "@Emp", employeeId, "@Type", leaveTypeId);
    }

    public DataSet select_EmpLP(int employeeId)
    {
        return select_EmpLeavepolicyLeaveDetails(employeeId);
    }

    /// <summary>The leave type days (LeaveType_Id, No_Of_Days) of an employee's leave policies, for the year closure.</summary>
    public DataSet select_EmpLeavepolicyDetailsForUpdateYearClosure(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select LeaveType_Id, sum(No_Of_Days) as No_Of_Days from TA_Tbl_EmpLeavePolicyDetails where Employee_Auto_Id=@Emp group by LeaveType_Id", "@Emp", employeeId);
    }

    /// <summary>The live leave types (Emp_LeaveType_Id, LeaveType) for the balances carried into the year.</summary>
    public DataSet LoadLeaveType(int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("select LeaveType_Id as Emp_LeaveType_Id, LeaveType from TA_Tbl_LeaveType where Is_Deleted=0 order by LeaveType");
    }

    /// <summary>The live leave types with an employee's balance carried into the year and leave taken (0 when none kept).</summary>
    public DataSet FillLeaveTypesforEmployee(int employeeId, int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("select l.LeaveType_Id as Emp_LeaveType_Id, l.LeaveType, ifnull(b.PreviousYearBalance,0) as PreviousYearBalance, ifnull(b.NoOffLeaveAvailed,0) as NoOffLeaveAvailed " +
            "from TA_Tbl_LeaveType l left join TA_Tbl_EmpLeaveBalance b on b.LeaveType_Id=l.LeaveType_Id and b.Employee_Auto_Id=@Emp and b.YearSettings_Id=@Year " +
            "where l.Is_Deleted=0 order by l.LeaveType", "@Emp", employeeId, "@Year", yearSettingsId);
    }

    /// <summary>Keeps an employee's balance carried into the year and the leave taken of a leave type.</summary>
    public void InsertLeavetypeDetails(int employeeId, int leaveTypeId, decimal previousYearBalance, decimal leaveAvailed, int yearSettingsId)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_EmpLeaveBalance(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, PreviousYearBalance, NoOffLeaveAvailed) values(@Emp, @Type, @Year, @Bal, @Taken)",
            "@Emp", employeeId, "@Type", leaveTypeId, "@Year", yearSettingsId, "@Bal", previousYearBalance, "@Taken", leaveAvailed);
    }

    public void DeleteLeaveType(int employeeId, int yearSettingsId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_EmpLeaveBalance where Employee_Auto_Id=@Emp and YearSettings_Id=@Year", "@Emp", employeeId, "@Year", yearSettingsId);
    }

    /// <summary>Sets the employee's balance of a leave type in the active year's closure (adds it when there is none yet).</summary>
    public void InsertYearclosure(int levelId, int employeeId, int leaveTypeId, decimal balance, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_YearClosure(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, Level_Id, Balance, Modified_By) " +
            "select @Emp, @Type, YearSettings_Id, @Level, @Bal, @By from TA_Tbl_YearSettings where Is_Active=1 order by YearSettings_Id desc limit 1 " +
            "on duplicate key update Level_Id=@Level, Balance=@Bal, Modified_By=@By", "@Emp", employeeId, "@Type", leaveTypeId, "@Level", levelId, "@Bal", balance, "@By", modifiedBy);
    }

    /// <summary>As InsertYearclosure, from the modify page; a closed year's balance stays.</summary>
    public void InsertYearclosure_Modify(int levelId, int employeeId, int leaveTypeId, decimal balance, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_YearClosure(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, Level_Id, Balance, Modified_By) " +
            "select @Emp, @Type, YearSettings_Id, @Level, @Bal, @By from TA_Tbl_YearSettings where Is_Active=1 order by YearSettings_Id desc limit 1 " +
            "on duplicate key update Level_Id=if(Is_Closed,Level_Id,@Level), Balance=if(Is_Closed,Balance,@Bal), Modified_By=@By", "@Emp", employeeId, "@Type", leaveTypeId,
            "@Level", levelId, "@Bal", balance, "@By", modifiedBy);
    }

    /// <summary>Removes the employee's open year closure balances of the year, but for the comma separated leave types.</summary>
    public void DeleteYearClosureLeaveTypedetails(int employeeId, string keptLeaveTypes, int yearSettingsId, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_YearClosure where Employee_Auto_Id=@Emp and YearSettings_Id=@Year and Is_Closed=0 and not find_in_set(LeaveType_Id, @Kept)",
            "@Emp", employeeId, "@Year", yearSettingsId, "@Kept", keptLeaveTypes ?? "");
    }

    /// <summary>The live employees (Employee_Id, Employee_Code_Id, Employee_Name) of a unit and the units under it (0: every unit), for the employee filter.</summary>
    public DataSet SelectEmployeesByLevel(int level)
    {
        return DBHelper.ExecuteDataSet(
            "with recursive u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where Level_Id=@Level union all " +
            "select o.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel o join u on o.Parent_Id=u.Level_Id where u.Depth<50) " +
            "select e.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, " + FullName + " as Employee_Name from TA_Tbl_Employee e " +
            "where e.Is_Deleted=0 and (@Level<=0 or e.Level_Id in (select Level_Id from u)) order by Employee_Name", "@Level", level);
    }

    /// <summary>The log-out time of a login that the login list signs out.</summary>
    public void UpdateLastLogout(string loginName)
    {
        InsertUpdateLastLogout(loginName);
    }

    // The employee pages' spouse and children answers.

    /// <summary>An employee's spouses (Name, DOB), in the order they were added.</summary>
    public DataSet select_SpouseDetails(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select Name, DOB from TA_Tbl_EmployeeFamily where Employee_Auto_Id=@Emp and Relation='S' order by Family_Id", "@Emp", employeeId);
    }

    /// <summary>An employee's children (Name, DOB), in the order they were added.</summary>
    public DataSet select_ChildrenDetails(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select Name, DOB from TA_Tbl_EmployeeFamily where Employee_Auto_Id=@Emp and Relation='C' order by Family_Id", "@Emp", employeeId);
    }

    /// <summary>The live employees with an e-mail address in the units of a comma list and the units under them ("" or "0": every unit),
    /// matching a name and a code (parts); none for a group of individual users: Employee_Id, Employee_Code_Id, Employee_Name ("Employee Name" too), Designation, EmailId, LevelId.</summary>
    public DataSet SelectEmployeeEmailId(string nodes, string name, string code, string userGroupName, string gradeLevel)
    {
        return DBHelper.ExecuteDataSet(
            "with recursive u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where find_in_set(Level_Id, @Nodes) union all " +
            "select o.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel o join u on o.Parent_Id=u.Level_Id where u.Depth<50) " +
            "select e.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, e.Employee_Name, e.Employee_Name as `Employee Name`, t.TitleName as Designation, e.Email_Id as EmailId, e.Level_Id as LevelId " +
            "from TA_Tbl_Employee e left join TA_Tbl_Title t on t.TitleId=e.Title_Id " +
            "where e.Is_Deleted=0 and ifnull(e.Email_Id,'')<>'' and e.Employee_Name like concat('%',@Name,'%') and e.Employee_Code_Id like concat('%',@Code,'%') " +
            "and (@Nodes in ('','0') or e.Level_Id in (select Level_Id from u)) " +
            "and (ifnull((select IndividualUsers from TA_Tbl_UserGroup where GroupName=@Group limit 1),0)<>1) order by e.Employee_Name",
            "@Nodes", (nodes ?? "").Replace(" ", ""), "@Name", name ?? "", "@Code", code ?? "", "@Group", userGroupName ?? "");
    }

    /// <summary>The e-mail addresses of a comma list of employee ids, joined by ';', in one row (Email).</summary>
    public DataSet GetEmployeeEmailIds(string employeeIds)
    {
        return DBHelper.ExecuteDataSet("select ifnull(group_concat(Email_Id order by Employee_Auto_Id separator ';'),'') as Email from TA_Tbl_Employee " +
            "where find_in_set(Employee_Auto_Id, @Ids) and ifnull(Email_Id,'')<>''", "@Ids", (employeeIds ?? "").Replace(" ", ""));
    }

    /// <summary>The user's own profile (names come quote-doubled from the page; a photo of null keeps none).</summary>
    public void UpdateEmployeeProfile(int employeeId, string firstName, string middleName, string lastName, string fatherName, string motherName, string bloodGroup,
        string dateOfBirth, string personalMailId, string permanentAddress, string mobileNo, string maritalStatus, int spouseNo, int childrenNo, byte[] photo)
    {
        Func<string, string> plain = v => (v ?? "").Replace("''", "'");
        DBHelper.ExecuteNonQuery("update TA_Tbl_Employee set Employee_Name=@First, Employee_MiddleName=@Middle, Employee_LastName=@Last, Father_Name=@Father, Mother_Name=@Mother, " +
            "Blood_Group=@Blood, DateofBirth=@Dob, Personal_MailId=@Mail, Permanent_Address=@Address, Mobile_Number=@Mobile, Marital_Status=@Status, Spouse_No=@Spouse, " +
            "Children_No=@Children, Photo=@Photo, Modified_By=@Emp, Modified_Date=now() where Employee_Auto_Id=@Emp",
            "@First", plain(firstName), "@Middle", plain(middleName), "@Last", plain(lastName), "@Father", plain(fatherName), "@Mother", plain(motherName),
            "@Blood", bloodGroup, "@Dob", Day(dateOfBirth), "@Mail", personalMailId, "@Address", permanentAddress, "@Mobile", mobileNo, "@Status", maritalStatus,
            "@Spouse", spouseNo, "@Children", childrenNo, "@Photo", (object)photo ?? DBNull.Value, "@Emp", employeeId);
    }

    /// <summary>An employee's first and last name.</summary>
    public DataSet Select_EmployeeDetailsNewbyId(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select Employee_Name as Employee_FirstName, ifnull(Employee_LastName,'') as Employee_LastName, Employee_Code_Id, ifnull(Level_Id,0) as LevelId, ifnull(Title_Id,0) as DesignationId, ifnull(Email_Id,'') as EmailId, Employee_Auto_Id as Employee_Id from TA_Tbl_Employee where Employee_Auto_Id=@Emp", "@Emp", employeeId);
    }

    /// <summary>The year setting holding both dates; "Apply Induvial records" when they fall in two years, no row when in none.</summary>
    public DataSet GetYearSettingsId(string fromDate, string toDate)
    {
        return DBHelper.ExecuteDataSet("select case when t.YearSettings_Id is null then 'Apply Induvial records' else cast(f.YearSettings_Id as char) end as YearSettings_Id " +
            "from TA_Tbl_YearSettings f left join TA_Tbl_YearSettings t on t.YearSettings_Id=f.YearSettings_Id and @To between t.From_Date and t.To_Date where @From between f.From_Date and f.To_Date " +
            "union all select 'Apply Induvial records' from TA_Tbl_YearSettings t where @To between t.From_Date and t.To_Date and not exists (select 1 from TA_Tbl_YearSettings f where @From between f.From_Date and f.To_Date) limit 1",
            "@From", System.DateTime.Parse(fromDate), "@To", System.DateTime.Parse(toDate));
    }
}
