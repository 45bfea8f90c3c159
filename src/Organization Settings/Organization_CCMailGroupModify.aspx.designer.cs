/// <summary>Controls of web/Organization Settings/Organization_CCMailGroupModify.aspx.</summary>
public partial class Organization_Settings_Organization_CCMailGroupModify
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lblOrganizationData;
    protected global::System.Web.UI.WebControls.Label lblDesignationData;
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
    protected global::System.Web.UI.WebControls.LinkButton btnModify;
    protected global::System.Web.UI.WebControls.LinkButton btnDelete;
    protected global::System.Web.UI.WebControls.LinkButton btnBack;
}
