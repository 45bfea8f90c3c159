using DataAccessLayer;

/// <summary>Common report methods.</summary>
public partial class Rpt_Common
{
    /// <summary>The unit and the live units under it, as a comma list, kept to the level rights ("0" or empty: every unit); empty when none.</summary>
    public string getNodes(int levelId, string levelRights)
    {
        return System.Convert.ToString(DBHelper.ExecuteScalar(
            "with recursive u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where Level_Id=@Id and Is_Deleted=0 union all " +
            "select o.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel o join u on o.Parent_Id=u.Level_Id where o.Is_Deleted=0 and u.Depth<50) " +
            "select group_concat(Level_Id order by Level_Id) from u where @Rights in ('0','') or find_in_set(Level_Id, @Rights)",
            "@Id", levelId, "@Rights", (levelRights ?? "").Replace(" ", "")));
    }
}
