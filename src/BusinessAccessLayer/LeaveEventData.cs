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

    /// <summary>G06: the live leave policies (Policy_Id, PolicyName) for employees of this category, type, gender and religion (0 / empty: any; a policy's 0 / 'Both': anyone).</summary>
    public DataSet SelectLeavePolicyDetailsBasedOnFilter(short categoryId, short typeId, string gender, short religionId)
    {
        return DBHelper.ExecuteDataSet("select Policy_Id, PolicyName from TA_Tbl_LeavePolicy where Is_Deleted=0 and (Category_Id=0 or @Category<=0 or Category_Id=@Category) " +
            "and (Type_Id=0 or @Type<=0 or Type_Id=@Type) and (Gender='Both' or ifnull(@Gender,'')='' or Gender=@Gender) and (Religion_Id=0 or @Religion<=0 or Religion_Id=@Religion) order by PolicyName",
            "@Category", (int)categoryId, "@Type", (int)typeId, "@Gender", (gender ?? "").Trim(), "@Religion", (int)religionId);
    }
}
