public partial class Masters_TA_UI_Master_EntranceAdd
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_EntranceMaster;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_EntranceName;
    protected global::System.Web.UI.WebControls.TextBox txt_EntranceName;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.Label lbl_EntranceDescription;
    protected global::System.Web.UI.WebControls.TextBox txt_EntranceDescription;
    protected global::System.Web.UI.WebControls.Label lbl_NoOfINTerminals;
    protected global::System.Web.UI.WebControls.DropDownList ddl_NoOfINTerminals;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNoOfINTerminals;
    protected global::System.Web.UI.WebControls.Table Table1;
    protected global::System.Web.UI.WebControls.Label lbl_NoOfOUTTerminals;
    protected global::System.Web.UI.WebControls.DropDownList ddl_NoOfOUTTerminals;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNoOfOUTTerminals;
    protected global::System.Web.UI.WebControls.Table Table2;
    protected global::System.Web.UI.WebControls.LinkButton btn_save;
    protected global::System.Web.UI.WebControls.LinkButton btn_cancel;
}
