using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using DataAccessLayer;

/// <summary>Shift patterns (TA_Tbl_ShiftPattern): a company's run of days, each day a shift (Shift_Id), -1 (off) or 0 (not chosen).</summary>
public partial class ShiftPatternEventData
{
    SqlConnection con;

    /// <summary>An opened connection through SQL Server's client names, for the modify page's data adapter; closeDB closes it.</summary>
    public SqlConnection opebDB()
    {
        con = new SqlConnection(ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString);
        con.Open();
        return con;
    }

    public void closeDB()
    {
        if (con != null) con.Close();
    }

    /// <summary>Whether the first shift, worked on one day, runs past the start of the second on the next day (ShiftOverLapping 1), with both names (Shift1, Shift2).</summary>
    public DataSet CheckShiftOverLapping(int shift1, int shift2)
    {
        return DBHelper.ExecuteDataSet(
            "select case when s1.Shift_Id is null or s2.Shift_Id is null then 0 when time_to_sec(s1.Shift_EndTime) + " +
            "if(s1.Shift_EndTime <= s1.Shift_StartTime, 86400, 0) > time_to_sec(s2.Shift_StartTime) + 86400 then 1 else 0 end as ShiftOverLapping, " +
            "s1.Shift_Name as Shift1, s2.Shift_Name as Shift2 from (select 1 as x) x " +
            "left join TA_Tbl_Shift s1 on s1.Shift_Id=@S1 left join TA_Tbl_Shift s2 on s2.Shift_Id=@S2", "@S1", shift1, "@S2", shift2);
    }

    /// <summary>The patterns the user's level rights allow ("0" or "": every company), deleted ones too, with the company's name.</summary>
    public DataSet SelectShiftPatternList(string userGroupName, string levelRights)
    {
        return DBHelper.ExecuteDataSet(
            "select p.ShiftPattern_Id, p.Pattern_Name, p.Shift_days, o.Level_Name as CompanyName, p.Isdeleted from TA_Tbl_ShiftPattern p " +
            "left join TA_Tbl_OrgLevel o on o.Level_Id=p.Level_Id where (@Rights='0' or @Rights='' or find_in_set(p.Level_Id, @Rights)) order by p.Pattern_Name",
            "@Rights", levelRights ?? "");
    }

    /// <summary>The pattern's row (every column of TA_Tbl_ShiftPattern, the day columns from index 3) and its company's name (Name).</summary>
    public DataSet SelectPatternDetails(int patternId)
    {
        return DBHelper.ExecuteDataSet(
            "select p.*, o.Level_Name as Name from TA_Tbl_ShiftPattern p left join TA_Tbl_OrgLevel o on o.Level_Id=p.Level_Id where p.ShiftPattern_Id=@Id",
            "@Id", patternId);
    }

    /// <summary>Every shift (Shift_Id, Shift_ShortName), deleted ones too, so that a pattern shows the shifts it holds.</summary>
    public DataSet ShiftName(int shiftId)
    {
        return DBHelper.ExecuteDataSet("select Shift_Id, Shift_ShortName from TA_Tbl_Shift where (@Id=0 or Shift_Id=@Id) order by Shift_ShortName", "@Id", shiftId);
    }

    /// <summary>The live shifts a company's pattern may use: the company's own and those of every unit (Level_Id 0).</summary>
    public DataSet SelectShiftForShiftPattern(int companyId)
    {
        return new ShiftEvenData().SearchShift(0, companyId);
    }

    /// <summary>How many other live patterns of the company have the name.</summary>
    public int CheckPatternName(int companyId, string patternName, int patternId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_ShiftPattern where Isdeleted=0 and Level_Id=@Company and Pattern_Name=@Name and ShiftPattern_Id<>@Id",
            "@Company", companyId, "@Name", (patternName ?? "").Trim(), "@Id", patternId));
    }

    /// <summary>Adds a pattern of the company with the days' shifts in order (days after them stay 0).</summary>
    public void InsertShiftPattern(int companyId, string patternName, int[] dayShifts, int modifiedBy)
    {
        StringBuilder cols = new StringBuilder(), vals = new StringBuilder();
        object[] args = new object[8 + dayShifts.Length * 2];
        args[0] = "@Company"; args[1] = companyId; args[2] = "@Name"; args[3] = patternName.Trim(); args[4] = "@Days"; args[5] = dayShifts.Length; args[6] = "@By"; args[7] = modifiedBy;
        for (int i = 0; i < dayShifts.Length; i++)
        {
            cols.Append(", Day" + (i + 1) + "_Shift");
            vals.Append(", @D" + (i + 1));
            args[8 + i * 2] = "@D" + (i + 1);
            args[9 + i * 2] = dayShifts[i];
        }
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_ShiftPattern (Level_Id, Pattern_Name, Shift_days, Modified_By" + cols + ") values (@Company, @Name, @Days, @By" + vals + ")", args);
    }

    /// <summary>Marks the pattern deleted (it can be restored).</summary>
    public void DeleteShiftPattern(int patternId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_ShiftPattern set Isdeleted=1 where ShiftPattern_Id=@Id", "@Id", patternId);
    }

    public void PermanentDeleteShiftPattern(int patternId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_ShiftPattern where ShiftPattern_Id=@Id", "@Id", patternId);
    }

    /// <summary>Restores the patterns of the comma list.</summary>
    public void RestoreShiftPattern(string patternIds)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_ShiftPattern set Isdeleted=0 where find_in_set(ShiftPattern_Id, @Ids)", "@Ids", (patternIds ?? "").Replace(" ", ""));
    }

    /// <summary>How many live patterns of the same company already have the deleted pattern's name (then it can't be restored).</summary>
    public int CheckShiftPattern_Restore(int patternId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_ShiftPattern p join TA_Tbl_ShiftPattern d on d.ShiftPattern_Id=@Id and d.Isdeleted=1 " +
            "where p.Isdeleted=0 and p.Level_Id=d.Level_Id and p.Pattern_Name=d.Pattern_Name and p.ShiftPattern_Id<>d.ShiftPattern_Id", "@Id", patternId));
    }

    /// <summary>How many live patterns use the shift on some day.</summary>
    public int CheckShiftPattern_Delete(int shiftId)
    {
        StringBuilder days = new StringBuilder("0");
        for (int i = 1; i <= 31; i++) days.Append(" or Day" + i + "_Shift=@Shift");
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_ShiftPattern where Isdeleted=0 and (" + days + ")", "@Shift", shiftId));
    }

    /// <summary>The patterns (Pattern1..Pattern10) of every shift roster: a pattern in a roster can't be deleted or changed.</summary>
    public DataSet SelectPatternById()
    {
        return DBHelper.ExecuteDataSet("select Pattern1, Pattern2, Pattern3, Pattern4, Pattern5, Pattern6, Pattern7, Pattern8, Pattern9, Pattern10 from TA_Tbl_ShiftRoaster");
    }

    /// <summary>The live shifts (Shift_Id, Shift_Name) of the companies the level rights allow ("0" or "": every one) and of every unit; a company (0: any).</summary>
    public DataSet SelectShift(string userGroupName, string levelRights, int companyId)
    {
        return DBHelper.ExecuteDataSet("select Shift_Id, Shift_Name from TA_Tbl_Shift where Isdeleted=0 and (@Rights='0' or @Rights='' or Level_Id=0 or find_in_set(Level_Id, @Rights)) " +
            "and (@Company=0 or Level_Id in (0, @Company)) order by Shift_Name", "@Rights", levelRights ?? "", "@Company", companyId);
    }
}
