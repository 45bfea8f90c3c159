/// <summary>Controls of web/Organization Settings/Organization_AddlWeekoffView.aspx.</summary>
public partial class Organization_Settings_Organization_AddlWeekoffView
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_Level;
    protected global::System.Web.UI.WebControls.Label lbl_LevelName;
    protected global::System.Web.UI.WebControls.Label lbl_Weekoff;
    protected global::System.Web.UI.WebControls.Label lbl_Day;
    protected global::System.Web.UI.WebControls.Label lbl_WeekDay;
    protected global::System.Web.UI.WebControls.Label lbl_Week;
    protected global::System.Web.UI.WebControls.Label lblDeleted;
    protected global::System.Web.UI.WebControls.Label lblDeletedData;
    protected global::System.Web.UI.WebControls.Label lblError;
    protected global::System.Web.UI.WebControls.LinkButton btn_Save;
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Restore;
    protected global::System.Web.UI.WebControls.LinkButton btn_PermanentDelete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
