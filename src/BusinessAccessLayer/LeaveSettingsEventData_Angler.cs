using System;
using System.Data;
using DataAccessLayer;

/// <summary>A company's leave settings as the permission view reads them.</summary>
public partial class LeaveSettingsEventData_Angler
{
    /// <summary>The mail ids copied on the company's approved applications (ApprovalCC) and whether its approvals need sanction (Approval); no row when the company has no approval settings.</summary>
    public DataSet GetLeaveSettingsByComId(int companyId)
    {
        return DBHelper.ExecuteDataSet("select ifnull(ApprovalCC,'') as ApprovalCC, Approval, ifnull(ToMail_DailyReport,'') as ToMail_DailyReport, ifnull(CCMail_DailyReport,'') as CCMail_DailyReport from TA_Tbl_ApprovalSettings where CompanyId=@Company", "@Company", companyId);
    }
}
