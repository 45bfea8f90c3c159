using System;
using System.Data;
using DataAccessLayer;

/// <summary>The manual time entry list and the on-duty modify page.</summary>
public partial class ManualEntryEventData
{
    /// <summary>The live manual entries (not on duty) of the employee with this code ("": every employee), newest first, as SelectManualEntryById gives them.</summary>
    public DataTable SelectManualEntryList(string employeeCode)
    {
        return DBHelper.ExecuteDataTable(EntrySelect + "where m.IsDeleted=0 and m.IsOnDuty=0 and (@Code='' or e.Employee_Code_Id=@Code) order by m.ManualTimeEntry_Date desc, m.ManualTimeEntry_Id desc",
            "@Code", employeeCode ?? "");
    }

    /// <summary>What the on-duty modify page keeps of an application besides SelectODEntryById: Include_WeeklyOff and its first live day's punch types and readers.</summary>
    public DataTable SelectOnDutyEntryForModify(long id)
    {
        return DBHelper.ExecuteDataTable("select o.Include_WeeklyOff, ifnull(m.ManualTimeEntry_InPunchType,'') as InPunchType, ifnull(m.ManualTimeEntry_OutPunchType,'') as OutPunchType, " +
            "ifnull(m.ManualTimeEntry_InReaderID,0) as InReaderID, ifnull(m.ManualTimeEntry_OutReaderID,0) as OutReaderID from TA_Tbl_OnDutyEntry o " +
            "left join TA_Tbl_ManualTimeEntry m on m.Onduty_Id=o.Onduty_Id and m.IsDeleted=0 where o.Onduty_Id=@Id order by m.ManualTimeEntry_InDate limit 1", "@Id", id);
    }
}
