/*
 * Builds the page's starting state. The constructor gives each field a new helper object, an empty
 * DataSet or DataTable, or an empty string, so that none of these fields is null once the instance
 * exists.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Transactions_TA_UI_Transactions_LeaveSanctionModify_Angler : Base.BasePage
{
    public Transactions_TA_UI_Transactions_LeaveSanctionModify_Angler()
    {
        permissionData = new PermissionEventData_Angler();
        wKRot4l4j2A = new LeaveApplicationEventData_Angler();
        leaveSettingsData = new LeaveSettingsEventData_Angler();
        CcGroupData = new CCGroupEventData_Angler();
        checkUser = new Cls_CheckUser();
        // DataSets and DataTables begin empty, with no tables or rows.
        permissionDataSet = new DataSet();
        ApprovalTable = new DataTable();
        sanctionDataSet = new DataSet();
        approverDataSet = new DataSet();
        leaveConversation = new DataSet();
        balanceDataSet = new DataSet();
        holidayDataSet = new DataSet();
        hUIothtPGjD = new DataSet();
        sanctionTable = new DataTable();
        // Text fields begin as empty strings rather than null.
        Remarks = string.Empty;
        employeeName = string.Empty;
        BAsotVotAbG = string.Empty;
        // SendSucceeded is the only flag set here, and it starts true.
        SendSucceeded = true;
        ApplicationMode = string.Empty;
        JBiot9qb4bx = string.Empty;
        ApproverEmail = string.Empty;
        ApproverComments = string.Empty;
        hSuotXpPqVe = string.Empty;
        ReviewerLinkId = string.Empty;
        EmailScriptKey = string.Empty;
        modifiedBy = string.Empty;
        common = new cls_Common();
    }
}
