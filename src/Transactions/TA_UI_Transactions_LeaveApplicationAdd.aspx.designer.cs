using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Transactions_TA_UI_Transactions_LeaveApplicationAdd
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected Label lbl_HeaderLeaveApplication, lblLoading, lblIndicatesMandatoryFields, lblApplicationYear, lblSelectEmployee, lblEmpId, lblempname,
        lblEmployeeId, lblEmployeeIdData, lblEmployeeName, lblEmployeeNameData, lblLeaveApplicationDate, lblLeaveApplicationDateData, lblLeaveRestrictedHoliday,
        lblLeave, lblLeaveType, lblFromDate, lblToDate, lblSession, lblNumberofdaysapplied, lblRemainingNumberofLeave, lblReason;
    protected HiddenField Hidden1, hdnEmployeeId, hfEmployeeCode, hdnTxtLeaveTypeId, hdnNumberofDaysApplied, hdnleaveRemaining, hdnApplicationYear, hdnSuccessiveYear, Intervening;
    protected RadioButton rbtnCurrentYear, rbtnSuccessiveYear;
    protected HtmlGenericControl divAdmin, divEmployees;
    protected DropDownList ddl_Type, ddl_LeaveType, ddl_SessionFrom, ddl_SessionTo;
    protected Button btnQuota, btnAdd, btnCancel;
    protected TextBox txtFromDate, txtToDate, txtReason;
    protected CustomValidator CustomValidator1, CustomValidator2, cus_ComDate;
    protected CheckBox chkBorrowLeave;
}
