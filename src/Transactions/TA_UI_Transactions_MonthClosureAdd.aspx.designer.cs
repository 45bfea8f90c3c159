public partial class Transactions_TA_UI_Transactions_MonthClosureAdd
{
    protected global::System.Web.UI.WebControls.Label lbl_Header, lbl_Error, lblCompany, lbl_Month, lbl_Year, lbl_StartDate, lbl_EndDate, lbl_ClosedDate, lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.HiddenField hdn_DateFormat;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany, ddl_Month, ddl_Year;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7, RequiredFieldValidator8;
    protected global::System.Web.UI.WebControls.TextBox txt_StartDate, txt_EndDate;
    protected global::System.Web.UI.WebControls.Button btn_Save, btn_Cancel;
}
