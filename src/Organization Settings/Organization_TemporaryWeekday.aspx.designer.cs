/// <summary>Controls of web/Organization Settings/Organization_TemporaryWeekday.aspx.</summary>
public partial class Organization_Settings_Organization_TemporaryWeekday
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lblMandatory;
    protected global::System.Web.UI.WebControls.Label lbl_TempWeekFromDate;
    protected global::System.Web.UI.WebControls.Label lbl_TempWeekToDate;
    protected global::System.Web.UI.WebControls.Label lbl_ClosingTime;
    protected global::System.Web.UI.WebControls.Label lbl_Reason;
    protected global::System.Web.UI.WebControls.Label lblShift;
    protected global::System.Web.UI.WebControls.Label lblLoading;
    protected global::System.Web.UI.WebControls.TreeView tvLevel;
    protected global::System.Web.UI.WebControls.TextBox txtWeekFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtWeekToDate;
    protected global::System.Web.UI.WebControls.TextBox txt_closingtime;
    protected global::System.Web.UI.WebControls.TextBox txt_Reason;
    protected global::System.Web.UI.WebControls.CustomValidator cus_ComDate;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.HiddenField Hidden2;
    protected global::System.Web.UI.WebControls.HiddenField hdfLoadShift;
    protected global::System.Web.UI.WebControls.LinkButton btnLoadShift;
    protected global::System.Web.UI.WebControls.LinkButton btn_Save;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trShiftLoad;
    protected global::System.Web.UI.WebControls.CheckBox cbAll;
    protected global::System.Web.UI.WebControls.CheckBoxList cklstShift;
}
