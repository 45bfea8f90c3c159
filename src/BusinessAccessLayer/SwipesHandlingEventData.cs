/*
 * Lists raw punches joined to non-deleted employees that have a swipe card, narrowed by optional
 * filters. It also sets the void flag of one punch, or of every punch named in an XML row set.
 * Each flag change is a single-row update on its own connection.
 */
using System;
using System.Data;
using System.IO;
using DataAccessLayer;

/// <summary>Raw punches (TA_Tbl_RawData) that can be ignored (void) or included again.</summary>
public class SwipesHandlingEventData
{
    /// <summary>The punches of the unit's employees in the date range (yyyy-MM-dd), by in/out type and void flag ("Void", "UnVoid", else all).</summary>
    public DataSet SelectPunches(int userId, string empIds, string empName, int category, int type, string fromDate, string toDate, string swipesType, string voidUnVoid,
        string nodes, string swipeCard, string groupName, int parentLevelId)
    {
        DateTime d;
        // The end date is moved on by one day and compared with <, so every punch on the last day
        // is included. A date that does not parse becomes null and drops that bound.
        object from = DateTime.TryParse(fromDate, out d) ? (object)d.Date : null, to = DateTime.TryParse(toDate, out d) ? (object)d.Date.AddDays(1) : null;
        string kind = (swipesType ?? "").Trim(), flag = (voidUnVoid ?? "").Trim();
        // Empty strings and ids of 0 or less switch a filter off. Punch direction comes from the
        // PunchType text: a swipes type starting with "Out" keeps punches whose type contains
        // "Out". Any other value except "", "All" or "0" keeps the rest, including punches with no
        // matching PunchTypes row. A flag of "Void" keeps voided punches; any other value except
        // "", "All" or "0" keeps unvoided ones.
        return DBHelper.ExecuteDataSet(
            "select r.RawData_Id as Clk_ID, e.Employee_Code_Id, e.Employee_Name, date_format(r.PunchTime,'%d-%b-%Y') as ClkDate, " +
            "if(p.PunchType like '%Out%', '', date_format(r.PunchTime,'%d-%b-%Y')) as InDate, if(p.PunchType like '%Out%', '', date_format(r.PunchTime,'%H:%i')) as InTime, " +
            "if(p.PunchType like '%Out%', date_format(r.PunchTime,'%d-%b-%Y'), '') as OutDate, if(p.PunchType like '%Out%', date_format(r.PunchTime,'%H:%i'), '') as OutTime, r.IsVoid " +
            "from TA_Tbl_RawData r join TA_Tbl_Employee e on e.SwipeCardNo=r.SwipeCardNo and ifnull(e.SwipeCardNo,'')<>'' and e.Is_Deleted=0 " +
            "left join TA_Tbl_PunchTypes p on p.Terminal_Id=r.Terminal_Id and p.`Value`=r.PunchValue and p.IsDeleted=0 " +
            "where (@Nodes='' or find_in_set(e.Level_Id, @Nodes)) and (@Codes='' or find_in_set(e.Employee_Code_Id, @Codes)) and e.Employee_Name like concat('%', @Name, '%') " +
            "and (@Category<=0 or e.Category_Id=@Category) and (@Type<=0 or e.Type_Id=@Type) and (@Card='' or r.SwipeCardNo=@Card) " +
            "and (@From is null or r.PunchTime>=@From) and (@To is null or r.PunchTime<@To) " +
            "and (@Kind in ('','All','0') or (@Kind like 'Out%') = (ifnull(p.PunchType,'') like '%Out%')) and (@Flag in ('','All','0') or r.IsVoid=(@Flag='Void')) " +
            "order by e.Employee_Code_Id, r.PunchTime",
            "@Nodes", (nodes ?? "").Replace(" ", ""), "@Codes", (empIds ?? "").Replace(" ", ""), "@Name", (empName ?? "").Trim(), "@Category", category, "@Type", type,
            "@Card", (swipeCard ?? "").Trim(), "@From", from, "@To", to, "@Kind", kind, "@Flag", flag);
    }

    /// <summary>Sets one punch's void flag: "Void" ignores it, anything else includes it again.</summary>
    public int UpdateSwipes(int clkId, string mode)
    {
        // The flag is the bool mode == "Void", so any other string, null included, clears it. The
        // result is the number of rows affected, which is 0 for an unknown id.
        return DBHelper.ExecuteNonQuery("update TA_Tbl_RawData set IsVoid=@V where RawData_Id=@Id", "@V", mode == "Void", "@Id", clkId);
    }

    /// <summary>Sets the void flag of every punch (Clk_ID) in the rows written as XML.</summary>
    public int UpdateSwipes_Group(string mode, string xml)
    {
        var ds = new DataSet();
        // ReadXml builds one table per repeated element, so the loop below takes rows from
        // whichever tables carry a Clk_ID column.
        ds.ReadXml(new StringReader(xml ?? ""));
        int n = 0, id;
        foreach (DataTable t in ds.Tables)
            if (t.Columns.Contains("Clk_ID"))
                foreach (DataRow row in t.Rows)
                    if (int.TryParse(Convert.ToString(row["Clk_ID"]), out id))
                        n += UpdateSwipes(id, mode);
        return n;
    }
}
