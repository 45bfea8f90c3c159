/// <summary>Controls of web/Organization Settings/LoginList.aspx.</summary>
public partial class Organization_Settings_LoginList
{
    protected global::System.Web.UI.WebControls.Label lbl_HeaderLoginList;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.LinkButton btn_Logout;
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected global::DevExpress.Web.ASPxGridView grv_LoginList;
}
