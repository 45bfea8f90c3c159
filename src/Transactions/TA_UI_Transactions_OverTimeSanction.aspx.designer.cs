/// <summary>Controls of web/Transactions/TA_UI_Transactions_OverTimeSanction.aspx.</summary>
public partial class Transactions_TA_UI_Transactions_OverTimeSanction
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lblOverTimeSanction, lbl_OT_Comp, lblFilter, lbl_IndicatesMandatoryFields, lblSanctionType, lblEmpSwipe,
        lblEmployeeName, lblEmployeeId, lblEmpCategory, lblEmpType, lblFrom, lblTo, lblStatus;
    protected global::System.Web.UI.WebControls.RadioButton rbtnOverTime, rbtnCompoff, rbtnOTCompOff;
    protected global::System.Web.UI.WebControls.TextBox txtSwipeCard, txtEmployeeName, txtEmployeeId, txtFromDate, txtToDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory, ddlEmpType, ddlOTStatus;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFromDate, rfvToDate;
    protected global::System.Web.UI.WebControls.CustomValidator cvrFromDate, cvrToDate, cvrComToDate;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.HyperLink btnView;
}
