using System;
using DataAccessLayer;

/// <summary>The limits of the demo version (a site without a licence).</summary>
public partial class DemoVersion
{
    /// <summary>Whether the demo may create another year: it keeps at most two.</summary>
    public bool DVCheckYearSetting()
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_YearSettings")) < 2;
    }

    // Employees within the count the licence (mode "License") allows.

    /// <summary>How many live active employees there are.</summary>
    static int ActiveEmployees()
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Employee where Is_Deleted=0 and Is_Active=1"));
    }

    /// <summary>Whether another active employee may be added: fewer live active employees than allowed.</summary>
    public bool DVCheckEmployeeCreation(string mode, int allowedEmployees)
    {
        return ActiveEmployees() < allowedEmployees;
    }

    /// <summary>Whether an employee may be saved: making an inactive one active (1) counts as another active employee; anything else may be saved.</summary>
    public bool DVCheckEmployeeCreation(string mode, int allowedEmployees, bool wasActive, int isActive)
    {
        return wasActive || isActive != 1 || DVCheckEmployeeCreation(mode, allowedEmployees);
    }

    /// <summary>Whether a deleted active employee may be restored: fewer live active employees than allowed.</summary>
    public bool RestoreCheckEmployeeCreation(string mode, int allowedEmployees)
    {
        return DVCheckEmployeeCreation(mode, allowedEmployees);
    }

    // Terminals within the count the licence allows.

    /// <summary>Whether another terminal may be added: fewer live terminals than allowed.</summary>
    public bool DVCheckTerminalCreation(string mode, int allowedTerminals)
    {
        return new TerminalDatatypeEventData().intTerminalCreationCount() < allowedTerminals;
    }

    /// <summary>Whether a deleted terminal may be restored: fewer live terminals than allowed.</summary>
    public bool RestoreCheckTerminalCreation(string mode, int allowedTerminals)
    {
        return DVCheckTerminalCreation(mode, allowedTerminals);
    }

    // The employee import.

    /// <summary>How many live active employees there are, which an import adds to before it compares with the licence's count.</summary>
    public int DVCheckEmployeeCreationImport(string mode, int allowedEmployees)
    {
        return ActiveEmployees();
    }
}

public partial class DemoVersion
{
    /// <summary>Whether the demo may allocate shifts for the dates: both within the active year.</summary>
    public bool CheckDVShiftAllocation(string fromDate, string toDate)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_YearSettings where Is_Active=1 and @F>=From_Date and @T<=To_Date",
            "@F", DateTime.Parse(fromDate).Date, "@T", DateTime.Parse(toDate).Date)) > 0;
    }
}
