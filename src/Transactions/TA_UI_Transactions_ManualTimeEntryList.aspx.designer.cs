public partial class Transactions_TA_UI_Transactions_ManualTimeEntryList
{
    protected System.Web.UI.WebControls.Label lbl_HeaderManualEntry;
    protected System.Web.UI.WebControls.SiteMapPath site;
    protected System.Web.UI.WebControls.Label lbl_ManualTimeEntry;
    protected System.Web.UI.WebControls.Label lbl_ManualTimeEntryImport;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Import;
    protected System.Web.UI.WebControls.Label lbl_ManualTimeEntryExport;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Export;
    protected System.Web.UI.WebControls.Label lblDiscrepancy;
}
