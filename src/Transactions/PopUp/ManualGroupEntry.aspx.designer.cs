public partial class Transactions_PopUp_ManualGroupEntry
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.Label lblShift;
    protected global::System.Web.UI.WebControls.DropDownList ddlShift;
    protected global::System.Web.UI.WebControls.Label lblDate;
    protected global::System.Web.UI.WebControls.TextBox txt_Date;
    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator1;
    protected global::System.Web.UI.WebControls.Label lblError;
    protected global::System.Web.UI.WebControls.Button butGo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRowGroup;
    protected global::System.Web.UI.WebControls.HiddenField hdnGetAllidGroup;
    protected global::System.Web.UI.WebControls.HiddenField hdnId;
    protected global::DevExpress.Web.ASPxGridView grv_Shift;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div2;
    protected global::System.Web.UI.WebControls.Button btn_done1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
