public partial class Transactions_TA_UI_Transactions_ManualEntryImport
{
    protected global::System.Web.UI.WebControls.Label lbl_ImportEmployeeHeader;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_ImportFilePath;
    protected global::System.Web.UI.WebControls.FileUpload fp_ManualEntryImport;
    protected global::System.Web.UI.WebControls.LinkButton btn_Upload;
    protected global::System.Web.UI.WebControls.LinkButton btnTemplate;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lblImportNote;
    protected global::System.Web.UI.WebControls.Label lblcon;
}
