using System;
using System.Data;
using System.IO;
using DataAccessLayer;

/// <summary>The overtime and comp-off sanction of processed days (TA_Tbl_ProcessedData: original hours in Act*, sanctioned in NormOT/OffOT/HolOT, OverTimeStatus).</summary>
public partial class OTEventData
{
    static string Mins(string column) => string.Format(MonthClosureEventData.Minutes, column);
    static string Hhmm(string minutes) => "concat(lpad(floor((" + minutes + ")/60),2,'0'),':',lpad((" + minutes + ")%60,2,'0'))";
    static string Orig(string act, string cur) => Mins("coalesce(nullif(p." + act + ",''), p." + cur + ")");

    /// <summary>The filter of the sanction lists: days of the period, employees of the units (nodes), category, type, code, name, card; a login not of the administrators' group sees only the employees it sanctions or who report to it.</summary>
    const string Filter = " join TA_Tbl_Employee e on p.Employee_Code_Id=coalesce(nullif(e.SwipeCardNo,''), e.Employee_Code_Id) left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id " +
        "where str_to_date(p.`Date`,'%d/%m/%Y') between @From and @To and e.Is_Active=1 and (@Nodes='' or find_in_set(e.Level_Id, @Nodes)) and (@Cat=0 or e.Category_Id=@Cat) " +
        "and (@Type=0 or e.Type_Id=@Type) and (@Code='' or e.Employee_Code_Id like concat('%',@Code,'%')) and (@Name='' or e.Employee_Name like concat('%',@Name,'%')) " +
        "and (@Card='' or e.SwipeCardNo=@Card) and (@Group='SuperAdmin' or e.Reporting_To=@Me or e.Leave_Sanc_Authority=@Me) ";

    static DataSet List(string sql, int me, string from, string to, string code, string name, string nodes, int cat, int type, string group, string status, string card, params object[] more)
    {
        var args = new object[] { "@Me", me, "@From", from, "@To", to, "@Code", code ?? "", "@Name", name ?? "", "@Nodes", nodes ?? "", "@Cat", cat, "@Type", type,
            "@Group", group ?? "", "@Status", string.IsNullOrEmpty(status) ? "All" : status, "@Card", card ?? "" };
        var all = new object[args.Length + more.Length];
        args.CopyTo(all, 0); more.CopyTo(all, args.Length);
        return DBHelper.ExecuteDataSet(sql, all);
    }

    /// <summary>The days with overtime to sanction (sanction type "OverTime": employees eligible for overtime, else for comp-off); with comp-off requests on (company setting) a comp-off list shows the requests (TA_Tbl_Compensation) instead.</summary>
    public DataSet SelectOverTimeEmployee(int empAutoId, string fromDate, string toDate, string empId, string empName, string nodes, int category, int type, string userGroupName,
        string gradeLevel, string status, string swipeCard, int parentLevelId, string sanctionType)
    {
        var levels = new org_levelsEventData();
        levels.GetOrgParentLevels_FromID(parentLevelId);
        DataTable chain = levels.GetOrgParentLevels().Tables[0];
        int company = chain.Rows.Count > 0 ? Convert.ToInt32(chain.Rows[0]["LevelID"]) : 0;
        int requests = sanctionType == "CompOff" ? GetShiftSettingsByComIdForCompOff(company) : 0;
        string nor = Orig("ActNormOT", "NormOT"), off = Orig("ActOffOT", "OffOT"), hol = Orig("ActHolOT", "HolOT");
        string head = "select p.Process_Rec_ID, e.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, str_to_date(p.`Date`,'%d/%m/%Y') as date, p.Shift_Id as shift_id, p.HrsWork, ";
        string tail = "e.Employee_Name as Employee_FirstName, ifnull(l.Level_Name,'') as `Level Name`, ";
        if (requests == 1)
            return List(head.Replace("p.Process_Rec_ID", "c.Process_Rec_ID").Replace("str_to_date(p.`Date`,'%d/%m/%Y')", "c.Duty_Date").Replace("p.Shift_Id", "ifnull(p.Shift_Id,0)").Replace("p.HrsWork", "c.WorkedHours as HrsWork") +
                Hhmm("c.ExtraMins") + " as HrsOT, " + Hhmm("c.ExtraMins") + " as NormOT, '00:00' as OffOT, '00:00' as ApprovedOffOT, '00:00' as HolOT, '00:00' as ApprovedHolOT, " + tail +
                "c.ExtraMins as OTMins, c.Comp_Status as OverTimeStatus, 0 as SelectedRecords, 1 as isRequestCompOff, c.Compensation_Id as ExtraTime_Id from TA_Tbl_Compensation c " +
                "join TA_Tbl_Employee e on e.Employee_Auto_Id=c.Employee_Auto_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id left join TA_Tbl_ProcessedData p on p.Process_Rec_ID=c.Process_Rec_ID " +
                Filter.Substring(Filter.IndexOf("where ")).Replace("str_to_date(p.`Date`,'%d/%m/%Y')", "c.Duty_Date") + "and c.IsDeleted=0 and (@Status='All' or c.Comp_Status=@Status) order by c.Duty_Date, e.Employee_Code_Id",
                empAutoId, fromDate, toDate, empId, empName, nodes, category, type, userGroupName, status, swipeCard);
        return List(head + Hhmm(nor) + " as HrsOT, " + Hhmm(Mins("p.NormOT")) + " as NormOT, " + Hhmm(off) + " as OffOT, " + Hhmm(Mins("p.OffOT")) + " as ApprovedOffOT, " +
            Hhmm(hol) + " as HolOT, " + Hhmm(Mins("p.HolOT")) + " as ApprovedHolOT, " + tail + "(" + nor + "+" + off + "+" + hol + ") as OTMins, p.OverTimeStatus, 0 as SelectedRecords, " +
            "0 as isRequestCompOff, 0 as ExtraTime_Id from TA_Tbl_ProcessedData p" + Filter + "and (" + nor + "+" + off + "+" + hol + ")>0 and (@Status='All' or p.OverTimeStatus=@Status) " +
            "and (if(@Sanction='OverTime', e.OT_Eligible, e.CompOff_Eligible)=1) order by str_to_date(p.`Date`,'%d/%m/%Y'), e.Employee_Code_Id",
            empAutoId, fromDate, toDate, empId, empName, nodes, category, type, userGroupName, status, swipeCard, "@Sanction", sanctionType ?? "OverTime");
    }

    /// <summary>The days with overtime (HrsOT: the computed normal overtime, NormOT: the sanctioned) of employees eligible for overtime or comp-off, for choosing per day whether they count as overtime, comp-off or both (OTChecked, CompOffChecked).</summary>
    public DataSet SelectCompOffAndOTEmployee(string fromDate, string toDate, string empId, string empName, string nodes, int category, int type, string userGroupName,
        string gradeLevel, string status, string swipeCard, int parentLevelId, string empAutoId)
    {
        string nor = Orig("ActNormOT", "NormOT") + "+" + Orig("ActOffOT", "OffOT") + "+" + Orig("ActHolOT", "HolOT");
        return List("select p.Process_Rec_ID, e.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, str_to_date(p.`Date`,'%d/%m/%Y') as date, e.Employee_Name as Employee_FirstName, " +
            "ifnull(l.Level_Name,'') as `Level Name`, " + Hhmm(Orig("ActNormOT", "NormOT")) + " as HrsOT, " + Hhmm(Mins("p.NormOT")) + " as NormOT, " +
            "p.OverTimeStatus, 'Approved' as Status, ifnull(p.OTSelection, e.OT_Eligible)=1 as OTChecked, ifnull(p.CompOffSelection,0)=1 as CompOffChecked, " +
            "e.OT_Eligible=1 as OTEligible, e.CompOff_Eligible=1 as CompOffEligible from TA_Tbl_ProcessedData p" + Filter + "and (" + nor + ")>0 and (e.OT_Eligible=1 or e.CompOff_Eligible=1) " +
            "and (@Status='All' or p.OverTimeStatus=@Status) order by str_to_date(p.`Date`,'%d/%m/%Y'), e.Employee_Code_Id",
            Convert.ToInt32(string.IsNullOrEmpty(empAutoId) ? "0" : empAutoId), fromDate, toDate, empId, empName, nodes, category, type, userGroupName, status, swipeCard);
    }

    /// <summary>Sets the status of the days (or, with comp-off requests, of the requests: ExtraTime_Id) listed in the XML rows; approved and rejected ones keep theirs.</summary>
    public void UpdateEmployeeOTStatus(string employeeId, string status, string date, string xml, int isRequestCompOff)
    {
        var ds = new DataSet();
        ds.ReadXml(new StringReader(xml));
        if (ds.Tables.Count == 0) return;
        foreach (DataRow r in ds.Tables[0].Rows)
        {
            if (isRequestCompOff == 1)
                DBHelper.ExecuteNonQuery("update TA_Tbl_Compensation set Comp_Status=@S where Compensation_Id=@Id and Comp_Status not in ('Approved','Rejected')", "@S", status, "@Id", Convert.ToInt32(r["ExtraTime_Id"]));
            else
                DBHelper.ExecuteNonQuery("update TA_Tbl_ProcessedData set OverTimeStatus=@S where Process_Rec_ID=@Id and OverTimeStatus not in ('Approved','Rejected')", "@S", status, "@Id", Convert.ToInt32(r["Process_Rec_ID"]));
        }
    }

    /// <summary>Saves the rows marked "U" of the XML (Process_Rec_ID, Status, OTChecked, CompOffChecked): the day's status and whether its hours count as overtime, comp-off or both.</summary>
    public void UpdateEmployeeCompOffOTStatus(string xml)
    {
        var ds = new DataSet();
        ds.ReadXml(new StringReader(xml));
        if (ds.Tables.Count == 0 || !ds.Tables[0].Columns.Contains("IsUpdated")) return;
        foreach (DataRow r in ds.Tables[0].Rows)
            if (Convert.ToString(r["IsUpdated"]) == "U")
                DBHelper.ExecuteNonQuery("update TA_Tbl_ProcessedData set OverTimeStatus=@S, OTSelection=@O, CompOffSelection=@C where Process_Rec_ID=@Id and OverTimeStatus not in ('Approved','Rejected')",
                    "@S", Convert.ToString(r["Status"]), "@O", Flag(r["OTChecked"]), "@C", Flag(r["CompOffChecked"]), "@Id", Convert.ToInt32(r["Process_Rec_ID"]));
    }

    static int Flag(object value) => value is DBNull ? 0 : (Convert.ToString(value) == "1" || string.Equals(Convert.ToString(value), "true", StringComparison.OrdinalIgnoreCase)) ? 1 : 0;

    /// <summary>The overtime minutes (OTMinsLeaveApplication) and comp-off minimum hours (OtMinHrs) of the employee's leave policy in force; no row without one.</summary>
    public DataTable SelectOverTimeLeaveApplication(string employeeId)
    {
        return DBHelper.ExecuteDataTable("select " + Mins("lp.OtMinHrs") + " as OTMinsLeaveApplication, lp.OtMinHrs from TA_Tbl_EmpLeavePolicy p join TA_Tbl_LeavePolicy lp on lp.Policy_Id=p.Policy_Id " +
            "where p.Employee_Auto_Id=@E and lp.OtMinHrs<>'' order by p.Emp_LeavePolicy_Id desc limit 1", "@E", Convert.ToInt32(employeeId));
    }
}
