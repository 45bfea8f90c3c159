public partial class Transactions_TA_UI_Transactions_MonthClosureView
{
    protected global::System.Web.UI.WebControls.Label lbl_Header, lblMessage, lbl_LevelId, lbl_LevelName, lbl_LevelName1, lbl_Month, lbl_Month1, lbl_Year, lbl_Year1,
        lbl_StartDate, lbl_StartDate1, lbl_EndDate, lbl_EndDate1, lbl_ClosedDate, lbl_ClosedDate1, lbl_Mon_Individual_Reprocess;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.LinkButton btn_Save, btnPreview, btn_LevelwiseReprocess, btn_IndividualReprocess, btn_View, btn_Delete, btn_Cancel;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl iframePopup, legends;
    protected global::DevExpress.Web.ASPxGridView grv_MonthClosure;
}
