public partial class Transactions_TA_UI_Transactions_ShiftReAllocation
{
    protected global::System.Web.UI.WebControls.Label lblShiftReAllocationReport, lblFilter, lbl_IndicatesMandatoryFields, lbl_Mandatory, lblEmployeeName, lblEmployeeId, lblTimePeriod,
        lblFrom, lblTo, lblCurrentShift, lblLoading, lblPreviousShift, lblPreviousShiftName, lblSelectedDateRange, lblSelecteddate, lblShiftToTransfer;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1, Hidden2, hiddenTime, hdnPreviousShiftId, hdnSelectedFromDate, hdnSelectedToDate;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName, txtEmployeeId, txtFromDate, txtToDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory, ddlEmpType, ddlCurrentShift, ddlShiftToBeChanged;
    protected global::System.Web.UI.WebControls.CustomValidator cus_ComToDate;
    protected global::System.Web.UI.WebControls.LinkButton btn_View, btn_Cancel, btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divGrid;
    protected global::System.Web.UI.WebControls.GridView grdEmployeeDetails;
}
