public partial class Masters_LeavePolicy_RemoteModify
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
