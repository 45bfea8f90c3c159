/// <summary>Controls of web/Organization Settings/Organization_CCMailGroupAdd.aspx.</summary>
public partial class Organization_Settings_Organization_CCMailGroupAdd
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.DropDownList ddlOrganization;
    protected global::System.Web.UI.WebControls.DropDownList ddlDesination;
    protected global::System.Web.UI.WebControls.CheckBoxList cblPlanned;
    protected global::System.Web.UI.WebControls.CheckBoxList cblUnPlanned;
    protected global::System.Web.UI.WebControls.CheckBoxList cblOthers;
    protected global::System.Web.UI.WebControls.CheckBoxList cblODApproval;
    protected global::System.Web.UI.WebControls.RadioButton rbYes_Planned;
    protected global::System.Web.UI.WebControls.RadioButton rbNo_Planned;
    protected global::System.Web.UI.WebControls.RadioButton rbYes_UnPlanned;
    protected global::System.Web.UI.WebControls.RadioButton rbNo_UnPlanned;
    protected global::System.Web.UI.WebControls.LinkButton btnSave;
    protected global::System.Web.UI.WebControls.LinkButton btnCancel;
}
