using System;
using System.Data;
using DataAccessLayer;

/// <summary>Leave business methods, and helpers the list pages share.</summary>
public partial class LeaveEventData
{
    /// <summary>The parts of a comma separated string ("3,7" gives "3", "7").</summary>
    public string[] commaStringToArray(string strComma)
    {
        return strComma.Split(',');
    }

    /// <summary>The live leave policies (Policy_Id, PolicyName), with an extra condition when one is given.</summary>
    public DataSet SelectAllLeavePolicy(string strWhere)
    {
        return DBHelper.ExecuteDataSet("select Policy_Id, PolicyName from TA_Tbl_LeavePolicy where Is_Deleted=0" +
            (string.IsNullOrEmpty(strWhere) ? "" : " and " + strWhere) + " order by PolicyName");
    }

    /// <summary>The live leave policies (Policy_Id, PolicyName) for employees of this category, type, gender and religion (0 / empty: any; a policy's 0 / 'Both': anyone).</summary>
    public DataSet SelectLeavePolicyDetailsBasedOnFilter(short categoryId, short typeId, string gender, short religionId)
    {
        return DBHelper.ExecuteDataSet("select Policy_Id, PolicyName from TA_Tbl_LeavePolicy where Is_Deleted=0 and (Category_Id=0 or @Category<=0 or Category_Id=@Category) " +
            "and (Type_Id=0 or @Type<=0 or Type_Id=@Type) and (Gender='Both' or ifnull(@Gender,'')='' or Gender=@Gender) and (Religion_Id=0 or @Religion<=0 or Religion_Id=@Religion) order by PolicyName",
            "@Category", (int)categoryId, "@Type", (int)typeId, "@Gender", (gender ?? "").Trim(), "@Religion", (int)religionId);
    }

    /// <summary>The same for the policy picker's remote (ids as int).</summary>
    public DataSet SelectLeavePolicyDetailsBasedOnFilter(int categoryId, int typeId, string gender, int religionId)
    {
        return SelectLeavePolicyDetailsBasedOnFilter((short)categoryId, (short)typeId, gender, (short)religionId);
    }

    // Leave types and the leave policy list. Names come with quotes doubled (the pages' old escaping): undone here.
    static string Plain(string s) { return (s ?? "").Replace("''", "'"); }

    /// <summary>A comma separated id list ("3, 7") as a safe SQL list ("3,7"; "0" when empty).</summary>
    static string IdList(string ids)
    {
        var list = new System.Collections.Generic.List<string>();
        foreach (string id in (ids ?? "").Split(','))
            if (id.Trim().Length > 0) list.Add(Convert.ToInt32(id.Trim()).ToString());
        return list.Count == 0 ? "0" : string.Join(",", list);
    }

    /// <summary>The leave types for the list (SuperAdmin also sees deleted ones).</summary>
    public DataSet SelectLeaveTypeList(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select LeaveType_Id, LeaveType, LeaveDescription, CountFactor, Is_Deleted as IsDeleted from TA_Tbl_LeaveType " +
            "where Is_Deleted=0 or @Group='SuperAdmin' order by LeaveType", "@Group", userGroupName ?? "");
    }

    /// <summary>How many live leave types have this name.</summary>
    public int CheckLeaveType_Insert(string leaveType)
    {
        return CheckLeaveType_Update(leaveType, 0);
    }

    /// <summary>How many live leave types other than this one have this name.</summary>
    public int CheckLeaveType_Update(string leaveType, int leaveTypeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveType where Is_Deleted=0 and LeaveType=@Name and LeaveType_Id<>@Id",
            "@Name", Plain(leaveType).Trim(), "@Id", leaveTypeId));
    }

    /// <summary>"count,names" of the live count-factor leave types other than this one (only one may count).</summary>
    public string CheckCountFacorLeaveTypes(int leaveTypeId)
    {
        DataTable dt = DBHelper.ExecuteDataTable("select count(*) as Cnt, ifnull(group_concat(LeaveType separator ' / '),'') as Names from TA_Tbl_LeaveType " +
            "where Is_Deleted=0 and CountFactor=1 and LeaveType_Id<>@Id", "@Id", leaveTypeId);
        return Convert.ToString(dt.Rows[0]["Cnt"]) + "," + Convert.ToString(dt.Rows[0]["Names"]).Replace(",", " ");
    }

    /// <summary>Adds a leave type.</summary>
    public void InsertLeaveTypeDetails(string leaveType, string description, string modifiedBy, int categoryId, int typeId, string gender, int religionId, int countFactor)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_LeaveType(LeaveType, LeaveDescription, CountFactor, Category_Id, Type_Id, Gender, Religion_Id, Modified_By, Modified_Date) " +
            "values(@Name, @Desc, @Count, @Cat, @Type, @Gender, @Rel, @By, now())", "@Name", Plain(leaveType).Trim(), "@Desc", Plain(description).Trim(), "@Count", countFactor,
            "@Cat", categoryId, "@Type", typeId, "@Gender", string.IsNullOrEmpty(gender) ? "Both" : gender, "@Rel", religionId, "@By", Convert.ToInt32(modifiedBy));
    }

    /// <summary>Changes a leave type.</summary>
    public void UpdateLeaveTypeDetails(string leaveType, string description, int leaveTypeId, int modifiedBy, int countFactor, short categoryId, short typeId, string gender, short religionId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LeaveType set LeaveType=@Name, LeaveDescription=@Desc, CountFactor=@Count, Category_Id=@Cat, Type_Id=@Type, Gender=@Gender, " +
            "Religion_Id=@Rel, Modified_By=@By, Modified_Date=now() where LeaveType_Id=@Id", "@Name", Plain(leaveType).Trim(), "@Desc", Plain(description).Trim(), "@Count", countFactor,
            "@Cat", (int)categoryId, "@Type", (int)typeId, "@Gender", string.IsNullOrEmpty(gender) ? "Both" : gender, "@Rel", (int)religionId, "@By", modifiedBy, "@Id", leaveTypeId);
    }

    /// <summary>A leave type with its filter ids (EmployeeCategorys, EmployeeTypes, Religions) and names (EmployeeCategory, EmployeeType, Religion; empty: all).</summary>
    public DataSet SelectLeaveTypeDetailsById(int leaveTypeId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select l.LeaveType_Id, l.LeaveType, l.LeaveDescription, l.CountFactor, l.Is_Deleted as IsDeleted, l.Gender, " +
            "l.Category_Id as EmployeeCategorys, l.Type_Id as EmployeeTypes, l.Religion_Id as Religions, ifnull(c.CategoryName,'') as EmployeeCategory, " +
            "ifnull(t.TypeName,'') as EmployeeType, ifnull(r.Religion_Name,'') as Religion from TA_Tbl_LeaveType l " +
            "left join TA_Tbl_EmployeeCategory c on c.CategoryId=l.Category_Id left join TA_Tbl_EmployeeType t on t.TypeId=l.Type_Id " +
            "left join TA_Tbl_Religion r on r.Religion_Id=l.Religion_Id where l.LeaveType_Id=@Id and (l.Is_Deleted=0 or @Group='SuperAdmin')",
            "@Id", leaveTypeId, "@Group", userGroupName ?? "");
    }

    /// <summary>How many leave policies (and employees' policies) use the leave type.</summary>
    public int CheckLeaveType(int leaveTypeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select (select count(*) from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeavePolicy p on p.Policy_Id=d.Policy_Id where p.Is_Deleted=0 and d.LeaveType_Id=@Id) " +
            "+ (select count(*) from TA_Tbl_EmpLeavePolicyDetails where LeaveType_Id=@Id)", "@Id", leaveTypeId));
    }

    /// <summary>How many live leave applications use the leave type.</summary>
    public int CheckLeaveType_LeaveApp(int leaveTypeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveApplication where Is_Deleted=0 and LeaveType_Id=@Id", "@Id", leaveTypeId));
    }

    /// <summary>Marks leave types (comma separated ids) deleted.</summary>
    public void Delete_LeaveTypes(string ids, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LeaveType set Is_Deleted=1, Modified_By=@By, Modified_Date=now() where LeaveType_Id in (" + IdList(ids) + ")", "@By", modifiedBy);
    }

    /// <summary>How many live leave types have the name of this deleted one (a restore would repeat it).</summary>
    public int CheckRestoreLeaveType(int leaveTypeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveType l join TA_Tbl_LeaveType d on d.LeaveType=l.LeaveType " +
            "where d.LeaveType_Id=@Id and l.LeaveType_Id<>@Id and l.Is_Deleted=0", "@Id", leaveTypeId));
    }

    /// <summary>Brings deleted leave types back.</summary>
    public void RestoreLeaveTypes(string ids, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LeaveType set Is_Deleted=0, Modified_By=@By, Modified_Date=now() where LeaveType_Id in (" + IdList(ids) + ")", "@By", modifiedBy);
    }

    /// <summary>How many uses (policies, applications) the leave types have.</summary>
    public int CheckPermanentDeleteLeaveTypes(string ids)
    {
        int count = 0;
        foreach (string id in IdList(ids).Split(','))
            count += CheckLeaveType(Convert.ToInt32(id)) + CheckLeaveType_LeaveApp(Convert.ToInt32(id));
        return count;
    }

    /// <summary>Removes leave types for good.</summary>
    public void PermanentDeleteLeaveTypes(string ids, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_LeaveType where LeaveType_Id in (" + IdList(ids) + ")");
    }

    /// <summary>The leave policies for the list (SuperAdmin also sees deleted ones).</summary>
    public DataSet SelectLeavePolicyList(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select Policy_Id, PolicyName, Is_Deleted as IsDeleted from TA_Tbl_LeavePolicy where Is_Deleted=0 or @Group='SuperAdmin' order by PolicyName",
            "@Group", userGroupName ?? "");
    }

    /// <summary>How many employees hold the leave policy.</summary>
    public int CheckLeavePolicy(int policyId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_EmpLeavePolicy where Policy_Id=@Id", "@Id", policyId));
    }

    /// <summary>Marks leave policies (comma separated ids) deleted.</summary>
    public void DeleteLeavePolicies(string ids, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LeavePolicy set Is_Deleted=1, Modified_By=@By, Modified_Date=now() where Policy_Id in (" + IdList(ids) + ")", "@By", modifiedBy);
    }

    /// <summary>Removes leave policies (not those employees hold) for good, with their leave types.</summary>
    public void PermanentDeleteLeavePolicies(string ids, int modifiedBy)
    {
        string list = IdList(ids);
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_LeavePolicyDetails where Policy_Id in (" + list + ") and Policy_Id not in (select Policy_Id from TA_Tbl_EmpLeavePolicy); " +
            "delete from TA_Tbl_LeavePolicy where Policy_Id in (" + list + ") and Policy_Id not in (select Policy_Id from TA_Tbl_EmpLeavePolicy)");
    }

    /// <summary>Count: live policies with this deleted policy's name; Count1: code clashes (policies have no code: 0).</summary>
    public DataSet CheckLeavePolicyDuplicate(int policyId)
    {
        return DBHelper.ExecuteDataSet("select count(*) as Count, 0 as Count1 from TA_Tbl_LeavePolicy l join TA_Tbl_LeavePolicy d on d.PolicyName=l.PolicyName " +
            "where d.Policy_Id=@Id and l.Policy_Id<>@Id and l.Is_Deleted=0", "@Id", policyId);
    }

    /// <summary>Brings deleted leave policies back.</summary>
    public void RestoreLeavePolicies(string ids, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LeavePolicy set Is_Deleted=0 where Policy_Id in (" + IdList(ids) + ")");
    }
    // Leave policy add and modify. Filters: a numeric id (0 / empty / other text: any); gender 'Male' or 'Female' (else any).
    static int FilterId(string value) { int id; return int.TryParse((value ?? "").Trim(), out id) && id > 0 ? id : 0; }
    static string FilterGender(string gender) { gender = (gender ?? "").Trim(); return gender == "Male" || gender == "Female" ? gender : "Both"; }

    /// <summary>The live leave types (LeaveType_Id, LeaveType, CountFactor) for employees of this category, type, gender and religion.</summary>
    public DataSet SelectLeavePolicyDetails(string strWhere, string categoryId, string typeId, string gender, string religionId)
    {
        return DBHelper.ExecuteDataSet("select LeaveType_Id, LeaveType, CountFactor from TA_Tbl_LeaveType where Is_Deleted=0 and (Category_Id=0 or @Cat=0 or Category_Id=@Cat) " +
            "and (Type_Id=0 or @Type=0 or Type_Id=@Type) and (Gender='Both' or @Gender='Both' or Gender=@Gender) and (Religion_Id=0 or @Rel=0 or Religion_Id=@Rel) order by LeaveType",
            "@Cat", FilterId(categoryId), "@Type", FilterId(typeId), "@Gender", FilterGender(gender), "@Rel", FilterId(religionId));
    }

    /// <summary>Every live leave type (LeaveType_Id, LeaveType, CountFactor).</summary>
    public DataSet SelectLeaveTypeDetails(string strWhere)
    {
        return SelectLeavePolicyDetails(strWhere, null, null, null, null);
    }

    /// <summary>A policy's leave types with their rules.</summary>
    public DataSet SelectLeavePolicyDetails(int policyId)
    {
        return DBHelper.ExecuteDataSet("select d.*, t.LeaveType, t.CountFactor from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeaveType t on t.LeaveType_Id=d.LeaveType_Id " +
            "where d.Policy_Id=@Id order by t.LeaveType", "@Id", policyId);
    }

    /// <summary>A policy with its settings; filter ids as text in EmployeeCategory(s), EmployeeType(s), Religion(s) (0: all). SuperAdmin also sees a deleted one.</summary>
    public DataSet SelectLeavePolicyByID(int policyId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select p.*, p.Is_Deleted as IsDeleted, cast(p.Category_Id as char) as EmployeeCategory, cast(p.Category_Id as char) as EmployeeCategorys, " +
            "cast(p.Type_Id as char) as EmployeeType, cast(p.Type_Id as char) as EmployeeTypes, cast(p.Religion_Id as char) as Religion, cast(p.Religion_Id as char) as Religions " +
            "from TA_Tbl_LeavePolicy p where p.Policy_Id=@Id and (p.Is_Deleted=0 or @Group='SuperAdmin')", "@Id", policyId, "@Group", userGroupName ?? "");
    }

    /// <summary>The newest policy's id (0: none).</summary>
    public int selectMAXLeavePolicyID()
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select ifnull(max(Policy_Id),0) from TA_Tbl_LeavePolicy"));
    }

    /// <summary>How many live policies have this name.</summary>
    public int LeavePolicyName(string policyName)
    {
        return CheckPolicyName(0, policyName);
    }

    /// <summary>How many live policies other than this one have this name.</summary>
    public int CheckPolicyName(int policyId, string policyName)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeavePolicy where Is_Deleted=0 and PolicyName=@Name and Policy_Id<>@Id",
            "@Name", Plain(policyName).Trim(), "@Id", policyId));
    }

    /// <summary>Adds a leave policy with its permission and comp-off settings.</summary>
    public void InsertLeavePolicy(string policyName, string maxHrsMonth, int maxInstancesMonth, string maxHrsInstance, int modifiedBy, int beforeLeave, int afterLeave,
        int otHourWise, int otDayWise, string fullDayComoff, int categoryId, int typeId, string gender, int religionId, string halfDayComoff, int validDays)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_LeavePolicy(PolicyName, Category_Id, Type_Id, Gender, Religion_Id, Modified_By, Modified_Date) values(@Name, 0, 0, 'Both', 0, @By, now())",
            "@Name", Plain(policyName).Trim(), "@By", modifiedBy);
        UpdateLeavePolicy(selectMAXLeavePolicyID(), policyName, maxHrsMonth, maxInstancesMonth, maxHrsInstance, modifiedBy, beforeLeave, afterLeave, otHourWise, otDayWise,
            fullDayComoff, categoryId, (short)typeId, gender, (short)religionId, halfDayComoff, validDays);
    }

    /// <summary>Changes a leave policy and its settings.</summary>
    public void UpdateLeavePolicy(int policyId, string policyName, string maxHrsMonth, int maxInstancesMonth, string maxHrsInstance, int modifiedBy, int beforeLeave, int afterLeave,
        int otHourWise, int otDayWise, string fullDayComoff, int categoryId, short typeId, string gender, short religionId, string halfDayComoff, int validDays)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LeavePolicy set PolicyName=@Name, Permission_MaxHrs_Month=@HrsMonth, Permission_MaxInstances_Month=@Inst, Permission_MaxHrs_Instance=@HrsInst, " +
            "PermissionBeforeLeave=@Before, PermissionAfterLeave=@After, OtHourWise=@OtHour, OtDayWise=@OtDay, OtMinHrs=@Half, FullDayOTMinHrs=@Full, CompOffValidDays=@Valid, " +
            "Category_Id=@Cat, Type_Id=@Type, Gender=@Gender, Religion_Id=@Rel, Modified_By=@By, Modified_Date=now() where Policy_Id=@Id",
            "@Name", Plain(policyName).Trim(), "@HrsMonth", (maxHrsMonth ?? "").Trim(), "@Inst", maxInstancesMonth, "@HrsInst", (maxHrsInstance ?? "").Trim(), "@Before", beforeLeave != 0,
            "@After", afterLeave != 0, "@OtHour", otHourWise != 0, "@OtDay", otDayWise != 0, "@Half", (halfDayComoff ?? "").Trim(), "@Full", (fullDayComoff ?? "").Trim(), "@Valid", validDays,
            "@Cat", Math.Max(categoryId, 0), "@Type", Math.Max((int)typeId, 0), "@Gender", FilterGender(gender), "@Rel", Math.Max((int)religionId, 0), "@By", modifiedBy, "@Id", policyId);
    }

    /// <summary>Adds (or replaces) a leave type's rules in a policy.</summary>
    public void InsertLeavePolicyDetails(int policyId, int leaveTypeId, float applicableDays, float maxDaysMonth, float maxDaysAvail, float minDaysAvail, int spells, float maxDaysAcc,
        bool lossOfPay, float maxLopDays, bool beforeWeekOff, bool afterWeekOff, bool intervening, bool borrow, bool carry, bool encash, float calcFactor, float minWorkDays,
        bool weekDays, bool weekOff, bool leave, bool holidays, float applicableAfterDays, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, MaxDays_Month, MaxDays_avail, MinDays_avail, Spells, MaxDays_Acc, " +
            "LossOfPay, Max_LOP_Days, Count_BeforeWeeklyOff, Count_AfterWeeklyOff, Count_Intervening, Borrow_FromNextYear, Carry_ToNextYear, Encashment, Calc_Factor, MinWorkDays, " +
            "WeekDays, WeekOff, `Leave`, Holidays, ApplicableAfterDays, Modified_By) values(@P, @T, @App, @Month, @Max, @Min, @Spells, @Acc, @Lop, @MaxLop, @BWo, @AWo, @Int, " +
            "@Borrow, @Carry, @Encash, @Calc, @MinWork, @WDays, @WOff, @Leave, @Hol, @After, @By)",
            "@P", policyId, "@T", leaveTypeId, "@App", (int)Math.Round(applicableDays), "@Month", maxDaysMonth, "@Max", maxDaysAvail, "@Min", minDaysAvail, "@Spells", spells,
            "@Acc", maxDaysAcc, "@Lop", lossOfPay, "@MaxLop", maxLopDays, "@BWo", beforeWeekOff, "@AWo", afterWeekOff, "@Int", intervening, "@Borrow", borrow, "@Carry", carry,
            "@Encash", encash, "@Calc", calcFactor, "@MinWork", minWorkDays, "@WDays", weekDays, "@WOff", weekOff, "@Leave", leave, "@Hol", holidays, "@After", applicableAfterDays, "@By", modifiedBy);
    }

    /// <summary>Removes a policy's leave types (the modify page saves them again).</summary>
    public void PermanentDeleteLeavePolicyDetails(int policyId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_LeavePolicyDetails where Policy_Id=@Id", "@Id", policyId);
    }

    /// <summary>The auto-complete suggestions of live, active employees whose card number, name or code (field CardNo, EmployeeName, EmployeeId) starts with the text typed, under the user's unit (empty or 0: any); at most 20.</summary>
    public DataSet SelectAutoCompleteExtender(string prefixText, string field, string empId, string levelId)
    {
        return SelectAutoComplete(prefixText, field, levelId, true);
    }

    /// <summary>The same for the report filters, inactive employees included.</summary>
    public DataSet SelectAutoCompleteExtenderForReports(string prefixText, string field, string empId, string levelId)
    {
        return SelectAutoComplete(prefixText, field, levelId, false);
    }

    DataSet SelectAutoComplete(string prefixText, string field, string levelId, bool activeOnly)
    {
        string column = field == "CardNo" ? "SwipeCardNo" : field == "EmployeeName" ? "Employee_Name" : "Employee_Code_Id";
        int parent;
        int.TryParse(levelId, out parent);
        return DBHelper.ExecuteDataSet(
            "with recursive u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where Level_Id=@Parent union all " +
            "select o.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel o join u on o.Parent_Id=u.Level_Id where u.Depth<50) " +
            "select SwipeCardNo as swipecardno, Employee_Name as Employee_firstName, Employee_Code_Id from TA_Tbl_Employee e where e.Is_Deleted=0 " +
            "and (@Active=0 or e.Is_Active=1) and " + column + " like concat(@Prefix, '%') and (@Parent<=0 or e.Level_Id in (select Level_Id from u)) " +
            "order by " + column + " limit 20",
            "@Prefix", (prefixText ?? "").Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_"), "@Active", activeOnly ? 1 : 0, "@Parent", parent);
    }
}
