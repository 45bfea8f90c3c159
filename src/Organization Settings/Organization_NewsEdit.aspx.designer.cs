/// <summary>Controls of web/Organization Settings/Organization_NewsEdit.aspx.</summary>
public partial class Organization_Settings_Organization_NewsEdit
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.Label lblError;
    protected global::System.Web.UI.WebControls.Label lbl_NewsBanner;
    protected global::System.Web.UI.WebControls.RadioButton rbtnNews;
    protected global::System.Web.UI.WebControls.RadioButton rbtnBanner;
    protected global::System.Web.UI.WebControls.Label lbl_Position;
    protected global::System.Web.UI.WebControls.RadioButton rbleftNews;
    protected global::System.Web.UI.WebControls.RadioButton rbRightNews;
    protected global::System.Web.UI.WebControls.Label lbl_Date;
    protected global::System.Web.UI.WebControls.TextBox txtDate;
    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator1;
    protected global::System.Web.UI.WebControls.Label lblToDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.CustomValidator cus_ComDate;
    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator2;
    protected global::System.Web.UI.WebControls.Label lbl_Active;
    protected global::System.Web.UI.WebControls.CheckBox cbActive;
    protected global::System.Web.UI.WebControls.Label lblDivNews;
    protected global::System.Web.UI.WebControls.Label lbl_Title;
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.Label lbl_Des;
    protected global::System.Web.UI.WebControls.TextBox txtDescription;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected global::System.Web.UI.WebControls.Label lblDivBanner;
    protected global::System.Web.UI.WebControls.Label lblImage;
    protected global::System.Web.UI.WebControls.FileUpload fp_Banner;
    protected global::System.Web.UI.WebControls.Image imgBanner;
    protected global::System.Web.UI.WebControls.LinkButton btn_save;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
