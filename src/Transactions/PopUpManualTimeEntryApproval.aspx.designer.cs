public partial class Transactions_PopUpManualTimeEntryApproval
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.WebControls.GridView gdManualEntrySanctionView;
    protected global::System.Web.UI.WebControls.Label lblRemarks;
    protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    protected global::System.Web.UI.WebControls.LinkButton btnPending;
    protected global::System.Web.UI.WebControls.LinkButton btnApproved;
    protected global::System.Web.UI.WebControls.LinkButton btnForwarded;
    protected global::System.Web.UI.WebControls.LinkButton btnReject;
    protected global::System.Web.UI.WebControls.LinkButton btn_Back;
}
