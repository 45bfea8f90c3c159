/// <summary>Controls of web/TA_uc_MainMenuMain.ascx.</summary>
public partial class TA_uc_MainMenuMain
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMenu;
    protected global::System.Web.UI.WebControls.Label lblYear;
    protected global::System.Web.UI.WebControls.Label lblYearData;
    protected global::System.Web.UI.WebControls.Label lbl_Login;
    protected global::System.Web.UI.WebControls.Label lbl_user;
    protected global::System.Web.UI.WebControls.LinkButton lbtn_logout;
}
