/// <summary>The controls of the page's markup that its code uses.</summary>
public partial class System_Settings_ImportEmployee
{
    protected global::System.Web.UI.WebControls.Label lbl_ImportEmployeeHeader;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_Type;
    protected global::System.Web.UI.WebControls.RadioButtonList rblType;
    protected global::System.Web.UI.WebControls.LinkButton btnTemplate;
    protected global::System.Web.UI.WebControls.Label lbl_ImportFilePath;
    protected global::System.Web.UI.WebControls.FileUpload fp_ImportFilePath;
    protected global::System.Web.UI.WebControls.LinkButton btn_Upload;
    protected global::System.Web.UI.WebControls.Label lbl_Mag;
    protected global::System.Web.UI.WebControls.GridView gvImportMaster;
    protected global::System.Web.UI.WebControls.LinkButton btn_UploadGrid;
}
