public partial class Masters_SMSReceivers
{
    protected global::System.Web.UI.WebControls.HiddenField hdnfldUsergroup;

    protected global::System.Web.UI.WebControls.Label lblUsergroup;

    protected global::System.Web.UI.WebControls.CheckBox cbAll;

    protected global::System.Web.UI.WebControls.CheckBoxList chklstuserGroup;

    protected global::System.Web.UI.WebControls.LinkButton btn_Ok;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
