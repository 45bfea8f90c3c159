using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Transactions_TA_UI_Transaction_Sanctions
{
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lblFilter;
    protected global::System.Web.UI.WebControls.RadioButton rbLeaveApplication;
    protected global::System.Web.UI.WebControls.RadioButton rbPermission;
    protected global::System.Web.UI.WebControls.RadioButton rbOnduty;
    protected global::System.Web.UI.WebControls.RadioButton rdbLateEntry;
    protected global::System.Web.UI.WebControls.Label lbl_Status;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.Label lbl_From;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.Label lbl_To;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.CustomValidator cus_ComDate;
    protected global::System.Web.UI.WebControls.Label lblEmpSwipe;
    protected global::System.Web.UI.WebControls.TextBox txtSwipeCard;
    protected global::System.Web.UI.WebControls.Label lbl_EmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txt_EmpName;
    protected global::System.Web.UI.WebControls.Label lbl_EmployeeId;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeId;
    protected global::System.Web.UI.WebControls.Label lblEmpCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected global::System.Web.UI.WebControls.Label lblEmpType;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLeaveSanction;
    protected global::DevExpress.Web.ASPxGridView gdLeaveSanctionView;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLeaveSanctionBulk;
    protected global::DevExpress.Web.ASPxGridView gdLeaveSanctionViewBulk;
    protected global::System.Web.UI.WebControls.LinkButton btnSaveLeaveSanction;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPermissionSanction;
    protected global::DevExpress.Web.ASPxGridView gdPermissionSanctionView;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPermissionSanctionBulk;
    protected global::DevExpress.Web.ASPxGridView gdPermissionSanctionViewBulk;
    protected global::System.Web.UI.WebControls.LinkButton btnSavePermission;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOndutySanction;
    protected global::DevExpress.Web.ASPxGridView gdOndutySanctionView;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOndutySanctionBulk;
    protected global::DevExpress.Web.ASPxGridView gdOndutySanctionViewBulk;
    protected global::System.Web.UI.WebControls.LinkButton btnSaveOnduty;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLateEntry;
    protected global::DevExpress.Web.ASPxGridView grdLateEntry;
    protected global::System.Web.UI.WebControls.LinkButton lnkbtnLateSave;
    protected global::System.Web.UI.WebControls.LinkButton lnkbtnReject;

    // The rights check of part 340's piece (CheckRights) keeps its rights here.
    global::System.Data.DataSet dsRights;
    global::Cls_CheckUser objBusiness = new global::Cls_CheckUser();
}
