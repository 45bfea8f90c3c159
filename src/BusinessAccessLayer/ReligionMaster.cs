using System;
using System.Data;
using DataAccessLayer;

namespace BusinessAccessLayer
{
    /// <summary>Religions (TA_Tbl_Religion): list, add, change, delete, restore.</summary>
    public partial class ReligionMaster
    {
        /// <summary>The religions for the list; deleted ones only for SuperAdmin.</summary>
        public DataSet GetReligions(string userGroupName)
        {
            return DBHelper.ExecuteDataSet("select Religion_Id as ID, Religion_Name as Name, Description, Is_Deleted as IsDeleted from TA_Tbl_Religion " +
                "where Is_Deleted=0 or @Group='SuperAdmin' order by Religion_Name", "@Group", userGroupName ?? "");
        }

        public DataSet SelectReligionDetailsById(int id, string userGroupName)
        {
            return DBHelper.ExecuteDataSet("select Religion_Name as Name, Description, Is_Deleted as IsDeleted from TA_Tbl_Religion " +
                "where Religion_Id=@Id and (Is_Deleted=0 or @Group='SuperAdmin')", "@Id", id, "@Group", userGroupName ?? "");
        }

        /// <summary>The new religion's id, or "-1" when a live religion has that name.</summary>
        public string InsertReligionDetails(string name, string description)
        {
            if (Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Religion where Religion_Name=@Name and Is_Deleted=0", "@Name", GenericEventdata.Plain(name))) > 0)
                return "-1";
            return Convert.ToString(DBHelper.ExecuteScalar("insert into TA_Tbl_Religion(Religion_Name, Description, Modified_Date) values(@Name, @Desc, now()); select last_insert_id()",
                "@Name", GenericEventdata.Plain(name), "@Desc", GenericEventdata.Plain(description)));
        }

        /// <summary>The religion's id, or "-1" (nothing changed) when another live religion has that name.</summary>
        public string UpdateReligionDetails(string name, string description, int id)
        {
            if (Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Religion where Religion_Name=@Name and Is_Deleted=0 and Religion_Id<>@Id",
                "@Name", GenericEventdata.Plain(name), "@Id", id)) > 0)
                return "-1";
            DBHelper.ExecuteNonQuery("update TA_Tbl_Religion set Religion_Name=@Name, Description=@Desc, Modified_Date=now() where Religion_Id=@Id",
                "@Name", GenericEventdata.Plain(name), "@Desc", GenericEventdata.Plain(description), "@Id", id);
            return id.ToString();
        }

        /// <summary>How many employees have this religion.</summary>
        public int CheckReligionReferance(int id)
        {
            return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Employee where Religion_Id=@Id", "@Id", id));
        }

        /// <summary>How many live religions have the name of this (deleted) one: restoring it would repeat the name.</summary>
        public int CheckRestoreReligionType(short id)
        {
            return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Religion r join TA_Tbl_Religion d on d.Religion_Name=r.Religion_Name " +
                "where d.Religion_Id=@Id and r.Religion_Id<>@Id and r.Is_Deleted=0", "@Id", id));
        }

        /// <summary>Marks the comma separated religions deleted.</summary>
        public void Delete_ReligionTypes(string ids, int empId)
        {
            DBHelper.ExecuteNonQuery("update TA_Tbl_Religion set Is_Deleted=1, Modified_By=@Emp, Modified_Date=now() where find_in_set(Religion_Id, @Ids)", "@Ids", ids.Replace(" ", ""), "@Emp", empId);
        }

        public void RestoreReligionTypes(string ids, int empId)
        {
            DBHelper.ExecuteNonQuery("update TA_Tbl_Religion set Is_Deleted=0, Modified_By=@Emp, Modified_Date=now() where find_in_set(Religion_Id, @Ids)", "@Ids", ids.Replace(" ", ""), "@Emp", empId);
        }

        /// <summary>Removes the comma separated religions.</summary>
        public void PermanentDeletereligionTypes(string ids, int empId)
        {
            DBHelper.ExecuteNonQuery("delete from TA_Tbl_Religion where find_in_set(Religion_Id, @Ids)", "@Ids", ids.Replace(" ", ""));
        }
    }
}

/// <summary>The religion class for callers that don't import BusinessAccessLayer.</summary>
public class ReligionMaster : BusinessAccessLayer.ReligionMaster
{
}
