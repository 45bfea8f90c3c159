using System;
using System.Data;
using DataAccessLayer;

/// <summary>Comp-off credits (compensation entries) for extra hours worked, kept in TA_Tbl_Compensation.</summary>
public partial class OTEventData
{
    /// <summary>1 when the company's shift settings let employees request comp-off credit, else 0.</summary>
    public int GetShiftSettingsByComIdForCompOff(int companyId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select ifnull((select isRequestingforCompOff from TA_Tbl_ShiftSettings where CompanyId=@Co),0)", "@Co", companyId));
    }

    /// <summary>Saves a credit (mode "I": new; otherwise updates entry compOffId): "1" saved, "0" another live credit has the same duty date, "Availed" the entry is mapped to a leave.</summary>
    public DataSet InsertCompoff(int processRecId, int employeeId, string applyDate, string dutyDate, string workedHours, int extraMins, string overTimeStatus, int companyId,
        string dayWorked, string inTime, string outTime, string reason, int compOffId, string mode)
    {
        const string args = "Process_Rec_ID=@P, Employee_Auto_Id=@E, Application_Date=@A, Duty_Date=@D, WorkedHours=@W, ExtraMins=@X, OverTimeStatus=@O, Company_Id=@C, " +
            "DayWorked=@T, InTime=@I, OutTime=@U, Reason=@R";
        return DBHelper.ExecuteDataSet(
            "select case when exists(select 1 from TA_Tbl_Compensation where Employee_Auto_Id=@E and Duty_Date=@D and IsDeleted=0 and Comp_Status<>'Rejected' and Compensation_Id<>@Id) then '0' " +
            "when exists(select 1 from TA_Tbl_Compensation where Compensation_Id=@Id and Availed=1) then 'Availed' else '1' end into @res; " +
            "insert into TA_Tbl_Compensation(Process_Rec_ID, Employee_Auto_Id, Application_Date, Duty_Date, WorkedHours, ExtraMins, OverTimeStatus, Company_Id, DayWorked, InTime, OutTime, Reason) " +
            "select @P, @E, @A, @D, @W, @X, @O, @C, @T, @I, @U, @R from dual where @res='1' and @Mode='I'; " +
            "update TA_Tbl_Compensation set " + args + " where Compensation_Id=@Id and @res='1' and @Mode<>'I'; select @res as Result",
            "@P", processRecId, "@E", employeeId, "@A", applyDate, "@D", dutyDate, "@W", workedHours ?? "", "@X", extraMins, "@O", overTimeStatus ?? "", "@C", companyId,
            "@T", dayWorked ?? "", "@I", inTime ?? "", "@U", outTime ?? "", "@R", reason ?? "", "@Id", mode == "I" ? 0 : compOffId, "@Mode", mode ?? "I");
    }
}
